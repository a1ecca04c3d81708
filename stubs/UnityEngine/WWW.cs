// Stand-in for the engine's UnityEngine.WWW. There is no network: a request goes to the responder
// that the host registered for its URL, and an exception it throws is the request's error. A URL
// with no responder ends with an error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW
	{
		public static readonly Dictionary<string, Action<WWWForm>> responders = new Dictionary<string, Action<WWWForm>>();

		public string error { get; private set; }

		public bool isDone { get; private set; }

		public WWW(string url, WWWForm form)
		{
			Action<WWWForm> responder;
			if (!responders.TryGetValue(url, out responder))
			{
				error = "Cannot resolve destination host: " + url;
			}
			else
			{
				try
				{
					responder(form);
				}
				catch (Exception exception)
				{
					error = exception.Message;
				}
			}
			isDone = true;
		}
	}
}
