// Stand-in for the engine's UnityEngine.WWW. There is no network: a request goes to the responder
// that the host registered for its URL, whose answer is the text and whose exception is the
// error. A URL with no responder ends with an error.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class WWW
	{
		public static readonly Dictionary<string, Func<WWWForm, string>> responders = new Dictionary<string, Func<WWWForm, string>>();

		public string text { get; private set; }

		public string error { get; private set; }

		public bool isDone { get; private set; }

		public WWW(string url, WWWForm form)
		{
			Func<WWWForm, string> responder;
			if (!responders.TryGetValue(url, out responder))
			{
				error = "Cannot resolve destination host: " + url;
			}
			else
			{
				try
				{
					text = responder(form);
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
