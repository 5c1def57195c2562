// Stand-in for the Facebook SDK (Facebook.Unity): log in and share a link. Every call succeeds
// and prints what it was asked.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public class ResultBase
    {
        public string Error;
    }

    public static class FB
    {
        public static bool IsLoggedIn { get; private set; }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ResultBase> callback)
        {
            IsLoggedIn = true;
            Debug.Log("Facebook: logged in with " + string.Join(", ", permissions));
            callback(new ResultBase());
        }

        public static void ShareLink(Uri contentURL, FacebookDelegate<ResultBase> callback)
        {
            Debug.Log("Facebook: shared " + contentURL);
            callback(new ResultBase());
        }
    }
}
