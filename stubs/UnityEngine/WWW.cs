// Stand-in of Unity 4's WWW and WWWForm (UnityEngine): real HTTP with HttpClient. Every request goes
// through the server that the setting GAME_SERVER names (default 127.0.0.1:8080) as its HTTP proxy,
// so that no address the scripts name is reached beyond this machine.
using System;
using System.Collections.Generic;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWWForm
	{
		internal List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value)); }
	}

	/// <summary>A GET, or a POST of the form's fields. text is the body; error is null on success.</summary>
	public class WWW
	{
		readonly Task request;
		public string text { get; private set; }
		public string error { get; private set; }
		public bool isDone { get { return request.IsCompleted; } }

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			text = "";
			request = Send(url, form);
		}

		async Task Send(string url, WWWForm form)
		{
			string server = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "127.0.0.1:8080";
			var handler = new HttpClientHandler { Proxy = new WebProxy("http://" + server), UseProxy = true };
			using (var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) })
			{
				try
				{
					HttpResponseMessage response = form == null
						? await client.GetAsync(url)
						: await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					text = await response.Content.ReadAsStringAsync();
					if (!response.IsSuccessStatusCode) error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			}
		}

		/// <summary>The engine waits here for a coroutine that yields this request.</summary>
		internal void Wait() { request.Wait(); }
	}
}
