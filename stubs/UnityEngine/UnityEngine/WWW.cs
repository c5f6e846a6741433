// Stand-in of the Unity engine's WWW and WWWForm: real HTTP through HttpClient. The URLs stay as the code
// writes them; the standard http_proxy setting decides where they go.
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
		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
	}

	public class WWW : IDisposable
	{
		readonly Task task;
		byte[] body = new byte[0];
		string err;
		public string url { get; private set; }

		static HttpClient Client()
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
			var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) };
			return new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
		}

		public WWW(string url) : this(url, null) { }
		public WWW(string url, WWWForm form)
		{
			this.url = url;
			task = Fetch(url, form);
			lock (inFlight) { inFlight.RemoveAll(t => t.IsCompleted); inFlight.Add(task); }
		}

		static readonly List<Task> inFlight = new List<Task>();
		/// <summary>Waits, at most that long, for the requests still in flight (the player at the end of its input).</summary>
		public static void WaitInFlight(TimeSpan most)
		{
			Task[] tasks;
			lock (inFlight) tasks = inFlight.ToArray();
			try { Task.WaitAll(tasks, most); } catch (AggregateException) { }
		}

		async Task Fetch(string url, WWWForm form)
		{
			try
			{
				using (var client = Client())
				{
					HttpResponseMessage r = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
					body = await r.Content.ReadAsByteArrayAsync();
					if (!r.IsSuccessStatusCode) err = (int)r.StatusCode + " " + r.ReasonPhrase;
				}
			}
			catch (Exception e) { err = e.GetBaseException().Message; if (string.IsNullOrEmpty(err)) err = "Could not resolve host"; }
		}

		/// <summary>
		/// Reading error, text or texture blocks here until the request ends, for at most 15
		/// seconds, whereas Unity's WWW does not wait.
		/// </summary>
		internal void WaitDone() { try { task.Wait(TimeSpan.FromSeconds(15)); } catch { } if (!task.IsCompleted && err == null) err = "Request timeout"; }
		public string error { get { WaitDone(); return err; } }
		public string text { get { WaitDone(); return System.Text.Encoding.UTF8.GetString(body); } }
		public Texture2D texture
		{
			get
			{
				WaitDone();
				var t = new Texture2D(8, 8) { name = url };
				t.LoadImage(body);
				return t;
			}
		}
		/// <summary>
		/// Does nothing here, whereas Unity's Dispose aborts a download that is still running.
		/// </summary>
		public void Dispose() { }
		public static string EscapeURL(string s) { return Uri.EscapeDataString(s ?? "").Replace("%20", "+"); }
	}
}
