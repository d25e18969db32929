// The launcher: does the Android host's part for the app on the stand-in. It starts the local API
// server, points the app at it, starts the app's launcher activity and then plays the device: it
// prints the screen and takes plain commands on stdin.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Android.Support.V7.Widget;
using Cytalio.StandIn.Server;

namespace Cytalio.Launcher
{
    public static class Program
    {
        const string Help = "commands: show | tap <id> [n] | longtap <id> [n] | text <shown text> | type <id> <text> | back | up | "
            + "swipe <list-id> <n> | scroll <list-id> | push key=value... | open <url> | wait [ms] | quit";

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
                case "text": return AndroidHost.TapText(string.Join(" ", words.Skip(1)));
                case "type": return AndroidHost.Type(words[1], string.Join(" ", words.Skip(2)));
                case "back": AndroidHost.Back(); return true;
                case "up": return AndroidHost.Up();
                case "swipe": return AndroidHost.Invoke(() => (AndroidHost.FindView(words[1]) as RecyclerView)?.Swipe(Arg(words, 2)) ?? false);
                case "scroll": return AndroidHost.Invoke(() => { var list = AndroidHost.FindView(words[1]) as RecyclerView; list?.ScrollBy(0, 1000); return list != null; });
                case "open": AndroidHost.OpenUrl(words[1]); return true;
                case "push": Push(words.Skip(1).Select(w => w.Split('=', 2)).ToDictionary(p => p[0], p => p.Length > 1 ? p[1] : "")); return true;
                default: Console.WriteLine(Help); return false;
            }
        }

        /// <summary>
        /// Delivers a data message to the app's messaging service, as the push service does: on a
        /// background thread, to the [Service] whose intent filter takes MESSAGING_EVENT.
        /// </summary>
        public static void Push(IDictionary<string, string> data)
        {
            var type = AndroidHost.AppAssembly.GetTypes().First(t => t.GetCustomAttributes<IntentFilterAttribute>()
                .Any(f => f.Actions.Contains("com.google.firebase.MESSAGING_EVENT")));
            var service = (global::Firebase.Messaging.FirebaseMessagingService)AndroidHost.CreateService(type);
            Task.Run(() => service.OnMessageReceived(new global::Firebase.Messaging.RemoteMessage(data))).Wait();
        }
    }
}
