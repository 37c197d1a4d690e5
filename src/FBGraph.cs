using System;
using System.Collections.Generic;
using Facebook.Unity;
using UnityEngine;

/// <summary>
/// Graph requests for the friend list and friends' pictures.
/// </summary>
public static class FBGraph
{
    /// <summary>
    /// Puts the friend list of the logged-in player into FacebookClient.Instance.Friends.
    /// </summary>
    public static void GetFriends()
    {
        FB.API("me/friends", HttpMethod.GET, delegate (IGraphResult result)
        {
            if (string.IsNullOrEmpty(result.Error))
            {
                FacebookClient.Instance.Friends = result.ResultDictionary["data"] as List<object>;
            }
        });
    }

    /// <summary>
    /// Hands the picture of the given id to callback, or null when it does not load.
    /// </summary>
    public static void LoadFriendImgFromID(string id, Action<Texture> callback)
    {
        FB.API(id + "/picture?width=128&height=128", HttpMethod.GET, delegate (IGraphResult result)
        {
            callback(result.Texture);
        });
    }
}
