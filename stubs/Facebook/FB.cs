// Stand-in for the Facebook SDK (a sign-in service that can't be reached here): there is no account,
// so Login never logs in; app requests are printed and kept, not sent.
using System;
using System.Collections.Generic;

namespace Facebook
{
	public delegate void FacebookDelegate (FBResult result);

	public class FBResult
	{
		public FBResult (string error)
		{
			Error = error;
		}

		public string Error { get; private set; }
	}

	public static class FB
	{
		public static readonly List<string> Requests = new List<string> ();
		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }

		public static void Init (Action onInitComplete, string appId)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete ();
		}

		public static void Login (string scope, FacebookDelegate callback)
		{
			if (callback != null)
				callback (new FBResult ("not logged in: no Facebook account here"));
		}

		public static void AppRequest (string message, string[] to, object[] filters, string[] excludeIds,
			string data, string title, FacebookDelegate callback)
		{
			Console.WriteLine ("app request: " + title + ": " + message);
			Requests.Add (message);
			if (callback != null)
				callback (new FBResult (null));
		}
	}
}
