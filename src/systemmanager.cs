/*
 * Persistent singleton holding the saved player profile and sending it to an online leaderboard.
 * Awake keeps it across scene loads, points instance at the newest object and picks the games or
 * register screen from saved data. dede deletes the player's entry and, only on success, re-adds
 * it through addscorecoin2 and uploadcoin2.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class systemmanager : MonoBehaviour
{
    public static systemmanager instance;
    public string playername;
    public string playertype;
    public int playerlevel, playerexp, playeratk, playerdef, playerhp, playerscore;
    public int player2level, player2exp, player2atk, player2def, player2hp, player2score;
    public GameObject register;
    public GameObject games;

    const string webURL = "http://dreamlo.com/lb/";
    const string leaderboardPrivateCode = "YOUR_LEADERBOARD_PRIVATE_CODE";
    private string Private_Code = "YOUR_PRIVATE_CODE";
    private string Public_Code = "YOUR_PUBLIC_CODE";

    void Awake()
    {
        Application.targetFrameRate = 60;
        DontDestroyOnLoad(gameObject);
        instance = this;

        // PlayerPrefs returns an empty string for a missing key, so an unsaved name shows the
        // register object instead.
        if(PlayerPrefs.GetString("playername") != "")
        {
            playername = PlayerPrefs.GetString("playername");
            games.SetActive(true);
        }
        else
        {
            register.SetActive(true);
        }

        if (PlayerPrefs.GetString("playertype") != "")
        {
            playertype = PlayerPrefs.GetString("playertype");

        }

        // A missing key reads as 0, so a saved level of 0 also counts as no save; then only level
        // becomes 1 and the other stats keep their Inspector values.
        if (PlayerPrefs.GetInt("playerlevel") != 0)
        {
            playerlevel = PlayerPrefs.GetInt("playerlevel");
            playerexp = PlayerPrefs.GetInt("playerexp");
            playeratk = PlayerPrefs.GetInt("playeratk");
            playerdef = PlayerPrefs.GetInt("playerdef");
            playerhp = PlayerPrefs.GetInt("playerhp");
            playerscore = PlayerPrefs.GetInt("playerscore");
        }
        else
        {
            playerlevel = 1;
        }
    }

    public void addscorecoin2()
    {
        // Fields are joined by semicolons, e.g. type "mage" at level 3 with atk 5, def 2, hp 40
        // gives mage;3;5;2;40.
        string longstr = playertype + ";" + playerlevel + ";" + playeratk + ";" + playerdef + ";" + playerhp;
        StartCoroutine(uploadcoin2(playername, playerscore, longstr));
    }
  
    public IEnumerator uploadcoin2(string username, int score, string longstring)
    {
        WWW www = new WWW(webURL + leaderboardPrivateCode + "/add/" + WWW.EscapeURL(username) + "/" + score + "/9/" + WWW.EscapeURL(longstring));
        yield return www;
    }

    public IEnumerator dede()
    {
        WWW www = new WWW(webURL + leaderboardPrivateCode + "/delete/" + FacebookClient.Instance.fbid);
        yield return www;
        if (string.IsNullOrEmpty(www.error))
        {
            addscorecoin2();
        }
    }
}
