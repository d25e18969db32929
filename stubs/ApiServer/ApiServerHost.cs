// Stands in for the Cytalio app's API server: HTTPS host, self-signed certificate and the 21 requests of SERVER.md (B1).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text.Encodings.Web;
using System.Text.Json;
using System.Text.Json.Nodes;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;

namespace Cytalio.StandIn.Server
{
    public static class ApiServerHost
    {
        static readonly JsonSerializerOptions Opt = new JsonSerializerOptions { Encoder = JavaScriptEncoder.UnsafeRelaxedJsonEscaping };
        static readonly byte[] Png = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");
        static readonly byte[] Gif = Convert.FromBase64String("R0lGODlhAQABAIAAAAAAAP///yH5BAEAAAAALAAAAAABAAEAAAIBRAA7");

        /// <summary>State of the server started last (tests may read it, e.g. Pushes, or set ShowAds).</summary>
        public static Store Store { get; private set; }

        /// <summary>Makes sure the certificate exists, loads the seed, starts listening on url and returns the running app.</summary>
        public static WebApplication Start(string url = "https://127.0.0.1:9090", string dataDir = null)
        {
            var cert = Certificate(DataDir(dataDir), out _);
            var store = new Store();
            var seed = Environment.GetEnvironmentVariable("CYTALIO_SEED");
            if (string.IsNullOrEmpty(seed)) seed = Path.Combine(AppContext.BaseDirectory, "seed.json");
            if (!File.Exists(seed)) seed = Path.Combine(Path.GetDirectoryName(typeof(ApiServerHost).Assembly.Location), "seed.json");
            store.Load(seed);
            var ads = Environment.GetEnvironmentVariable("CYTALIO_SHOWADS");
            if (!string.IsNullOrEmpty(ads)) store.ShowAds = ads;
            store.TokensFile = Path.Combine(DataDir(dataDir), "tokens.txt");
            if (File.Exists(store.TokensFile))
                foreach (var line in File.ReadAllLines(store.TokensFile)) store.Tokens[line.Split(' ')[0]] = int.Parse(line.Split(' ')[1]);

            var builder = WebApplication.CreateBuilder(new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory, Args = new string[0] });
            builder.Logging.SetMinimumLevel(LogLevel.Warning);
            builder.WebHost.UseUrls(url);
            builder.WebHost.ConfigureKestrel(k => k.ConfigureHttpsDefaults(h => h.ServerCertificate = cert));
            var app = builder.Build();
            Routes(app, store);
            app.StartAsync().GetAwaiter().GetResult();
            Store = store;
            return app;
        }

        /// <summary>Creates (once) server.pfx, server.crt and ca-bundle.crt in dataDir (null: $CYTALIO_DATA or ./.data); returns the bundle path.</summary>
        public static string EnsureCertificate(string dataDir)
        {
            Certificate(DataDir(dataDir), out var bundle).Dispose();
            return bundle;
        }

        static string DataDir(string dir)
        {
            if (string.IsNullOrEmpty(dir)) dir = Environment.GetEnvironmentVariable("CYTALIO_DATA");
            return Path.GetFullPath(string.IsNullOrEmpty(dir) ? ".data" : dir);
        }

        static X509Certificate2 Certificate(string dir, out string bundle)
        {
            Directory.CreateDirectory(dir);
            var pfx = Path.Combine(dir, "server.pfx");
            if (!File.Exists(pfx))
            {
                using var rsa = RSA.Create(2048);
                var req = new CertificateRequest("CN=127.0.0.1", rsa, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                var san = new SubjectAlternativeNameBuilder();
                san.AddIpAddress(IPAddress.Loopback);
                req.CertificateExtensions.Add(san.Build());
                req.CertificateExtensions.Add(new X509BasicConstraintsExtension(false, false, 0, true));
                req.CertificateExtensions.Add(new X509KeyUsageExtension(X509KeyUsageFlags.DigitalSignature | X509KeyUsageFlags.KeyEncipherment, true));
                req.CertificateExtensions.Add(new X509EnhancedKeyUsageExtension(new OidCollection { new Oid("1.3.6.1.5.5.7.3.1") }, false));
                req.CertificateExtensions.Add(new X509SubjectKeyIdentifierExtension(req.PublicKey, false));
                using var made = req.CreateSelfSigned(DateTimeOffset.UtcNow.AddDays(-1), DateTimeOffset.UtcNow.AddYears(5));
                var tmp = pfx + "." + Environment.ProcessId + ".tmp";
                File.WriteAllBytes(tmp, made.Export(X509ContentType.Pfx));
                try { File.Move(tmp, pfx, false); } catch (IOException) { File.Delete(tmp); } // another process won the race
            }
            var cert = X509CertificateLoader.LoadPkcs12FromFile(pfx, null);
            var pem = cert.ExportCertificatePem() + "\n";
            const string system = "/etc/ssl/certs/ca-certificates.crt";
            bundle = Path.Combine(dir, "ca-bundle.crt");
            Write(Path.Combine(dir, "server.crt"), pem);
            Write(bundle, (File.Exists(system) ? File.ReadAllText(system).TrimEnd() + "\n" : "") + pem);
            return cert;
        }

        static void Write(string path, string text)
        {
            if (File.Exists(path) && File.ReadAllText(path) == text) return;
            var tmp = path + "." + Environment.ProcessId + ".tmp";
            File.WriteAllText(tmp, text);
            File.Move(tmp, path, true);
        }

        sealed class Req
        {
            public HttpContext Ctx; public JsonObject Body; public Store S;
            /// <summary>Query value; the first non-empty one (get-comments-children sends token twice).</summary>
            public string Q(string name) => Ctx.Request.Query[name].FirstOrDefault(v => !string.IsNullOrEmpty(v)) ?? "";
            /// <summary>Value from the JSON body (the client sends strings).</summary>
            public string F(string name) => Body?[name] is JsonNode n ? (n is JsonValue v && v.TryGetValue<string>(out var s) ? s : n.ToJsonString()) : "";
            public string R(string name) => Ctx.Request.RouteValues[name]?.ToString() ?? "";
            public static int Int(string v, int def = 0) => int.TryParse(v, out var x) ? x : def;
            public string Base => Ctx.Request.Scheme + "://" + Ctx.Request.Host;
            /// <summary>Signed-in user id from ?token= or the auth-token header; 0 when missing or unknown.</summary>
            public int Uid => S.UserOf(Q("token") is var t && t != "" ? t : Ctx.Request.Headers["auth-token"].ToString());
        }

        static object Err(string e) => new Dictionary<string, object> { ["error"] = e };

        static IResult Run(Store s, HttpContext c, string body, Func<Req, object> f)
        {
            JsonObject json = null;
            if (!string.IsNullOrWhiteSpace(body)) try { json = JsonNode.Parse(body) as JsonObject; } catch (JsonException) { }
            object result;
            lock (s.Lock) result = f(new Req { Ctx = c, Body = json, S = s });
            return Results.Json(result, Opt);
        }

        static void Routes(WebApplication app, Store s)
        {
            void get(string p, Func<Req, object> f) => app.MapGet(p, (HttpContext c) => Run(s, c, null, f));
            void post(string p, Func<Req, object> f) => app.MapPost(p, async (HttpContext c) => { var body = await new StreamReader(c.Request.Body).ReadToEndAsync(); return Run(s, c, body, f); });
            int Int(string v, int def = 0) => Req.Int(v, def);

            get("/categories", r => s.Categories.Select(c => new Dictionary<string, object>
                { ["id"] = c.Id, ["title"] = c.Title, ["ideas"] = s.Ideas.Count(i => i.Cat == c.Id).ToString() }).ToList());

            get("/search/{cat}/page{n}", r =>
            {
                int cat = Int(r.R("cat"), -1), n = Int(r.R("n"));
                if (cat < 0 || n < 1) return Err("not_found");
                var page = s.Ideas.Where(i => cat == 0 || i.Cat == cat).OrderByDescending(i => i.Created).ThenBy(i => i.Id)
                    .Skip((n - 1) * s.PageSize).Take(s.PageSize).Select(i => s.IdeaJson(i, r.Uid, r.Base)).ToList();
                return page.Count == 0 && n > 1 ? Err("not_found") : page; // an empty first page is [] (SERVER.md B2.2)
            });

            var periods = new Dictionary<string, int> { ["day"] = 1, ["week"] = 7, ["month"] = 30, ["year"] = 365, ["all"] = 100000 };
            get("/rating/{time}", r =>
            {
                if (!periods.TryGetValue(r.R("time"), out var days)) return Err("unknown_period");
                return s.Ideas.Where(i => i.Created >= s.Now.AddDays(-days))
                    .OrderByDescending(i => s.Likes(i, "like") - s.Likes(i, "dislike")).ThenBy(i => i.Id)
                    .Take(s.RatingSize).Select(i => s.IdeaJson(i, r.Uid, r.Base)).ToList();
            });

            get("/{id:int}", r =>
            {
                var i = s.FindIdea(Int(r.R("id")));
                if (i == null) return Err("not_found");
                return new Dictionary<string, object> { ["idea"] = s.IdeaJson(i, r.Uid, r.Base), ["tpl"] = s.Tpl(i, r.Base) };
            });

            post("/login", r =>
            {
                var u = s.Users.FirstOrDefault(x => string.Equals(x.Email, r.Q("email").Trim(), StringComparison.OrdinalIgnoreCase) && x.Pass == r.F("pass"));
                return u == null ? new { error_login = "wrong_email_or_password" } : (object)new { token = s.Login(u) };
            });

            get("/register", r =>
            {
                var email = r.Q("email").Trim();
                int at = email.IndexOf('@');
                if (at < 1 || email.IndexOf('.', at) < at + 2 || email.EndsWith(".") || email.Contains(' ')) return new { error_register = "fake_email" };
                if (s.Users.Any(x => string.Equals(x.Email, email, StringComparison.OrdinalIgnoreCase))) return new { error_register = "email_exists" };
                var u = new Store.User { Id = s.Users.Max(x => x.Id) + 1, Email = email, Pass = "secret", FName = email.Substring(0, at), SName = "", Phone = "" };
                s.Users.Add(u);
                return new { token = s.Login(u) };
            });

            get("/userinfo", r => s.UserById(r.Uid) is Store.User u ? s.UserJson(u, r.Base) : Err("not_login"));

            get("/showads", r => new { show = s.ShowAds });

            foreach (var kind in new[] { "like", "dislike" })
                get("/" + kind + "/{id}", r =>
                {
                    if (r.Uid == 0) return Err("not_login");
                    var i = s.FindIdea(Int(r.R("id")));
                    if (i == null) return Err("not_found");
                    s.Votes[(r.Uid, i.Id)] = kind;
                    return new { id = i.Id, likes = s.Likes(i, "like"), dislikes = s.Likes(i, "dislike"), cur_user = kind };
                });

            get("/get-comments", r =>
            {
                int id = Int(r.Q("id")), last = Int(r.Q("last_id"));
                int limit = Math.Clamp(Int(r.Q("limit"), 10), 1, 100), lc = Math.Clamp(Int(r.Q("limit_children"), 2), 0, 100);
                if (s.FindIdea(id) == null) return Err("not_found");
                var roots = s.Comments.Where(c => c.Idea == id && c.Depth == 0 && (last == 0 || c.Id < last)).ToList();
                var page = roots.Skip(Math.Max(0, roots.Count - limit)).ToList();
                var rows = new List<object>();
                foreach (var root in page)
                {
                    var reps = s.Replies(root);
                    var shown = reps.Skip(Math.Max(0, reps.Count - lc)).ToList();
                    rows.Add(s.CommentJson(root, r.Uid, r.Base, reps.Count, reps.Count - shown.Count));
                    rows.AddRange(shown.Select(c => s.CommentJson(c, r.Uid, r.Base)));
                }
                return new { comments = rows, count_comments = s.VisibleComments(id), current_offset = roots.Count - page.Count };
            });

            get("/get-comments-children", r =>
            {
                var p = s.FindComment(Int(r.Q("id_parent")));
                if (p == null) return Err("not_found");
                int last = Int(r.Q("last_id")), limit = Math.Clamp(Int(r.Q("limit"), 2), 1, 100);
                var older = s.Replies(s.FindComment(p.Tree)).Where(c => last == 0 || c.Id < last).ToList();
                var shown = older.Skip(Math.Max(0, older.Count - limit)).ToList();
                if (shown.Count == 0) return Err("not_found");
                return new { comments = shown.Select(c => s.CommentJson(c, r.Uid, r.Base)).ToList(), count_comments = s.VisibleComments(p.Idea), current_offset = older.Count - shown.Count };
            });

            post("/save-comment", r =>
            {
                var u = s.UserById(r.Uid);
                if (u == null) return Err("not_login");
                var idea = s.FindIdea(Int(r.F("id_object")));
                if (idea == null) return Err("not_found");
                var body = r.F("body").Trim();
                if (body == "") return Err("empty_body");
                Store.Comment parent = null;
                if (r.F("id_parent") != "" && ((parent = s.FindComment(Int(r.F("id_parent")))) == null || parent.Idea != idea.Id)) return Err("parent_not_found");
                return s.CommentJson(s.AddComment(idea.Id, parent, u.Id, body, DateTime.Now), u.Id, r.Base);
            });

            foreach (var (path, status) in new[] { ("/delete-comment", 8), ("/restore-comment", 2) })
                post(path, r =>
                {
                    if (r.Uid == 0) return Err("not_login");
                    var c = s.FindComment(Int(r.F("id")));
                    if (c == null) return Err("not_found");
                    if (c.User != r.Uid) return Err("not_owner");
                    c.Status = status;
                    c.Updated = DateTime.Now;
                    return new { id_comment = c.Id };
                });

            post("/rating-comment", r =>
            {
                int uid = r.Uid, act = r.F("type") == "like" ? 1 : r.F("type") == "dislike" ? 2 : 0;
                if (uid == 0) return Err("not_login");
                var c = s.FindComment(Int(r.F("id")));
                if (c == null) return Err("not_found");
                if (act == 0) return Err("bad_type");
                if (c.User == uid) return Err("own_comment");
                if (c.Status != 2) return Err("comment_deleted");
                if (c.Votes.TryGetValue(uid, out var had) && had == act) return Err("already_rated");
                c.Votes[uid] = act;
                return new { id_comment = c.Id, plus = s.Plus(c), minus = s.Minus(c), dif = s.Plus(c) - s.Minus(c), id_action = act };
            });

            foreach (var add in new[] { true, false })
                post(add ? "/add-bookmark" : "/delete-bookmark", r =>
                {
                    var u = s.UserById(r.Uid);
                    if (u == null) return Err("not_login");
                    var i = s.FindIdea(Int(r.F("id")));
                    if (i == null) return Err("not_found");
                    u.Bookmarks.Remove(i.Id);
                    if (add) u.Bookmarks.Add(i.Id);
                    return new { data = new { id = i.Id, in_bookmarks = add } }; // success must be wrapped in data (B2.17)
                });

            get("/list-bookmarks", r =>
            {
                var u = s.UserById(r.Uid);
                if (u == null) return Err("not_login");
                return Enumerable.Reverse(u.Bookmarks).Select(s.FindIdea).Where(i => i != null).Select(i => s.IdeaJson(i, u.Id, r.Base, true)).ToList();
            });

            get("/list", r =>
            {
                List<int> ids;
                try { ids = r.Q("ids") == "" ? null : JsonSerializer.Deserialize<List<int>>(r.Q("ids")); }
                catch (JsonException) { return Err("bad_ids"); }
                if (ids == null || ids.Count == 0) return Err("empty_ids");
                return ids.Select(s.FindIdea).Where(i => i != null).Select(i => s.IdeaJson(i, r.Uid, r.Base, true)).ToList();
            });

            get("/savepush", r =>
            {
                if (r.Q("push") == "") return Err("empty_push");
                s.Pushes.Add((r.Q("token"), r.Q("push"), r.Q("platform")));
                return new { saved = true };
            });

            app.MapGet("/img/{dir}/{file}", (string file) => file.EndsWith(".gif") ? Results.File(Gif, "image/gif") : Results.File(Png, "image/png"));
            app.MapFallback(() => Results.Json(Err("unknown_path"), Opt, statusCode: 404));
        }
    }
}
