/*
 * Shows the main character's five stats, unspent points and score, and lets the player spend
 * points one at a time or reset them, all through fields of the shared singleton. Each raise
 * method bumps one stat, saves, then calls abcheck. abcheck redraws the text, shows or hides the
 * five raise buttons by the remaining budget of five points per level, calls renewab on an object
 * named abilityall if one exists, and clears the raising flag. Start fills the panel; when online
 * it uploads on the first load and syncs afterwards. addscorecoin2 sends the score and a character
 * string only when the spent points fit the budget.
 */
using UnityEngine;
using UnityEngine.UI;

public class abupup : MonoBehaviour
{
    public Text type;
    public Text level;
    public Text exp;
    public Text atk;
    public Text def;
    public Text hp;
    public Text point;
    public Text score;
    public Text agi;
    public Text intt;
    public GameObject atkup;
    public GameObject defup;
    public GameObject hpup;
    public GameObject intup;
    public GameObject agiup;
    /// <summary>
    /// Guards each raise method. It is set before the stat changes and cleared only at the end of
    /// abcheck, so a raise arriving while another is in progress is dropped.
    /// </summary>
    bool raising = false;
    void Awake()
    {
        
    }
    public void addscorecoin2()
    {
        print("上傳2");

        // Uploads only for a player with a non-empty id; otherwise nothing is sent.
        if (FacebookClient.Instance.fbid != "")
        {
            int alls = CognitoSyncManagerSample.instance.mainstr + CognitoSyncManagerSample.instance.mainagi + CognitoSyncManagerSample.instance.mainint + CognitoSyncManagerSample.instance.maindex + CognitoSyncManagerSample.instance.mainres;
            // Allows five points per level, e.g. level 4 allows 20, as abcheck does.
            int allowall = CognitoSyncManagerSample.instance.mainlevel * 5;
            if (alls <= allowall)
            {
                // Fields are joined with ";" in the order id, level, str, agi, int, dex, res, user
                // id, which differs from the order they were summed above.
                string mainchac = CognitoSyncManagerSample.instance.mainid + ";" + CognitoSyncManagerSample.instance.mainlevel + ";" + CognitoSyncManagerSample.instance.mainstr + ";" + CognitoSyncManagerSample.instance.mainagi + ";" + CognitoSyncManagerSample.instance.mainint + ";" + CognitoSyncManagerSample.instance.maindex + ";" + CognitoSyncManagerSample.instance.mainres + ";" + CognitoSyncManagerSample.instance.userid;
                StartCoroutine(systemmanager.instance.uploadcoin2(FacebookClient.Instance.fbid, CognitoSyncManagerSample.instance.score, mainchac));
            }
        }

    }
    void Start()
    {
        // Gets the displayed type by matching mainid against the ID column of the character table.
        type.text = GameMain.Instance.Chac_Data.Find(row => row.ID == CognitoSyncManagerSample.instance.mainid).Type;
        level.text = CognitoSyncManagerSample.instance.mainlevel + "";
        // Experience is shown against a cap of level times 100, e.g. level 3 reads "mainexp /
        // 300".
        exp.text = CognitoSyncManagerSample.instance.mainexp + " / " + (CognitoSyncManagerSample.instance.mainlevel * 100);
        abcheck();
        if (CognitoSyncManagerSample.instance.online == true)
        {
            // The first online Start uploads and sets firstloading, so every later online Start
            // takes the sync branch instead.
            if (!CognitoSyncManagerSample.instance.firstloading)
            {
                FacebookClient.Instance.uploaddata();
                CognitoSyncManagerSample.instance.firstloading = true;
            }
            else
            {
                CognitoSyncManagerSample.instance.syncgogo();
            }
                

        }

        System.GC.Collect();
        Resources.UnloadUnusedAssets();

        // The score request runs whether or not the game is online.
        FacebookClient.Instance.getscore();
    }

    void abcheck()
    {
        atk.text = CognitoSyncManagerSample.instance.mainstr + " point";
        def.text = CognitoSyncManagerSample.instance.maindex + " point";
        hp.text = CognitoSyncManagerSample.instance.mainres + " point";
        intt.text = CognitoSyncManagerSample.instance.mainint + " point";
        agi.text = CognitoSyncManagerSample.instance.mainagi + " point";
        score.text = CognitoSyncManagerSample.instance.score + "";
        int all = CognitoSyncManagerSample.instance.mainstr + CognitoSyncManagerSample.instance.maindex + CognitoSyncManagerSample.instance.mainagi + CognitoSyncManagerSample.instance.mainint + CognitoSyncManagerSample.instance.mainres;
        // Unspent points are level times 5 minus the five spent stats, e.g. level 20 with 50
        // spent leaves 50.
        int allow = (CognitoSyncManagerSample.instance.mainlevel * 5) - all;
        // Buttons show only while points remain. Zero or a negative budget hides all five and
        // shows 0. The raise methods don't check the budget themselves, so hiding the buttons is
        // what stops spending past it.
        if (allow > 0)
        {
            atkup.SetActive(true);
            defup.SetActive(true);
            agiup.SetActive(true);
            intup.SetActive(true);
            hpup.SetActive(true);
            point.text = allow + "";
        }
        else
        {
            atkup.SetActive(false);
            defup.SetActive(false);
            agiup.SetActive(false);
            intup.SetActive(false);
            hpup.SetActive(false);
            point.text = 0 + "";
        }
        // Refreshes the separate ability panel only if an object named "abilityall" exists in the
        // scene.
        if (GameObject.Find("abilityall") != null)
        {
            GameObject.Find("abilityall").GetComponent<abilitystatus>().renewab();
        }
        raising = false;
    }
    /// <summary>
    /// Adds one point to mainstr and saves at once; the other four raise methods follow the same
    /// pattern for their own stat.
    /// </summary>
    public void atkupup()
    {
        if (raising == false) {
            raising = true;
            CognitoSyncManagerSample.instance.mainstr += 1;
            CognitoSyncManagerSample.instance.savemain();
            abcheck();
        }
    }
    public void defupup()
    {
        if (raising == false)
        {
            raising = true;
            CognitoSyncManagerSample.instance.maindex += 1;
            CognitoSyncManagerSample.instance.savemain();
            abcheck();
        }
    }
    public void hpupup()
    {
        if (raising == false)
        {
            raising = true;
            CognitoSyncManagerSample.instance.mainres += 1;
            CognitoSyncManagerSample.instance.savemain();
            abcheck();
        }
    }
    public void agiupup()
    {
        if (raising == false)
        {
            raising = true;
            CognitoSyncManagerSample.instance.mainagi += 1;
            CognitoSyncManagerSample.instance.savemain();
            abcheck();
        }
    }
    public void intupup()
    {
        if (raising == false)
        {
            raising = true;
            CognitoSyncManagerSample.instance.mainint += 1;
            CognitoSyncManagerSample.instance.savemain();
            abcheck();
        }
    }
    /// <summary>
    /// Zeroes all five stats and saves, returning the whole budget, e.g. a level 4 character shows
    /// 20 points again once abcheck runs.
    /// </summary>
    public void ShowRewardedAd2()
    {
        CognitoSyncManagerSample.instance.mainstr = 0;
        CognitoSyncManagerSample.instance.mainagi = 0;
        CognitoSyncManagerSample.instance.mainint = 0;
        CognitoSyncManagerSample.instance.maindex = 0;
        CognitoSyncManagerSample.instance.mainres = 0;
        CognitoSyncManagerSample.instance.savemain();
        abcheck();
    }
}
