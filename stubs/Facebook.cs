// Stand-in for the Facebook SDK (Facebook.Unity): not Facebook, a sign-in and social service that
// answers from one account that its caller (the start or a test) signs up with FB.SignUp. Nothing
// leaves this machine.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using UnityEngine;

namespace Facebook.Unity
{
    public delegate void InitDelegate();
    public delegate void HideUnityDelegate(bool isUnityShown);
    public delegate void FacebookDelegate<T>(T result) where T : IResult;

    public enum HttpMethod { GET, POST, DELETE }

    public interface IResult
    {
        string Error { get; }
        IDictionary<string, object> ResultDictionary { get; }
        string RawResult { get; }
        bool Cancelled { get; }
    }
    public interface IGraphResult : IResult { Texture Texture { get; } }
    public interface ILoginResult : IResult { AccessToken AccessToken { get; } }
    public interface IAccessTokenRefreshResult : IResult { AccessToken AccessToken { get; } }
    public interface IShareResult : IResult { }
    public interface IAppRequestResult : IResult { }
    public interface IAppInviteResult : IResult { }

    internal class Result : IGraphResult, ILoginResult, IAccessTokenRefreshResult, IShareResult, IAppRequestResult, IAppInviteResult
    {
        public string Error { get; set; }
        public IDictionary<string, object> ResultDictionary { get; set; }
        public string RawResult { get { return ResultDictionary == null ? null : JsonSerializer.Serialize(ResultDictionary); } }
        /// <summary>
        /// Always false here, since no dialog can be dismissed; in the SDK it is true when the
        /// player cancels.
        /// </summary>
        public bool Cancelled { get { return false; } }
        public Texture Texture { get; set; }
        public AccessToken AccessToken { get; set; }
    }

    public class AccessToken
    {
        public static AccessToken CurrentAccessToken { get; internal set; }
        public string UserId { get; internal set; }
        public string TokenString { get; internal set; }
        public IEnumerable<string> Permissions { get; internal set; }
        public DateTime ExpirationTime { get; internal set; }
    }

    public static class FB
    {
        // The one account the stand-in serves: its id, first name and friends (id to first name),
        // and the score posted to me/scores.
        public class Account
        {
            public string Id;
            public string FirstName;
            public Dictionary<string, string> Friends = new Dictionary<string, string>();
            public int? Score;
        }

        public static Account SignedUp { get; private set; }
        private static HideUnityDelegate onHide;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get { return AccessToken.CurrentAccessToken != null; } }

        // Not the SDK's: sets the account and starts over, signed out and not initialized.
        public static void SignUp(Account account)
        {
            SignedUp = account;
            IsInitialized = false;
            AccessToken.CurrentAccessToken = null;
        }

        public static void Init(InitDelegate onInitComplete = null, HideUnityDelegate onHideUnity = null)
        {
            IsInitialized = true;
            onHide = onHideUnity;
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Does nothing here; the SDK's version logs an app activation event.
        /// </summary>
        public static void ActivateApp() { }

        public static void LogInWithReadPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }
        public static void LogInWithPublishPermissions(IEnumerable<string> permissions = null, FacebookDelegate<ILoginResult> callback = null)
        {
            LogIn(permissions, callback);
        }
        private static void LogIn(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback)
        {
            var result = new Result();
            if (SignedUp == null) { result.Error = "No account to sign in with"; }
            else
            {
                AccessToken.CurrentAccessToken = new AccessToken
                {
                    UserId = SignedUp.Id,
                    TokenString = Guid.NewGuid().ToString("N"),
                    Permissions = (permissions ?? Enumerable.Empty<string>()).ToList(),
                    ExpirationTime = DateTime.Now.AddHours(2),
                };
                result.AccessToken = AccessToken.CurrentAccessToken;
                result.ResultDictionary = new Dictionary<string, object> { { "user_id", SignedUp.Id } };
            }
            Dialog(callback, result);
        }

        public static void LogOut() { AccessToken.CurrentAccessToken = null; }

        /// <summary>
        /// Answers at once, before returning, and only for the four request shapes below; the SDK
        /// sends any Graph request to the server and calls back later.
        /// </summary>
        public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null, IDictionary<string, string> formData = null)
        {
            var result = new Result();
            string path = query.Split('?')[0];
            if (!IsLoggedIn) { result.Error = "Not logged in"; }
            else if (method == HttpMethod.GET && query == "me?fields=first_name")
            {
                result.ResultDictionary = new Dictionary<string, object> { { "first_name", SignedUp.FirstName }, { "id", SignedUp.Id } };
            }
            else if (method == HttpMethod.GET && path.EndsWith("/picture") && Pictured(path.Substring(0, path.Length - "/picture".Length)))
            {
                // The texture only carries the path as its name; no image is fetched.
                result.Texture = new Texture { name = path };
                result.ResultDictionary = new Dictionary<string, object>();
            }
            else if (method == HttpMethod.GET && path == "me/friends")
            {
                List<object> data = SignedUp.Friends
                    .Select(f => (object)new Dictionary<string, object> { { "id", f.Key }, { "first_name", f.Value } }).ToList();
                result.ResultDictionary = new Dictionary<string, object> { { "data", data } };
            }
            else if (method == HttpMethod.POST && path == "me/scores" && formData != null && formData.TryGetValue("score", out string score))
            {
                SignedUp.Score = int.Parse(score);
                result.ResultDictionary = new Dictionary<string, object> { { "success", true } };
            }
            else { result.Error = "Unsupported request: " + method + " " + query; }
            callback?.Invoke(result);
        }

        private static bool Pictured(string who)
        {
            return who == "me" || who == SignedUp.Id || SignedUp.Friends.ContainsKey(who);
        }

        public static void FeedShare(string toId, Uri link, string linkName, string linkCaption, string linkDescription,
            Uri picture, string mediaSource, FacebookDelegate<IShareResult> callback = null)
        {
            // Nothing is posted: a logged-in call just echoes the given fields back.
            Dialog(callback, Sent(new Dictionary<string, object>
            {
                { "to", toId }, { "link", link?.ToString() }, { "link_name", linkName }, { "link_caption", linkCaption },
                { "link_description", linkDescription }, { "picture", picture?.ToString() }, { "media_source", mediaSource },
            }));
        }

        public static void AppRequest(string message, IEnumerable<object> filters = null, IEnumerable<string> excludeIds = null,
            int? maxRecipients = null, string data = "", string title = "", FacebookDelegate<IAppRequestResult> callback = null)
        {
            Dialog(callback, Sent(new Dictionary<string, object> { { "message", message }, { "data", data }, { "title", title } }));
        }

        private static Result Sent(Dictionary<string, object> sent)
        {
            return IsLoggedIn ? new Result { ResultDictionary = sent } : new Result { Error = "Not logged in" };
        }

        // A dialog covers the game while it is open.
        private static void Dialog<T>(FacebookDelegate<T> callback, Result result) where T : IResult
        {
            onHide?.Invoke(false);
            onHide?.Invoke(true);
            callback?.Invoke((T)(IResult)result);
        }

        public static class Mobile
        {
            public static void AppInvite(Uri appLinkUrl, Uri previewImageUrl = null, FacebookDelegate<IAppInviteResult> callback = null)
            {
                Dialog(callback, Sent(new Dictionary<string, object> { { "app_link_url", appLinkUrl?.ToString() }, { "preview_image_url", previewImageUrl?.ToString() } }));
            }

            public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
            {
                AccessToken token = AccessToken.CurrentAccessToken;
                if (token != null) { token.ExpirationTime = DateTime.Now.AddHours(2); }
                callback?.Invoke(token != null ? new Result { AccessToken = token, ResultDictionary = new Dictionary<string, object>() } : new Result { Error = "Not logged in" });
            }
        }
    }
}
