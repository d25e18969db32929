// Stands in for the Cytalio app's API server: starts it (default https://127.0.0.1:9090) and waits.
using System;
using Microsoft.Extensions.Hosting;
using Cytalio.StandIn.Server;

string url = Environment.GetEnvironmentVariable("CYTALIO_URL");
for (int i = 0; i < args.Length; i++)
{
    if (args[i] == "--urls" && i + 1 < args.Length) url = args[++i];
    else if (args[i].StartsWith("--urls=")) url = args[i].Substring(7);
}
if (string.IsNullOrEmpty(url)) url = "https://127.0.0.1:9090";
var app = ApiServerHost.Start(url);
Console.WriteLine("Cytalio API stand-in on " + url + " (CA bundle: " + ApiServerHost.EnsureCertificate(null) + ")");
app.WaitForShutdown();
