/*
 * Sends score as the form field score in a POST to me/scores, then logs the request's error, or
 * the score when there is none.
 */
using System.Collections.Generic;
using Facebook.Unity;

/// <summary>
/// Posts to the player's Facebook scores.
/// </summary>
public static class FBShare
{
    public static void PostScore(int score)
    {
        var scoreData = new Dictionary<string, string>();
        scoreData["score"] = score.ToString();
        FB.API("me/scores", HttpMethod.POST, delegate (IGraphResult result)
        {
            UnityEngine.Debug.Log("PostScore: " + (result.Error ?? score.ToString()));
        }, scoreData);
    }
}
