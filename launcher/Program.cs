// The launcher: does the Android host's part for the app on the stand-in. It starts the local API
// server, points the app at it, starts the app's launcher activity and then plays the device: it
// prints the screen and takes plain commands on stdin.
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Android.Support.V7.Widget;
using Cytalio.StandIn.Server;

namespace Cytalio.Launcher
{
    public static class Program
    {
        const string Help = "commands: show | tap <id> [n] | longtap <id> [n] | text <shown text> | type <id> <text> | back | up | "
            + "swipe <list-id> <n> | page <pager-id> <n> | scroll <list-id> | refresh <id> | push key=value... | notification [n] | open <url> | wait [ms] | quit";

        [DllImport("libc")]
        static extern int setenv(string name, string value, int overwrite);

        /// <summary>
        /// Makes the server's certificate (once), lets this process trust it through SSL_CERT_FILE,
        /// starts the server unless CYTALIO_SERVER=external, and has the app use Config.ENV from
        /// CYTALIO_ENV (2, the local server, by default).
        /// </summary>
        public static IDisposable StartServer()
        {
            var dataDir = Path.GetFullPath(Environment.GetEnvironmentVariable("CYTALIO_DATA") ?? ".data");
            Environment.SetEnvironmentVariable("CYTALIO_DATA", dataDir);
            AndroidHost.DataDir = dataDir;
            setenv("SSL_CERT_FILE", ApiServerHost.EnsureCertificate(dataDir), 1);
            int env = int.Parse(Environment.GetEnvironmentVariable("CYTALIO_ENV") ?? "2");
            AndroidHost.ApplicationCreated += app => Config.ENV = env;
            return Environment.GetEnvironmentVariable("CYTALIO_SERVER") == "external" ? null : ApiServerHost.Start(dataDir: dataDir);
        }

        public static void Main()
        {
            using (StartServer())
            {
                AndroidHost.Start(typeof(Cytalio.Droid.App).Assembly);
                Console.WriteLine(Help);
                Settle(1500);
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    var words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length == 0) continue;
                    if (words[0] == "quit") break;
                    try
                    {
                        Console.WriteLine(Run(words) ? "ok" : "nothing to do: " + line);
                    }
                    catch (Exception e)
                    {
                        Console.WriteLine("error: " + e.Message);
                    }
                    Settle(words[0] == "wait" && words.Length > 1 ? int.Parse(words[1]) : 700);
                }
                AndroidHost.Stop();
            }
        }

        static void Settle(int ms)
        {
            Thread.Sleep(ms);
            Console.WriteLine(AndroidHost.Screen());
        }

        static int Arg(string[] words, int i) => words.Length > i ? int.Parse(words[i]) : 0;

        static bool Run(string[] words)
        {
            switch (words[0])
            {
                case "show": case "wait": return true;
                case "tap": return AndroidHost.Tap(words[1], Arg(words, 2));
                case "longtap": return AndroidHost.LongTap(words[1], Arg(words, 2));
                case "text": // a shown text, or the action of the snackbar on screen ("Message: ... [action]")
                    var text = string.Join(" ", words.Skip(1));
                    return AndroidHost.TapText(text) || AndroidHost.Invoke(() =>
                        Android.Support.Design.Widget.Snackbar.Current?.ActionText == text && Android.Support.Design.Widget.Snackbar.Current.PerformAction());
                case "type": return AndroidHost.Type(words[1], string.Join(" ", words.Skip(2)));
                case "back": AndroidHost.Back(); return true;
                case "up": return AndroidHost.Up();
                case "swipe": return AndroidHost.Invoke(() => (AndroidHost.FindView(words[1]) as RecyclerView)?.Swipe(Arg(words, 2)) ?? false);
                case "page": return AndroidHost.Invoke(() => { var p = AndroidHost.FindView(words[1]) as Android.Support.V4.View.ViewPager; p?.SetCurrentItem(Arg(words, 2), true); return p != null; });
                case "scroll": return AndroidHost.Invoke(() => { var list = AndroidHost.FindView(words[1]) as RecyclerView; list?.ScrollBy(0, 1000); return list != null; });
                case "refresh": return AndroidHost.Invoke(() => { var r = AndroidHost.FindView(words[1]) as Android.Support.V4.Widget.SwipeRefreshLayout; r?.PerformRefresh(); return r != null; });
                case "open": AndroidHost.OpenUrl(words[1]); return true;
                case "push": Push(string.Join(" ", words.Skip(1))); return true;
                case "notification": return AndroidHost.TapNotification(Arg(words, 1));
                default: Console.WriteLine(Help); return false;
            }
        }

        /// <summary>
        /// Delivers a push as FCM does: "key=value ..." is its data (a value may hold spaces), but title= and body= make
        /// its notification part (shown in the tray when the app is in the background).
        /// </summary>
        static void Push(string line)
        {
            var data = Regex.Matches(line, @"(\S+?)=(.*?)(?=\s+\S+=|$)").ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
            data.Remove("title", out var title);
            data.Remove("body", out var body);
            global::Firebase.Messaging.FirebaseMessagingService.Deliver(new global::Firebase.Messaging.RemoteMessage(data, title, body));
        }
    }
}
