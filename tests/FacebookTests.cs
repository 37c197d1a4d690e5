/*
 * Checks the Facebook login, friend list, sharing, registration and leaderboard upload paths by
 * driving the game's scene objects. Each test starts with Play.Title, Play.NewHero or LogIn, which
 * reset the engine, PlayerPrefs and the captured console log. It then presses buttons by sending
 * messages to named objects, runs frames, and inspects the client, the save object, PlayerPrefs
 * and the log. The client, the save and PlayerPrefs are shared static state, so the tests rely on
 * that reset and run one at a time.
 */
using System.Linq;
using Facebook.Unity;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class FacebookTests
{
    /// <summary>
    /// Read on each access rather than stored, so each test sees whatever instance is current after
    /// its own setup.
    /// </summary>
    static FacebookClient Client { get { return FacebookClient.Instance; } }

    /// <summary>
    /// Play.Press runs one engine frame after the message, so the login handler's work within that
    /// frame is done when this returns.
    /// </summary>
    static void LogIn()
    {
        Play.Title();
        Play.Press("system", "Login");
    }

    [Fact]
    public void LoginFillsThePlayerAndSyncsOnceTheNameHasCome()
    {
        LogIn();
        Assert.False(Play.Get<Button>("fblogin").enabled);
        Assert.False(Play.Get<Button>("guestlogin").enabled);
        Assert.Equal(("1000001", "Ming", "Ming"), (Client.fbid, Client.fbname, Client.fbidname.text));
        Assert.NotNull(Client.Rimage.texture);
        Assert.Equal(2, Client.Friends.Count);
        Assert.Equal(1f, Time.timeScale);
        // Right after login the online flag is still false. It turns true only after half a second
        // of engine time.
        Assert.False(Play.Save.online);
        Engine.Run(0.5f);
        Assert.True(Play.Save.online);

        Play.Press("system", "Logout");
        Assert.False(FB.IsLoggedIn);
    }

    [Fact]
    public void Login2AsksForPublishingAndSavefbtoawsSkipsTheReload()
    {
        Play.Title();
        Play.Press("system", "login2");
        Assert.Contains("publish_actions", AccessToken.CurrentAccessToken.Permissions);
        Assert.Equal("1000001", Client.fbid);

        // Title resets the engine and prefs but FB.IsLoggedIn stays true. After savefbtoaws the
        // login button is enabled again and fbid is empty, so the client was not refilled from the
        // session.
        Play.Title();
        Play.Press("system", "savefbtoaws");
        Assert.True(FB.IsLoggedIn);
        Assert.True(Play.Get<Button>("fblogin").enabled);
        Assert.Equal("", Client.fbid);
    }

    [Fact]
    public void ReadfddataListsEachFriendWithPictureAndName()
    {
        LogIn();
        Play.Press("system", "readfddata");
        // Each friend becomes one child of listfdprefabmother, with its name in a child named
        // friendname and its picture on the child's RawImage.
        Transform list = Client.listfdprefabmother.transform;
        Assert.Equal(2, list.childCount);
        Assert.Equal(new[] { "Hua", "Lan" }, Enumerable.Range(0, 2).Select(i => list.GetChild(i).Find("friendname").GetComponent<Text>().text));
        Assert.All(Enumerable.Range(0, 2), i => Assert.NotNull(list.GetChild(i).GetComponent<RawImage>().texture));
        Assert.True(list.GetChild(0).gameObject.activeInHierarchy);
        // The description is the fixed prefix followed by the friend count, 2 here.
        Assert.Equal("你有2", Client.listfddes.text);
    }

    [Fact]
    public void SharingInvitesAndTheScoreReachFacebook()
    {
        LogIn();
        Play.Press("system", "share");
        // The share link is seen through the console output that Play.Title redirected into
        // Play.Log.
        Assert.Contains("link : https://play.google.com/store/apps/details?id=com.Company.BreathofDragons", Play.Log.ToString());
        Play.Press("system", "Invitefriend");
        Assert.Equal("成功!", Play.Label("FB獎勵"));
        // Clearing the label between the two invites means the next assertion shows that
        // Invitefriendinstall set it itself.
        Play.Get<Text>("FB獎勵").text = "";
        Play.Press("system", "Invitefriendinstall");
        Assert.Equal("成功!", Play.Label("FB獎勵"));

        Play.Save.score = 7;
        Play.Press("system", "postfbscore");
        Assert.Equal(7, FB.SignedUp.Score);

        Play.Press("system", "facebookshare");
        Play.Press("system", "open1");
        Play.Press("system", "open2");
        string log = Play.Log.ToString();
        Assert.Contains("OpenURL https://page.example/dragongame/", log);
        Assert.Contains("OpenURL taptap://taptap.com/app?app_id=APP_ID_1&source=outer|update", log);
        Assert.Contains("OpenURL taptap://taptap.com/app?app_id=APP_ID_2&source=outer|update", log);
    }

    [Fact]
    public void TheFirstOnlineLobbyEntryUploadsAndShowsTheSavedScore()
    {
        LogIn();
        Engine.Run(0.5f);
        // goregister gives the save a user id before the lobby is entered, so the uploaded record
        // can end with it.
        Play.Press("system", "goregister", "token");
        PlayerPrefs.SetInt("score", 5);
        Play.Press("system", "loaddata");
        Play.Press("loadingmaps", "setgongbing");
        Play.Press("loadingmaps", "loadmaps2");
        Assert.Equal("lobby", Play.Scene);
        Assert.Equal("5", Play.Label("score"));
        // The first entry writes "long": fbid and name, then class 3 (from setgongbing), level 1
        // and zero fields, then the user id.
        Assert.Equal("1000001;Ming;3;1;0;0;0;0;0;" + Play.Save.userid, PlayerPrefs.GetString("long"));

        // Later entries sync instead of uploading again.
        Play.Save.mainlevel = 2;
        SceneManager.LoadScene("lobby");
        Engine.Frame();
        // Reloading the lobby leaves the stored level at 1 even though mainlevel is now 2.
        Assert.StartsWith("1000001;Ming;3;1;", PlayerPrefs.GetString("long"));
        Play.Press("system", "uploaddata");
        Assert.StartsWith("1000001;Ming;3;2;", PlayerPrefs.GetString("long"));
    }

    [Fact]
    public void AGuestWithoutAUserIdUploadsNothing()
    {
        Play.NewHero();
        Play.Press("system", "uploaddata");
        // With no user id, uploaddata leaves "long" unset, so GetString returns its empty default.
        Assert.Equal("", PlayerPrefs.GetString("long"));
    }

    [Fact]
    public void SystemmanagerShowsRegisterOrGamesByTheSavedName()
    {
        Play.Title();
        Assert.True(Play.Get<systemmanager>("system").register.activeSelf);
        Assert.False(Play.Get<systemmanager>("system").games.activeSelf);

        PlayerPrefs.SetString("playername", "Ming Li");
        PlayerPrefs.Save();
        // Engine.Reset is called instead of Play.Title because Title would delete the saved name.
        Engine.Reset();
        SceneManager.LoadScene("title");
        Assert.False(Play.Get<systemmanager>("system").register.activeSelf);
        Assert.True(Play.Get<systemmanager>("system").games.activeSelf);
    }

    [Fact]
    public void LeaderboardUploadsGoOutInOrder()
    {
        LogIn();
        var manager = Play.Get<systemmanager>("system");
        manager.playername = "Ming Li";
        manager.playertype = "弓兵";
        manager.playerscore = 12;
        Play.Press("system", "dede");
        Engine.Frame();
        // Log lines are split on '\n' only, so any trailing '\r' is trimmed before comparing. The
        // order of the delete and add requests is part of the assertion.
        string[] urls = Play.Log.ToString().Split('\n').Where(l => l.StartsWith("WWW ")).ToArray();
        // The add URL carries the player name, score 12, a fixed 9, and the player type plus
        // further fields, all percent-encoded.
        Assert.Equal(new[]
        {
            "WWW http://dreamlo.com/lb/YOUR_LEADERBOARD_PRIVATE_CODE/delete/1000001",
            "WWW http://dreamlo.com/lb/YOUR_LEADERBOARD_PRIVATE_CODE/add/Ming%20Li/12/9/%E5%BC%93%E5%85%B5%3B1%3B0%3B0%3B0",
        }, urls.Select(u => u.TrimEnd('\r')));
    }

    [Fact]
    public void TheLobbyUploadsTheHeroUnderTheFacebookIdOnly()
    {
        Play.NewHero("setqibing");
        Play.Press("ability", "addscorecoin2");
        // Without an fbid, addscorecoin2 issues no web request.
        Assert.DoesNotContain("WWW ", Play.Log.ToString());

        Client.fbid = "1000001";
        Play.Save.userid = "42";
        Play.Save.score = 3;
        Play.Press("ability", "addscorecoin2");
        // Once fbid is set, the entry is keyed by fbid and carries score 3, and the user id 42
        // closes the field list.
        Assert.Contains("WWW http://dreamlo.com/lb/YOUR_LEADERBOARD_PRIVATE_CODE/add/1000001/3/9/2%3B1%3B0%3B0%3B0%3B0%3B0%3B42", Play.Log.ToString());
    }

    [Fact]
    public void RegisteringSavesANewUserId()
    {
        Play.Title();
        Play.Press("system", "goregister", "token");
        string first = Play.Save.userid;
        // goregister produces a numeric id and persists it under "userid". Register then replaces
        // it with a different id, which is persisted too.
        Assert.Matches("^[0-9]+$", first);
        Assert.Equal(first, PlayerPrefs.GetString("userid"));

        Play.Press("system", "Register");
        Assert.NotEqual(first, Play.Save.userid);
        Assert.Equal(Play.Save.userid, PlayerPrefs.GetString("userid"));
    }
}
