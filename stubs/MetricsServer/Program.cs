// Stand-in for the play statistics server that MetricsDB posts to: listens on the address given as
// its argument (by default http://127.0.0.1:5080/), takes the POSTed form fields key and metric,
// counts each metric, prints each request and answers the metric's new count. A request without a
// metric gets status 400.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;

namespace MetricsServer
{
	public static class Program
	{
		public static void Main (string[] args)
		{
			string prefix = args.Length > 0 ? args[0] : "http://127.0.0.1:5080/";
			Dictionary<string, int> counts = new Dictionary<string, int> ();
			HttpListener listener = new HttpListener ();
			listener.Prefixes.Add (prefix);
			listener.Start ();
			Console.WriteLine ("Metrics server listening on " + prefix);
			while (true) {
				HttpListenerContext context = listener.GetContext ();
				string body = new StreamReader (context.Request.InputStream).ReadToEnd ();
				Dictionary<string, string> fields = new Dictionary<string, string> ();
				foreach (string pair in body.Split ('&', StringSplitOptions.RemoveEmptyEntries)) {
					string[] parts = pair.Split ('=', 2);
					fields[WebUtility.UrlDecode (parts[0])] = parts.Length > 1 ? WebUtility.UrlDecode (parts[1]) : "";
				}
				string answer;
				if (fields.TryGetValue ("metric", out string metric) && metric != "") {
					counts[metric] = counts.GetValueOrDefault (metric) + 1;
					answer = counts[metric].ToString ();
				} else {
					context.Response.StatusCode = 400;
					answer = "no metric";
				}
				Console.WriteLine (context.Request.HttpMethod + " key=" + fields.GetValueOrDefault ("key") + " metric=" + metric + ": " + answer);
				using (StreamWriter writer = new StreamWriter (context.Response.OutputStream))
					writer.Write (answer);
			}
		}
	}
}
