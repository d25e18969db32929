// Stands in for the Cytalio app's API server: the seed data and the in-memory state (users, tokens, votes, comments, bookmarks, push tokens).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;

namespace Cytalio.StandIn.Server
{
    /// <summary>All server state. Handlers run under <see cref="Lock"/>.</summary>
    public class Store
    {
        internal class User { public int Id; public string Email, Pass, FName, SName, Phone; public List<int> Bookmarks = new List<int>(); }
        internal class Idea { public int Id, Cat, Author, BaseLikes, BaseDislikes; public string Title, Desc, Tpl; public DateTime Created; }
        internal class Comment
        {
            public int Id, Tree, Depth, Idea, User, Status = 2, BasePlus, BaseMinus;
            public string Path, Body; public DateTime Created, Updated;
            public Dictionary<int, int> Votes = new Dictionary<int, int>(); // user id -> 1 like, 2 dislike
        }

        public readonly object Lock = new object();
        /// <summary>What showads answers: "yes" or "no" (seed show_ads, env CYTALIO_SHOWADS, or set it in tests).</summary>
        public string ShowAds = "yes";
        /// <summary>Saved push tokens: (user token, push token, platform).</summary>
        public readonly List<(string Token, string Push, string Platform)> Pushes = new List<(string, string, string)>();
        public int PageSize = 10, RatingSize = 20;
        public DateTime Now;
        internal readonly List<(int Id, string Title)> Categories = new List<(int, string)>();
        internal readonly List<Idea> Ideas = new List<Idea>();
        internal readonly List<User> Users = new List<User>();
        internal readonly List<Comment> Comments = new List<Comment>();
        internal readonly Dictionary<string, int> Tokens = new Dictionary<string, int>();
        internal readonly Dictionary<(int User, int Idea), string> Votes = new Dictionary<(int, int), string>();

        public void Load(string path)
        {
            var s = JsonNode.Parse(File.ReadAllText(path));
            Now = DateTime.Parse((string)s["now"], CultureInfo.InvariantCulture);
            PageSize = (int)s["page_size"];
            RatingSize = (int)s["rating_size"];
            ShowAds = (string)s["show_ads"];
            foreach (var u in s["users"].AsArray())
            {
                var user = new User { Id = (int)u["id"], Email = (string)u["email"], Pass = (string)u["pass"], FName = (string)u["f_name"], SName = (string)u["s_name"], Phone = (string)u["phone"] ?? "" };
                Users.Add(user);
                foreach (var id in Ints(u["likes"])) Votes[(user.Id, id)] = "like";
                foreach (var id in Ints(u["dislikes"])) Votes[(user.Id, id)] = "dislike";
                user.Bookmarks.AddRange(Ints(u["bookmarks"]));
            }
            int ci = 0;
            foreach (var c in s["categories"].AsArray())
            {
                int cat = (int)c["id"];
                Categories.Add((cat, (string)c["title"]));
                var titles = c["titles"].AsArray().Select(t => (string)t).ToList();
                for (int k = 0; k < (int)c["count"]; k++)
                {
                    // Ids: category*100 + 1 + k, k = 0 is the newest idea of the category.
                    var idea = new Idea { Id = cat * 100 + 1 + k, Cat = cat, Created = Now.AddDays(-(k * 13 + ci * 3)).AddHours(-ci) };
                    idea.Title = titles[k % titles.Count] + (k >= titles.Count ? " — вариант " + (k / titles.Count + 1) : "");
                    idea.Desc = string.Format((string)s["idea_desc"], idea.Title);
                    idea.Author = Users[idea.Id % Users.Count].Id;
                    idea.BaseLikes = idea.Id * 37 % 90 + 5;
                    idea.BaseDislikes = idea.Id * 11 % 15;
                    Ideas.Add(idea);
                }
                ci++;
            }
            var sc = s["showcase"];
            var show = FindIdea((int)sc["id"]);
            show.Desc = (string)sc["desc"];
            show.Tpl = sc["tpl"].ToJsonString();

            var cs = s["comments"];
            int ideaId = (int)cs["idea"], roots = (int)cs["roots"];
            var bodies = cs["bodies"].AsArray().Select(b => (string)b).ToList();
            var deleted = Ints(cs["deleted_roots"]).ToList();
            for (int r = 0; r < roots; r++)
            {
                var t = Now.AddHours(-6 * (roots - r));
                var root = AddComment(ideaId, null, Users[r % Users.Count].Id, bodies[r % bodies.Count] + " [" + (r + 1) + "]", t);
                if (deleted.Contains(r)) root.Status = 8;
                var prev = root;
                for (int j = 0; j < ((int?)cs["replies"][r.ToString()] ?? 0); j++)
                {
                    var parent = j % 2 == 1 ? prev : root; // odd replies answer the previous reply: depth 2
                    prev = AddComment(ideaId, parent, Users[(r + j + 1) % Users.Count].Id,
                        UserById(parent.User).FName + ", " + bodies[(r + j + 1) % bodies.Count], t.AddMinutes(7 * (j + 1)));
                }
            }
            foreach (var c in Comments) { c.BasePlus = c.Id * 5 % 4; c.BaseMinus = c.Id % 3 == 0 ? 1 : 0; }
        }

        static IEnumerable<int> Ints(JsonNode n) => n == null ? Enumerable.Empty<int>() : n.AsArray().Select(x => (int)x);

        internal Idea FindIdea(int id) => Ideas.FirstOrDefault(i => i.Id == id);
        internal User UserById(int id) => Users.FirstOrDefault(u => u.Id == id);
        internal Comment FindComment(int id) => Comments.FirstOrDefault(c => c.Id == id);
        internal int UserOf(string token) => token != null && Tokens.TryGetValue(token, out var id) ? id : 0;

        /// <summary>Where tokens are also written, so a stored session outlives a restart (the launcher's data folder); null: memory only.</summary>
        public string TokensFile;

        internal string Login(User u)
        {
            var token = Guid.NewGuid().ToString("N");
            Tokens[token] = u.Id;
            if (TokensFile != null) File.AppendAllText(TokensFile, token + " " + u.Id + "\n");
            return token;
        }

        internal Comment AddComment(int idea, Comment parent, int user, string body, DateTime at)
        {
            var c = new Comment { Id = Comments.Count + 1, Idea = idea, User = user, Body = body, Created = at, Updated = at };
            c.Tree = parent?.Tree ?? c.Id;
            c.Depth = parent == null ? 0 : parent.Depth + 1;
            c.Path = (parent == null ? "" : parent.Path + ".") + c.Id;
            Comments.Add(c);
            return c;
        }

        /// <summary>Replies of a thread (all depths), oldest first.</summary>
        internal List<Comment> Replies(Comment root) => Comments.Where(c => c.Tree == root.Id && c.Id != root.Id).OrderBy(c => c.Id).ToList();

        internal int Likes(Idea i, string kind) => (kind == "like" ? i.BaseLikes : i.BaseDislikes) + Votes.Count(v => v.Key.Idea == i.Id && v.Value == kind);
        internal int Plus(Comment c) => c.BasePlus + c.Votes.Values.Count(v => v == 1);
        internal int Minus(Comment c) => c.BaseMinus + c.Votes.Values.Count(v => v == 2);
        internal int VisibleComments(int idea) => Comments.Count(c => c.Idea == idea && c.Status == 2);

        static string Date(DateTime d) => d.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        static string Shown(DateTime d) => d.ToString("dd.MM.yyyy HH:mm", CultureInfo.InvariantCulture);
        internal static string Photo(string b, int user) => b + "/img/u/" + user + ".png";

        internal Dictionary<string, object> UserJson(User u, string b) => new Dictionary<string, object>
        {
            ["full_name"] = (u.FName + " " + u.SName).Trim(), ["photo"] = Photo(b, u.Id), ["email"] = u.Email, ["phone"] = u.Phone,
            ["bookmarks_count"] = u.Bookmarks.Count,
            ["comments_count"] = Comments.Count(c => c.User == u.Id && c.Status == 2),
            ["cytalio_count"] = Votes.Keys.Count(k => k.User == u.Id),
        };

        internal Dictionary<string, object> IdeaJson(Idea i, int uid, string b, bool? inBookmarks = null)
        {
            var a = UserById(i.Author);
            string img(string kind) => b + "/img/" + i.Id + "/" + kind + ".png";
            return new Dictionary<string, object>
            {
                ["id"] = i.Id, ["author"] = a.Id, ["author_name"] = a.FName + " " + a.SName, ["author_photo"] = Photo(b, a.Id),
                ["title"] = i.Title, ["desc"] = i.Desc, ["likes"] = Likes(i, "like"), ["dislikes"] = Likes(i, "dislike"),
                ["cur_user"] = Votes.TryGetValue((uid, i.Id), out var v) ? v : "",
                ["in_bookmarks"] = inBookmarks ?? (UserById(uid)?.Bookmarks.Contains(i.Id) ?? false),
                ["comments_count"] = VisibleComments(i.Id),
                ["url_to"] = "https://www.ideas-portal.example/cytalio/" + i.Id + "-idea",
                ["date"] = i.Created.ToString("dd.MM.yyyy", CultureInfo.InvariantCulture), ["date_create"] = Date(i.Created),
                ["image"] = new Dictionary<string, string>
                {
                    ["album_big"] = img("album_big"), ["album_crop"] = img("album_crop"), ["news_preview"] = img("news_preview"),
                    ["size_280"] = img("size_280"), ["size_140"] = img("size_140"), ["origin"] = img("origin"),
                },
            };
        }

        /// <summary>The idea's tpl: the seed's full one, or a short one made from the idea.</summary>
        internal JsonNode Tpl(Idea i, string b)
        {
            if (i.Tpl != null) return JsonNode.Parse(i.Tpl.Replace("{base}", b));
            JsonObject v(string name, string type, JsonNode value) => new JsonObject { ["name"] = name, ["type"] = type, ["value"] = value };
            return new JsonObject
            {
                ["inlines"] = new JsonArray(new JsonObject
                {
                    ["sort_index"] = 1,
                    ["vars"] = new JsonArray(
                        v("head", "text", new JsonObject { ["p0"] = i.Title }),
                        v("text", "text", new JsonObject { ["p0"] = i.Desc, ["li0"] = "Вложения: от " + (i.Id % 9 + 1) * 100 + " 000 ₽", ["li1"] = "Окупаемость: " + (i.Id % 12 + 6) + " мес." }),
                        v("photo", "image", new JsonObject { ["src"] = b + "/img/" + i.Id + "/photo1.png" })),
                }),
            };
        }

        internal Dictionary<string, object> CommentJson(Comment c, int uid, string b, int active = 0, int offset = 0)
        {
            var u = UserById(c.User);
            c.Votes.TryGetValue(uid, out var act);
            return new Dictionary<string, object>
            {
                ["id"] = c.Id, ["tree"] = c.Tree, ["path"] = c.Path, ["depth"] = c.Depth, ["sort"] = c.Id, ["id_object"] = c.Idea,
                ["body"] = c.Body, ["id_user"] = c.User, ["created_at"] = Date(c.Created), ["updated_at"] = Date(c.Updated),
                ["created_at_format"] = Shown(c.Created), ["updated_at_format"] = Shown(c.Updated), ["id_status"] = c.Status,
                ["f_name"] = u.FName, ["s_name"] = u.SName, ["img_url"] = Photo(b, u.Id), ["rating_plus"] = Plus(c), ["rating_minus"] = Minus(c),
                ["current_user_it_like"] = new Dictionary<string, object> { ["id_user"] = uid, ["date"] = "", ["id_action"] = act },
                ["active_count"] = active, ["current_offset"] = offset, ["is_mine_comment"] = uid != 0 && c.User == uid,
            };
        }
    }
}
