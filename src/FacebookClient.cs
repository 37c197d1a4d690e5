/*
 * Handles Facebook sign-in, sharing, invites and the friend list, and keeps the win/loss
 * progression. Awake stores this component in the static Instance and starts the SDK. Both
 * InitCallBack and AuthCallback lead to ShowUI, which, when logged in and not saving, disables the
 * login buttons and passes the access token and user id to CognitoSyncManagerSample.instance. It
 * then requests the profile picture, first name and friends. v1win and v1lose change level,
 * experience and score on CognitoSyncManagerSample.instance and write the score to PlayerPrefs,
 * which getscore reads back. Score and HighScore read through Instance, so they depend on Awake
 * having run.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using Facebook.Unity;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class FacebookClient: MonoBehaviour {

    public static readonly string ServerURL = "https://friendsmash-unity.herokuapp.com/";
    public static readonly int StartingLives = 3;
    public static readonly int StartingScore = 0;
    public Dictionary<string, Texture> FriendImages = new Dictionary<string, Texture>();
    /// <summary>
    /// listfdprefab is the template cloned once per friend in readfddata, listfdprefabmother is the
    /// parent for the clones, and listfddes shows the friend count.
    /// </summary>
    public GameObject listfdprefab;
    public GameObject listfdprefabmother;
    public Text listfddes;
    public int listfdqty;

    //Score
    int score;
    int? highScore;
    public int Score
    {
        get
        {

            return Instance.score;
        }

    }

    public int HighScore {
        get
        {
            // A null highScore means no high score has been set yet, so it is reported as 0
            // instead of letting .Value throw.
            if (!Instance.highScore.HasValue)
            {
                return 0;
            }
            return Instance.highScore.Value;
        }
        set
        {
            Instance.highScore = value;
        }
    }
    /// <summary>
    /// The posted score comes from CognitoSyncManagerSample.instance.score, not from this class's
    /// Score property.
    /// </summary>
    public  void postfbscore()
    {
        print("正在上傳FB分數");
        FBShare.PostScore(CognitoSyncManagerSample.instance.score);
    }

    /// <summary>
    /// Builds one list row per friend in Friends, which must already be filled. Picture loads are
    /// asynchronous, so rows appear later, in whatever order the callbacks finish. The count label
    /// is set right away from Friends.Count. Example: with 5 friends the label shows 5 at once,
    /// even if only 3 pictures come back non-null and only 3 rows are made.
    /// </summary>
    public void readfddata()
    {

        for (int i = 0; i < FacebookClient.Instance.Friends.Count;i ++)
        {
            var friendInfo = FacebookClient.Instance.Friends[i] as Dictionary<string, object>;
            // firstName and FriendID are declared inside the loop, so each callback captures its
            // own friend's values rather than the last iteration's.
            string firstName = friendInfo["first_name"] as string;
            string FriendID = friendInfo["id"] as string;
            print("朋友2");

            FBGraph.LoadFriendImgFromID(FriendID, delegate (Texture pictureTexture) {
                if (pictureTexture != null)
                {
                    print("朋友1");
                    GameObject listfriend = Instantiate(listfdprefab);
                    listfriend.GetComponent<RawImage>().texture = pictureTexture;
                    listfriend.transform.Find("friendname").GetComponent<Text>().text = firstName;
                    listfriend.transform.parent = listfdprefabmother.transform;
                    // Assigning transform.parent keeps the world scale, so the local scale is
                    // reset to 1 to size the row relative to its new parent.
                    listfriend.transform.localScale = new Vector3(1, 1, 1);
                    listfriend.SetActive(true);

                }
                        
            });
        }
        listfdqty = FacebookClient.Instance.Friends.Count;

        listfddes.text = "你有"+ listfdqty;
       
    }

    public List<object> Friends;

    //Invitable Friends
    public List<object> InvitableFriends = new List<object>();

    //Score Sync
    public bool ScoringLockout;
    public bool highScorePending;

    /// <summary>
    /// Current win streak: v1win adds 1 and v1lose sets it to 0. It also feeds v1win's experience
    /// gain.
    /// </summary>
    public int winscore;
    //Scores
    public bool ScoresReady = false;
	List<object> scores = null;
	public List<object> Scores {
		get {
			return scores;
		}
		// Any assignment, including null, marks the scores as ready. Nothing here sets ScoresReady
		// back to false.
		set {
			scores = value;
			ScoresReady = true;
		}
	}

	/// <summary>
	/// Set in Awake; if more than one instance wakes, the last one to do so is kept.
	/// </summary>
	public static FacebookClient Instance {
		get;
		set;
	}

    public string fbid;

    public string fbname;

    public bool logined = false;

    public Text fbidname;

    public bool saving = false;

    private bool isLoggedIn = false;
    public RawImage Rimage;

    public RawImage Rimage2;

    public GameObject chac1;
    public GameObject chac2;
    public GameObject chac3;


    public GameObject target1;
    public GameObject target2;
    public GameObject target3;


    private string[] rawid;
    /// <summary>
    /// raw and rawid are paired by index: getphoto loads the picture for rawid[i] into raw[i] for i
    /// from 0 to 9.
    /// </summary>
    public RawImage[]raw;
    private string[] rawnametext;
    private Text[] rawname;

    void Awake()
    {
        try
        {
            // Instance is assigned before FB.Init so that SDK callbacks, and other scripts reading
            // Instance, find it set. Any exception from the SDK calls is caught, so Awake still
            // finishes.
            Instance = this;
            if (!Facebook.Unity.FB.IsInitialized)
            {
                // Initialize the Facebook SDK
                FB.Init(InitCallBack, OnHideUnity);
            }
            else
            {
                // Already initialized, signal an app activation App Event
                FB.ActivateApp();
            }
        }
        catch { }
    }
    // Use this for initialization
    void Start()
    {


        getrank();
    }

    /// <summary>
    /// The SDK calls this when its overlay hides or shows the game. Setting timeScale to 0 freezes
    /// time-scaled updates until the game is shown again.
    /// </summary>
    private void OnHideUnity(bool isGameShown)
    {
        if (!isGameShown)
        {
            // Pause the game - we will need to hide
            Time.timeScale = 0;
        }
        else
        {
            // Resume the game - we're getting focus again
            Time.timeScale = 1;
        }

    }

   
   
    public static void RefreshCurrentAccessToken(FacebookDelegate<IAccessTokenRefreshResult> callback = null)
    {
    }

    /// <summary>
    /// Passed to the token refresh in ShowUI; it only logs the new expiration time while the
    /// session is still logged in.
    /// </summary>
    private void RefreshCallback(IAccessTokenRefreshResult result)
    {
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            Debug.Log("ExpirationTime" + result.AccessToken.ExpirationTime);
        }
    }

  

    /// <summary>
    /// Opens the SDK feed dialog with an empty recipient and media source; the outcome is reported
    /// to OnActionShared.
    /// </summary>
    public void share()
    {
        Facebook.Unity.FB.FeedShare(
            string.Empty,
            new Uri("https://play.google.com/store/apps/details?id=com.Company.BreathofDragons"),
            "龍之氣息",
            "歡迎來試玩喔",
            "這是一隻捉寵物訓練與玩家對打的遊戲",
            new Uri("http://i.imgur.com/QBfX8qk.png"),
            string.Empty,
             OnActionShared
        );

    }
    public void OnActionShared(IResult result)
    {
		// Logs every key and value of the response to the console.
		if (result.ResultDictionary != null) {
			foreach (string key in result.ResultDictionary.Keys) {
				Debug.Log (key + " : " + result.ResultDictionary [key]);
			}
		}

		if (result.Error != null)
        {
            Debug.LogError("OnActionShared: Error: " + result.Error);
        }
        if (result != null && result.Error == null)
        {
            var data = result.ResultDictionary;

            object valuen = 0;

            if (data != null && data.Count > 0)
            {
                
                data.TryGetValue("cancelled", out valuen);
            }

        }
    }

    public void LogCallback2(IResult response)
    {
    }

    /// <summary>
    /// Both invite paths report success through the same "FB獎勵" label logic.
    /// </summary>
    public void Invitefriendinstall()
    {
        Facebook.Unity.FB.Mobile.AppInvite(
   new System.Uri("https://fb.me/YOUR_APP_LINK_ID"),
        new System.Uri("http://i.imgur.com/QBfX8qk.png"),
        this.appRequestCallback1
   );
    }

    public void Invitefriend()
    {


        FB.AppRequest(
    message: "Come play this great game!",
        filters: null,
        excludeIds: null,
        maxRecipients: null,
        data: null,
        title: null,
        callback: this.FBinvite
    );
    }

   

    private void FBinvite(IResult result)
    {
		// Success needs three things together: not cancelled, no error text, and a non-empty raw
		// response. GameObject.Find only returns active objects, and only the Text component is
		// enabled here, so the label's object must already be active.
		if (!result.Cancelled && string.IsNullOrEmpty (result.Error) && !string.IsNullOrEmpty (result.RawResult)) {

            GameObject.Find("FB獎勵").GetComponent<Text>().text = "成功!";
			GameObject.Find ("FB獎勵").GetComponent<Text> ().enabled = true;
		}
    }

    private void appRequestCallback1(IResult result)
    {
		if (!result.Cancelled && string.IsNullOrEmpty (result.Error) && !string.IsNullOrEmpty (result.RawResult)) {

            GameObject.Find("FB獎勵").GetComponent<Text>().text = "成功!";
			GameObject.Find ("FB獎勵").GetComponent<Text> ().enabled = true;
		}
    }

    public void facebookshare()
    {
        Application.OpenURL("https://page.example/dragongame/");
    }

    private void InitCallBack()
    {
        if (Facebook.Unity.FB.IsInitialized)
        {
            // Signal an app activation App Event
            Facebook.Unity.FB.ActivateApp();
            // Continue with Facebook SDK
            ShowUI();
        }
        else
        {
            Debug.Log("Failed to Initialize the Facebook SDK");
        }
    }

    /// <summary>
    /// Same flow as Login but asks for publish permissions, and it leaves logined unchanged.
    /// </summary>
    public void login2()
    {
        List<string> publish = new List<string>();
        publish.Add("publish_actions");
        publish.Add("public_profile");
        publish.Add("email");
        publish.Add("user_friends");
        Facebook.Unity.FB.LogInWithPublishPermissions(publish, AuthCallback);
    }

    public void Login()

    {
        logined = false;
        List<string> list = new List<string>();
        list.Add("public_profile");
        list.Add("email");
        list.Add("user_friends");
        Facebook.Unity.FB.LogInWithReadPermissions(list, AuthCallback);
    }

    /// <summary>
    /// Decides by FB.IsLoggedIn rather than by the result, so a failure and a cancel both take the
    /// else branch.
    /// </summary>
    private void AuthCallback(Facebook.Unity.ILoginResult result)
    {

        
        if (Facebook.Unity.FB.IsLoggedIn)
        {
            ShowUI();
            // AccessToken class will have session details
            Facebook.Unity.AccessToken aToken = Facebook.Unity.AccessToken.CurrentAccessToken;
            // Print current access token's User ID
            Debug.Log(aToken.UserId);
            // Print current access token's granted permissions

            foreach (string perm in aToken.Permissions)
            {
                Debug.Log("權限:" + perm);
            }

        }
        else
        {
            Debug.Log("User cancelled login");
        }
    }

    /// <summary>
    /// After LogOut, ShowUI takes the not-logged-in branch and only clears isLoggedIn.
    /// </summary>
    public void Logout()
    {
        Facebook.Unity.FB.LogOut();
        ShowUI();
    }

    /// <summary>
    /// Clearing saving makes the next ShowUI run the full profile load and hand-off.
    /// </summary>
    public void loadfromaws()
    {
        saving = false;
    }

    /// <summary>
    /// With saving set, the login that follows makes ShowUI skip the button disabling, the
    /// CognitoSyncManagerSample hand-off and the profile requests.
    /// </summary>
    public void savefbtoaws()
    {
        saving = true;
        Login();
    }

    /// <summary>
    /// Sends ten separate Graph requests, one for each of rawid[0] to rawid[9]. Each has its own
    /// callback bound to a fixed raw slot, so responses can arrive in any order and still land in
    /// the right image. Both arrays need at least ten entries.
    /// </summary>
    public void getphoto()
    {



        FB.API((rawid[0]) + "/picture?width=100&height=100", HttpMethod.GET, pcall0);
        FB.API((rawid[1]) + "/picture?width=100&height=100", HttpMethod.GET, pcall1);
        FB.API((rawid[2]) + "/picture?width=100&height=100", HttpMethod.GET, pcall2);
        FB.API((rawid[3]) + "/picture?width=100&height=100", HttpMethod.GET, pcall3);
        FB.API((rawid[4]) + "/picture?width=100&height=100", HttpMethod.GET, pcall4);
        FB.API((rawid[5]) + "/picture?width=100&height=100", HttpMethod.GET, pcall5);
        FB.API((rawid[6]) + "/picture?width=100&height=100", HttpMethod.GET, pcall6);
        FB.API((rawid[7]) + "/picture?width=100&height=100", HttpMethod.GET, pcall7);
        FB.API((rawid[8]) + "/picture?width=100&height=100", HttpMethod.GET, pcall8);
        FB.API((rawid[9]) + "/picture?width=100&height=100", HttpMethod.GET, pcall9);

    }

    /// <summary>
    /// pcall0 to pcall9 differ only in the raw index they write; a failed request stores whatever
    /// Texture the result carries.
    /// </summary>
    void pcall0(IGraphResult result)
    {
        raw[0].texture = result.Texture;
    }

    void pcall1(IGraphResult result)
    {
        raw[1].texture = result.Texture;
       

    }

    void pcall2(IGraphResult result)
    {
        raw[2].texture = result.Texture;

    }

    void pcall3(IGraphResult result)
    {
        raw[3].texture = result.Texture;

    }
    void pcall4(IGraphResult result)
    {
        raw[4].texture = result.Texture;

    }
    void pcall5(IGraphResult result)
    {
        raw[5].texture = result.Texture;

    }
    void pcall6(IGraphResult result)
    {
        raw[6].texture = result.Texture;

    }
    void pcall7(IGraphResult result)
    {
        raw[7].texture = result.Texture;

    }
    void pcall8(IGraphResult result)
    {
        raw[8].texture = result.Texture;

    }
    void pcall9(IGraphResult result)
    {
        raw[9].texture = result.Texture;

    }

    private void ShowUI()
    {
        
        if (Facebook.Unity.FB.IsLoggedIn)
        {
			// The token refresh runs on every logged-in pass, including when saving is true.
			Facebook.Unity.FB.Mobile.RefreshCurrentAccessToken(this.RefreshCallback);
           
            if (saving==false)
            {
                print("讀取AWS FB");
                GameObject.Find("fblogin").GetComponent<Button>().enabled = false;
                GameObject.Find("guestlogin").GetComponent<Button>().enabled = false;
                // The token string and user id are read from the current access token, which is
                // set once login has succeeded.
                CognitoSyncManagerSample.instance.FBHasLoggedIn(AccessToken.CurrentAccessToken.TokenString, Facebook.Unity.AccessToken.CurrentAccessToken.UserId);

                FB.API("me/picture?width=200&height=200", HttpMethod.GET, PictureCallBack);

                // Only first_name is requested, and NameCallBack reads exactly that key from the
                // response.
                FB.API("me?fields=first_name", HttpMethod.GET, NameCallBack);

                FBGraph.GetFriends();


            }
            
            isLoggedIn = true;

        }
        else
        {
            
            isLoggedIn = false;
        }




    }



    private void PictureCallBack(IGraphResult result)
    {

        Rimage.enabled = true;
        Rimage.texture = result.Texture;

    }

    private void NameCallBack(IGraphResult result)
    {

        IDictionary<string, object> textresult = result.ResultDictionary;

        fbidname.enabled = true;
        fbname = textresult["first_name"].ToString();

        fbidname.text = fbname;

    }

    /// <summary>
    /// If mainlevel is below 30, experience rises by 20 + mainlevel + score + winscore, using the
    /// streak from before this win. Example: level 2, exp 180, score 3, winscore 1 gives 26, so exp
    /// reaches 206, which passes 100 × 2. Exp drops to 6 and the level becomes 3. A plain if, not a
    /// loop, allows at most one level per call, and from level 30 on no experience is added.
    /// </summary>
    public void v1win()
	{
		if (CognitoSyncManagerSample.instance.mainlevel < 30) 
		{
			CognitoSyncManagerSample.instance.mainexp+=20+CognitoSyncManagerSample.instance.mainlevel+CognitoSyncManagerSample.instance.score + winscore;

			if (CognitoSyncManagerSample.instance.mainexp >= 100 * CognitoSyncManagerSample.instance.mainlevel) {
				CognitoSyncManagerSample.instance.mainexp -= 100 * CognitoSyncManagerSample.instance.mainlevel;
				CognitoSyncManagerSample.instance.mainlevel += 1;
			}
			CognitoSyncManagerSample.instance.savemain ();
		}
		// The streak grows even at the level cap, so a later call adds more experience.
		winscore += 1;

        // The score increase and its PlayerPrefs save happen only when an active "winscoretext"
        // object exists. Every branch adds 1 to score; they differ only in the label suffix, for a
        // streak of 1, 2–9, 10–19, or 20 and over. Example: a streak of 12 shows "12连胜!!".
        if (GameObject.Find("winscoretext"))

        {
            if (winscore == 1)
            {
                CognitoSyncManagerSample.instance.score += 1;
                PlayerPrefs.SetInt("score", CognitoSyncManagerSample.instance.score);
                PlayerPrefs.Save();

                GameObject.Find("winscoretext").GetComponent<Text>().text = "1胜";
                GameObject.Find("winscoreexp").GetComponent<Text>().text = "获得额外经验" + winscore;
            }
            else if (winscore < 10)
            {
                CognitoSyncManagerSample.instance.score += 1;
                PlayerPrefs.SetInt("score", CognitoSyncManagerSample.instance.score);
                PlayerPrefs.Save();
                GameObject.Find("winscoretext").GetComponent<Text>().text = winscore + "连胜!";
                GameObject.Find("winscoreexp").GetComponent<Text>().text = "获得额外经验" + winscore;
            }
            else if (winscore < 20)
            {
                CognitoSyncManagerSample.instance.score += 1;
                PlayerPrefs.SetInt("score", CognitoSyncManagerSample.instance.score);
                PlayerPrefs.Save();
                GameObject.Find("winscoretext").GetComponent<Text>().text = winscore + "连胜!!";
                GameObject.Find("winscoreexp").GetComponent<Text>().text = "获得额外经验" + winscore;
            }
            else
            {
                CognitoSyncManagerSample.instance.score += 1;
                PlayerPrefs.SetInt("score", CognitoSyncManagerSample.instance.score);
                PlayerPrefs.Save();
                GameObject.Find("winscoretext").GetComponent<Text>().text = winscore + "连胜!!!";
                GameObject.Find("winscoreexp").GetComponent<Text>().text = "获得额外经验" + winscore;
            }
        }

	}

	/// <summary>
	/// Loss experience is 10 + mainlevel under the same level-30 cap and single level-up. Example:
	/// level 4 with exp 390 gains 14, reaching 404, which passes 400, so exp becomes 4 and level 5.
	/// </summary>
	public void v1lose()
	{
		if (CognitoSyncManagerSample.instance.mainlevel < 30) 
		{
			CognitoSyncManagerSample.instance.mainexp += 10 + CognitoSyncManagerSample.instance.mainlevel;
		
			if (CognitoSyncManagerSample.instance.mainexp >= 100 * CognitoSyncManagerSample.instance.mainlevel) {
				CognitoSyncManagerSample.instance.mainexp -= 100 * CognitoSyncManagerSample.instance.mainlevel;

				CognitoSyncManagerSample.instance.mainlevel += 1;
			}
			CognitoSyncManagerSample.instance.savemain ();
		}
		winscore = 0;
        // Unlike in v1win, the score change does not depend on any scene object, and nothing here
        // stops it going below zero.
        CognitoSyncManagerSample.instance.score -= 1;
        PlayerPrefs.SetInt("score", CognitoSyncManagerSample.instance.score);
        PlayerPrefs.Save();
    }

	/// <summary>
	/// Joins with ';' in this order: fbid, fbname, mainid, level, str, agi, int, dex, res, userid.
	/// The result is stored only in PlayerPrefs under "long", and only when userid is non-empty.
	/// </summary>
	public void uploaddata()
	{
        if (CognitoSyncManagerSample.instance.userid != "")
        {
            string upstr = fbid + ";" + fbname + ";" + CognitoSyncManagerSample.instance.mainid + ";" + CognitoSyncManagerSample.instance.mainlevel + ";" + CognitoSyncManagerSample.instance.mainstr + ";" + CognitoSyncManagerSample.instance.mainagi + ";" + CognitoSyncManagerSample.instance.mainint + ";" + CognitoSyncManagerSample.instance.maindex + ";" + CognitoSyncManagerSample.instance.mainres + ";" + CognitoSyncManagerSample.instance.userid;
            PlayerPrefs.SetString("long", upstr);
            PlayerPrefs.Save();

        }

    }

    /// <summary>
    /// Reads back the "score" key that v1win and v1lose write, defaulting to 0. The "ability" label
    /// is updated only if that object is active.
    /// </summary>
    public void getscore()
    {
        CognitoSyncManagerSample.instance.score = PlayerPrefs.GetInt("score",0);
        if (GameObject.Find("ability"))
        {
            GameObject.Find("ability").GetComponent<abupup>().score.text = "" + CognitoSyncManagerSample.instance.score;     
        }
    }

    public void getrank()
    {
    }


}
