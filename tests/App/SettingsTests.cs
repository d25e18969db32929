/*
 * Tests the settings screen reached from drawer item 3. They cover the notify switch, which
 * subscribes to the new-idea topic and keeps its state through a restart. They also cover the
 * action rows, which must each hand a matching intent to another app, the case with no mail app,
 * and the version line. Tests that change a static switch restore it in finally.
 */
using System;
using System.Linq;
using Android.App;
using Cytalio.Droid;
using De.Cketti.Mailto;
using Firebase.Messaging;
using Xunit;

namespace Cytalio.Tests.App
{
    public class SettingsTests : AppTest
    {
        const string Notify = "Уведомлять о новых идеях", Topic = "new-bizidea";

        static void OpenSettings()
        {
            // The version line appears only on the settings screen, so its showing marks arrival.
            AndroidHost.Tap("nav_text", 3);
            Until(() => Shown("tvAppVersion"), "the settings");
        }

        [Fact]
        public void NotifySwitchChangesTheTopicAndHoldsAfterRestart()
        {
            StartPastTour();
            OpenSettings();
            // The topic is subscribed by default.
            Assert.Contains(Topic, FirebaseMessaging.Instance.Topics);
            Assert.True(AndroidHost.TapText(Notify));
            Until(() => !FirebaseMessaging.Instance.Topics.Contains(Topic), "the unsubscribe");
            StartAgain();
            Until(() => Text("cat_title", 1) == "Производство", "the categories");
            // The off state is saved in preferences, so it outlives the restart.
            Assert.False(Preferences.Instance.NotifyNewIdea);
            OpenSettings();
            // After the restart the switch row is shown off, matching the saved preference.
            Assert.True(OnScreen("[ ] \"" + Notify));
            AndroidHost.TapText(Notify);
            Until(() => FirebaseMessaging.Instance.Topics.Contains(Topic), "the subscribe");
        }

        [Theory]
        [InlineData("Оценить приложение", "act=android.intent.action.VIEW dat=market://details?id=ru.alnovio.cytalio")]
        [InlineData("Написать в поддержку", "SENDTO dat=mailto:support@ideas-portal.example?subject=Отзыв", "Устройство: Stand-in", "Приложение: Cytalio 1.0/1;")]
        [InlineData("Рассказать друзьям", "act=android.intent.action.CHOOSER", "TEXT=Cytalio: бизнес-идеи\nhttps://www.alnovio.ru/mobile/bi")]
        [InlineData("Политика конфиденциальности", "act=android.intent.action.VIEW dat=https://www.ideas-portal.example/privacy")]
        public void ActionRowsHandTheirIntentToAnotherApp(string row, params string[] sent)
        {
            StartPastTour();
            OpenSettings();
            Assert.True(AndroidHost.TapText(row));
            // Unescaping lets the Cyrillic subject and share text be compared as written.
            var intent = Uri.UnescapeDataString(AndroidHost.SentIntents.Last().ToString());
            Assert.All(sent, s => Assert.Contains(s, intent));
        }

        [Fact]
        public void ReportWithoutMailAppShowsTheError()
        {
            StartPastTour();
            OpenSettings();
            // The flag is static, so the finally block restores it for the other tests.
            EmailIntentBuilder.MailAppAvailable = false;
            try
            {
                AndroidHost.TapText("Написать в поддержку");
                Until(() => AndroidHost.LastMessage == "Нет приложения для отправки почты", "the toast");
                // With no mail app only the toast appears and no intent is sent.
                Assert.Empty(AndroidHost.SentIntents);
            }
            finally { EmailIntentBuilder.MailAppAvailable = true; }
        }

        [Fact]
        public void SettingsShowTheAppVersion()
        {
            StartPastTour();
            OpenSettings();
            Assert.Equal("Версия 1.0", Text("tvAppVersion"));
        }
    }
}
