// Stand-ins for the Unity engine's WWW, WaitForEndOfFrame and WaitForSeconds, which are not on this
// machine and are not rebuilt. WWW makes a real HTTP GET; coroutines here run at once, so it finishes
// before the constructor returns.
using System;
using System.Net.Http;

namespace UnityEngine
{
	public class WWW
	{
		private static readonly HttpClient Client = new HttpClient { Timeout = TimeSpan.FromSeconds(10) };

		private readonly string responseText = string.Empty;
		private readonly string responseError;

		public WWW(string url)
		{
			try
			{
				using (HttpResponseMessage response = Client.GetAsync(url).GetAwaiter().GetResult())
				{
					responseText = response.Content.ReadAsStringAsync().GetAwaiter().GetResult();
					if (!response.IsSuccessStatusCode)
						responseError = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				responseError = e.Message;
			}
		}

		public string text
		{
			get { return responseText; }
		}

		/// <summary>
		/// null when the request succeeded.
		/// </summary>
		public string error
		{
			get { return responseError; }
		}
	}

	public class WaitForEndOfFrame
	{
	}

	public class WaitForSeconds
	{
		public WaitForSeconds(float seconds)
		{
		}
	}
}
