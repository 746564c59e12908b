// Stand-in for the Unity engine (UnityEngine): WWW, a real HTTP GET (or form POST) done in the background.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient();

		readonly string address;
		byte[] data;
		string err;
		volatile bool done;
		Texture2D tex;

		public WWW(string url) : this(url, null) { }

		public WWW(string url, WWWForm form)
		{
			address = url;
			Task.Run(async () =>
			{
				try
				{
					HttpResponseMessage response = form == null
						? await client.GetAsync(url)
						: await client.PostAsync(url, form.Content());
					using (response)
					{
						data = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode)
							err = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					data = new byte[0];
					err = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				done = true;
			});
		}

		public string url { get { return address; } }

		public bool isDone { get { return done; } }

		// Null while loading and on success.
		public string error { get { return done ? err : null; } }

		public byte[] bytes { get { return done ? data : new byte[0]; } }

		public string text { get { return done ? System.Text.Encoding.UTF8.GetString(data) : ""; } }

		// The downloaded image; null until done or when the data is no image.
		public Texture2D texture
		{
			get
			{
				if (!done)
					return null;
				if (tex == null)
				{
					Texture2D t = new Texture2D(2, 2);
					if (t.LoadImage(data))
						tex = t;
				}
				return tex;
			}
		}
	}
}
