// Stands in for the Facebook SDK (Facebook.Unity): link sharing and purchase analytics, with no
// network. A share is posted unless a test set FB.nextShareResult.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void FacebookDelegate<T>(T result);

    public interface IShareResult
    {
        bool Cancelled { get; }
        string Error { get; }
        string PostId { get; }
    }

    public class ShareResult : IShareResult
    {
        public bool Cancelled { get; set; }
        public string Error { get; set; }
        public string PostId { get; set; }
    }

    public static class FB
    {
        // The result the next ShareLink answers (then cleared); null: a posted result.
        public static IShareResult nextShareResult;
        static int _posts;

        public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription,
            Uri photoURL, FacebookDelegate<IShareResult> callback)
        {
            Engine.Say("fb share " + contentURL);
            IShareResult result = nextShareResult ?? new ShareResult { PostId = "post_" + (++_posts) };
            nextShareResult = null;
            if (callback != null)
                callback(result);
        }

        public static void LogPurchase(float logPurchase, string currency, Dictionary<string, object> parameters)
        {
            object name;
            parameters.TryGetValue("packagename", out name);
            Engine.Say("fb purchase " + logPurchase.ToString(CultureInfo.InvariantCulture) + " " + currency + " " + name);
        }
    }
}
