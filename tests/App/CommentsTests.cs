/*
 * Reads the comments list of the details screen straight from its RecyclerView holders on the UI
 * thread and identifies rows by their text, then turns a row into an index among the views with
 * the same id so AndroidHost can tap or long-tap it. Open brings every test to the list through a
 * fresh start past the tour, an optional sign-in, the second category and its first idea. The
 * tests cover the paging loaders, sending and replying, the restore and delete overlay, and
 * voting; the waits compare the whole row list because the loads finish asynchronously.
 */
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Support.V7.Widget;
using Android.Widget;
using Cytalio.Droid.Activities;
using Cytalio.Droid.Viewholders;
using Xunit;
using Id = Cytalio.Droid.Resource.Id;

namespace Cytalio.Tests.App
{
    // The comments of idea 101 under its details. Tests that add comments delete them again, so the
    // idea keeps its 40 visible comments.
    public class CommentsTests : AppTest
    {
        /// <summary>
        /// Looked up again on each read, so it follows the screen's current list; it is used only
        /// inside Invoke.
        /// </summary>
        static RecyclerView List => (RecyclerView)AndroidHost.FindView("recyclerView");

        // The rows under the header: a comment row gives its text, a loader row "+".
        static List<string> Rows() => AndroidHost.Invoke(() => List.ViewHolders.Skip(1).Select(h => h is IdeaCommentsDownloadViewHolder ? "+"
            : h.ItemView.FindViewById<TextView>(Id.tv_comment_text)?.Text).ToList());

        /// <summary>
        /// Finds the row by its first exact text match and reads another TextView of the same item;
        /// a text not in the list gives index -1 and ElementAt throws.
        /// </summary>
        static string Row(string text, int id) => AndroidHost.Invoke(() =>
            List.ViewHolders.Skip(1).ElementAt(Rows().IndexOf(text)).ItemView.FindViewById<TextView>(id).Text);

        // The like and dislike icons of a comment row.
        static string Icons(string text) => AndroidHost.Invoke(() => string.Join("", new[] { Id.image_like, Id.image_dislike }.Select(id =>
            List.ViewHolders.Skip(1).ElementAt(Rows().IndexOf(text)).ItemView.FindViewById<ImageView>(id).ScreenDescription().Trim())));

        // The index among the shown views of a comment row (layer_comment, tv_answer, image_like) or
        // of a loader row (tv_load_comments), for the row at this index.
        static int Nth(int row, bool loader = false) => Rows().Take(row).Count(r => (r == "+") == loader);
        /// <summary>
        /// Uses the first row with this text. With rows +, A, +, B, Nth("B") counts the comment
        /// rows before index 3, which is 1, so B's views are the second layer_comment; a text not
        /// in the list gives Take(-1), hence 0, the first comment row.
        /// </summary>
        static int Nth(string text) => Nth(Rows().IndexOf(text));

        static void Send(string text)
        {
            AndroidHost.Type("comment_edit", text);
            AndroidHost.Tap("comment_action");
            // Waits for the text anywhere in the list, since a reply lands inside its thread
            // rather than last.
            Until(() => Rows().Contains(text), "the comment " + text);
        }

        // Deletes one's own comment again through its overlay (the tests undo what they add).
        static void Delete(string text)
        {
            // The long tap opens the row's action overlay, whose tv_action is then the delete of
            // one's own comment.
            AndroidHost.LongTap("layer_comment", Nth(text));
            AndroidHost.Tap("tv_action");
            Until(() => !Rows().Contains(text), "the delete of " + text);
        }

        static void Open(bool signIn = false)
        {
            StartPastTour();
            // Signing in before the list loads marks the user's own comments; the vote-refusal
            // test loads signed out instead.
            if (signIn) SignIn();
            AndroidHost.Tap("cat_title", 1);
            Until(() => Text("tvTitle") != null, "the ideas");
            AndroidHost.Tap("tvTitle", 0);
            // More than 10 rows means the first page is bound, not just the header.
            Until(() => AndroidHost.ForegroundActivity is IdeaDetailsActivity2 && Rows().Count > 10 && Shown("recyclerView"), "the comments");
        }

        [Fact]
        public void TheFirstPageShowsTheNewestThreadsOldestFirstWithTheirNewestReplies()
        {
            Open();
            var rows = Rows();
            // A loader above everything means older pages are left; the newest thread is followed
            // by a loader for its older replies and then its two newest replies.
            Assert.Equal("+", rows[0]);
            int root = rows.IndexOf("Отличная идея, сам думал об этом. [25]");
            Assert.Equal(new[] { "+", "Анна, Отличная идея, сам думал об этом.", "Иван, А сколько стоит фургон?" }, rows.Skip(root + 1).Take(3));
            Assert.True(rows.IndexOf("Зимой продажи падают. [22]") < rows.IndexOf("Где взять кофемашину подешевле? [23]"));
            Assert.Equal("Иван Петров", Row(rows[root], Id.tv_comment_title));
            Assert.Equal("01.06.2025 06:00", Row(rows[root], Id.tv_comment_date));
            Assert.Equal("3", Row(rows[root], Id.tv_comment_rating));
        }

        [Fact]
        public void LoadersBringOlderPagesAndOlderRepliesUntilNothingIsLeft()
        {
            Open();
            // Each tap on the top loader must add rows; the cap of 5 bounds the loop should the
            // loader never go away.
            for (int pages = 0; Rows()[0] == "+" && pages < 5; pages++)
            {
                int n = Rows().Count;
                AndroidHost.Tap("tv_load_comments", 0);
                Until(() => Rows().Count > n, "an older page");
            }
            // Root rows end in a bracketed number: "Зимой продажи падают. [22]" splits on the
            // brackets into the text, "22" and an empty string, so element 1 is the number.
            var roots = Rows().Where(r => r.EndsWith("]")).Select(r => int.Parse(r.Split('[', ']')[1])).ToList();
            // With every page loaded the roots run from 1 to 25 in ascending order, 3 and 21
            // excepted.
            Assert.Equal(Enumerable.Range(1, 25).Except(new[] { 3, 21 }), roots);
            const string own = "Отличная идея, сам думал об этом. [25]";
            int root = Rows().IndexOf(own), taps = 0;
            for (; Rows()[root + 1] == "+" && taps < 5; taps++)
            {
                var before = Rows();
                // Nth(root + 1, true) counts the loaders above the thread's own to pick which
                // tv_load_comments to tap; the loop stops once the row under the root is a reply.
                AndroidHost.Tap("tv_load_comments", Nth(root + 1, true));
                Until(() => !Rows().SequenceEqual(before), "older replies");
            }
            // Three taps empty the thread, after which its seven replies read oldest first.
            Assert.Equal(3, taps);
            Assert.Equal(new[] { "Иван, А сколько стоит фургон?", "Анна, Пробовал, окупилось за год.", "Иван, Зимой продажи падают.",
                "Мария, Где взять кофемашину подешевле?", "Иван, Спасибо, очень полезно!", "Анна, Отличная идея, сам думал об этом.",
                "Иван, А сколько стоит фургон?" }, Rows().Skip(root + 1).Take(7));
        }

        [Fact]
        public void SendingNeedsTextAndASignInThenTheCommentComesLast()
        {
            Open();
            // An empty field is refused with a message and no dialog.
            AndroidHost.Tap("comment_action");
            Assert.Equal("Напишите комментарий", AndroidHost.LastMessage);
            Assert.Null(AndroidHost.ForegroundDialog);
            AndroidHost.Type("comment_edit", "Первый раз здесь");
            AndroidHost.Tap("comment_action");
            // Signed out, sending opens the sign-up prompt and keeps the typed text for after the
            // sign-in.
            Until(() => Shown("tvSignUpTitle"), "the sign-up prompt");
            Assert.Equal("Первый раз здесь", Text("comment_edit"));
            AndroidHost.Back();
            SignIn();
            AndroidHost.Tap("comment_action");
            Until(() => Rows().LastOrDefault() == "Первый раз здесь", "the new comment");
            // A sent comment clears the field.
            Assert.Equal("", Text("comment_edit"));
            Delete("Первый раз здесь");
        }

        [Fact]
        public void AReplyGoesIntoItsThreadUnlessItsNamePrefixIsEditedAway()
        {
            Open(true);
            const string root = "Где взять кофемашину подешевле? [23]";
            AndroidHost.Tap("tv_answer", Nth(root));
            // The reply button prefills the root author's name and a comma.
            Assert.Equal("Олег, ", Text("comment_edit"));
            Send("Олег, спасибо");
            var rows = Rows();
            // A reply that keeps the prefix sits at the end of its thread, just before the next
            // root.
            Assert.Equal(rows.IndexOf("Спасибо, очень полезно! [24]") - 1, rows.IndexOf("Олег, спасибо"));
            AndroidHost.Tap("tv_answer", Nth(root));
            // Editing into the prefix is expected to drop it and leave only the space; clearing
            // the field after a new prefix leaves it empty, and a comment sent that way starts a
            // new thread at the bottom.
            AndroidHost.Type("comment_edit", "Оле, ");
            Assert.Equal(" ", Text("comment_edit"));
            AndroidHost.Tap("tv_answer", Nth(root));
            AndroidHost.Type("comment_edit", "");
            Assert.Equal("", Text("comment_edit"));
            Send("Просто так");
            Assert.Equal("Просто так", Rows().Last());
            Delete("Олег, спасибо");
            Delete("Просто так");
        }

        [Fact]
        public void OnlyOnesOwnCommentOpensTheOverlayToRestoreAndDeleteItAndTheRowStaysInView()
        {
            Open(true);
            // The row below root 20 is comment 21, which shows as deleted.
            int row = Rows().IndexOf("А сколько стоит фургон? [20]") + 1;
            // Root 20 is not the user's own, so its long tap opens no overlay.
            AndroidHost.LongTap("layer_comment", Nth(row - 1));
            Assert.False(Shown("ll_layer"));
            Assert.Equal("Комментарий удалён", Rows()[row]);
            AndroidHost.LongTap("layer_comment", Nth(row));
            Assert.Equal("Восстановить", Text("tv_action"));
            AndroidHost.Tap("tv_action");
            Until(() => Rows()[row] == "Пробовал, окупилось за год. [21]", "the restore");
            // ScrollPosition is an adapter position that counts the header, hence row + 1.
            Until(() => AndroidHost.Invoke(() => List.ScrollPosition) == row + 1, "the restored row in view");
            AndroidHost.LongTap("layer_comment", Nth(row));
            Assert.Equal("Удалить", Text("tv_action"));
            AndroidHost.Tap("tv_action");
            Until(() => Rows()[row] == "Комментарий удалён", "the delete");
        }

        [Fact]
        public void ALikeTakesTheServersScoreAndIsRefusedOnceMoreAndOnOnesOwnComment()
        {
            Open(true);
            const string other = "А сколько стоит фургон? [20]";
            // The score is read first because the expected value after the like is this score plus
            // one, as the server returns it.
            int score = int.Parse(Row(other, Id.tv_comment_rating));
            Assert.Equal("[like_notouch][dislike_notouch_red]", Icons(other));
            AndroidHost.Tap("image_like", Nth(other));
            Until(() => Row(other, Id.tv_comment_rating) == (score + 1).ToString(), "the new score");
            Assert.Equal("[like_touch_red][dislike_notouch_red]", Icons(other));
            // A second like on the same comment and a like on one's own comment are answered at
            // once with a message, without a wait.
            AndroidHost.Tap("image_like", Nth(other));
            Assert.Equal("Вы уже оценили этот комментарий", AndroidHost.LastMessage);
            AndroidHost.Tap("image_like", Nth("Отличная идея, сам думал об этом. [25]"));
            Assert.Equal("Нельзя оценить свой комментарий", AndroidHost.LastMessage);
        }

        [Fact]
        public void AVoteTheServerRefusesShowsTheServerErrorAndRetryBringsTheListBack()
        {
            Open();
            SignIn();
            // Loaded signed out, the user's own comment is not marked as his, so only the server refuses.
            AndroidHost.Tap("image_like", Nth("Отличная идея, сам думал об этом. [25]"));
            // The refusal replaces the list with the error panel, and its update button loads the
            // list again.
            Until(() => Shown("updateLoad") && AndroidHost.LastMessage == "Ошибка сервера, попробуйте позже", "the server error");
            AndroidHost.Tap("updateLoad");
            Until(() => Shown("recyclerView") && Rows().Contains("Отличная идея, сам думал об этом. [25]"), "the list again");
        }
    }
}
