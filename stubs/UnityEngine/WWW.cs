// Stand-in for the Unity engine's WWW: a real HTTP POST of the form's fields, done in the
// background; a coroutine that yields it resumes once it is done.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds (10) };
		readonly Task request;

		public WWW (string url, WWWForm form)
		{
			request = post (url, form);
		}

		/// <summary>
		/// Null when the request succeeded, else what went wrong.
		/// </summary>
		public string error { get; private set; }

		public string text { get; private set; }

		internal bool isDone { get { return request.IsCompleted; } }

		async Task post (string url, WWWForm form)
		{
			try {
				HttpResponseMessage response = await client.PostAsync (url, new FormUrlEncodedContent (form.fields));
				text = await response.Content.ReadAsStringAsync ();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>> ();

		public void AddField (string fieldName, string value)
		{
			fields.Add (new KeyValuePair<string, string> (fieldName, value));
		}
	}
}
