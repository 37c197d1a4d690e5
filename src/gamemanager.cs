/*
 * Builds a one-on-one fight when the scene starts. The player's prefab is chosen by mainid and
 * placed at x 16. It is loaded with the saved level, id, the five 配點 stats, four skills and their
 * cooldowns from the shared singleton, then stored in chac1. An enemy prefab is then picked at
 * random from the same four and placed at x 11. It gets a level raised by winscore and random 配點
 * stats bounded by the player's level and score, and is stored in target1. The two are tagged
 * "friend" and "enemy", and both are set to v1mode.
 */
using UnityEngine;

public class gamemanager : MonoBehaviour
{
    public GameObject 弓;
    public GameObject 步;
    public GameObject 槍;
    public GameObject 騎;
    void Start()
    {
        // Unity keeps timeScale across scene loads, so it is reset to 1 here and the fight runs at
        // normal speed whatever an earlier scene set.
        Time.timeScale = 1;
        GameObject chac = null;
        // mainid picks the prefab: "3" uses 弓, "1" uses 步, "4" uses 槍, "2" uses 騎. The enemy
        // branches below use the same pairings when they set 角色ID.
        if (CognitoSyncManagerSample.instance.mainid == "3")
        {
            chac = Instantiate(弓);
        }
        else if (CognitoSyncManagerSample.instance.mainid == "1")
        {
            chac = Instantiate(步);
        }
        else if (CognitoSyncManagerSample.instance.mainid == "4")
        {
            chac = Instantiate(槍);
        }
        else if (CognitoSyncManagerSample.instance.mainid == "2")
        {
            chac = Instantiate(騎);
        }
        // Yaw -90 turns the player's forward axis to -X, toward the enemy spawned at x 11. The
        // enemy is turned +90 to face back along +X.
        chac.transform.position = new Vector3(16f, 0f, 0f);
        chac.transform.rotation = Quaternion.Euler(0f, -90f, 0f);
        // The tag marks which side the object fights on; the enemy gets "enemy".
        chac.tag = "friend";
        // The player receives the saved build unchanged; nothing here rolls or scales its stats.
        chac.GetComponent<status>().level = CognitoSyncManagerSample.instance.mainlevel;
        chac.GetComponent<status>().角色ID = CognitoSyncManagerSample.instance.mainid;
        chac.GetComponent<status>().配點敏捷 = CognitoSyncManagerSample.instance.mainagi;
        chac.GetComponent<status>().配點精神 = CognitoSyncManagerSample.instance.mainint;
        chac.GetComponent<status>().配點體力 = CognitoSyncManagerSample.instance.maindex;
        chac.GetComponent<status>().配點耐性 = CognitoSyncManagerSample.instance.mainres;
        chac.GetComponent<status>().配點力量 = CognitoSyncManagerSample.instance.mainstr;
        chac.GetComponent<status>().v1mode = true;
        chac.GetComponent<status>().skill1 = CognitoSyncManagerSample.instance.mainsk1;
        chac.GetComponent<status>().skill2 = CognitoSyncManagerSample.instance.mainsk2;
        chac.GetComponent<status>().skill3 = CognitoSyncManagerSample.instance.mainsk3;
        chac.GetComponent<status>().skill4 = CognitoSyncManagerSample.instance.mainsk4;
        // Cooldowns are looked up by skill name only for filled slots. An empty name leaves that
        // slot's cooldown as the prefab had it.
        if (chac.GetComponent<status>().skill1 != "")
        {
            chac.GetComponent<status>().skill1cd = GameMain.Instance.Skill_Data.Find(row => row.Skillname == CognitoSyncManagerSample.instance.mainsk1).CD;
        }
        if (chac.GetComponent<status>().skill2 != "")
        {
            chac.GetComponent<status>().skill2cd = GameMain.Instance.Skill_Data.Find(row => row.Skillname == CognitoSyncManagerSample.instance.mainsk2).CD;
        }
        if (chac.GetComponent<status>().skill3 != "")
        {
            chac.GetComponent<status>().skill3cd = GameMain.Instance.Skill_Data.Find(row => row.Skillname == CognitoSyncManagerSample.instance.mainsk3).CD;
        }
        if (chac.GetComponent<status>().skill4 != "")
        {
            chac.GetComponent<status>().skill4cd = GameMain.Instance.Skill_Data.Find(row => row.Skillname == CognitoSyncManagerSample.instance.mainsk4).CD;
        }
        // Kept on the shared client so other scripts can reach the player object.
        FacebookClient.Instance.chac1 = chac;

        // Unity's integer Random.Range excludes the upper bound, so this yields 1 to 4, one value
        // per enemy prefab, each equally likely.
        int enemy = Random.Range(1, 5);

        if (enemy == 1)
        {
            GameObject chac2 = Instantiate(槍);
            chac2.transform.position = new Vector3(11f, 0f, 0f);
            chac2.tag = "enemy";
            // Enemy level is the player's level plus a tenth of winscore, e.g. level 5 and
            // winscore 37 gives 8: winscore is an int, so the division truncates before the
            // ceiling.
            chac2.GetComponent<status>().level = CognitoSyncManagerSample.instance.mainlevel + Mathf.CeilToInt(FacebookClient.Instance.winscore / 10);
            chac2.GetComponent<status>().角色ID = "4";

            // scoreall grows the enemy's point budget with the player's score divided by ten.
            int scoreall = Mathf.CeilToInt(CognitoSyncManagerSample.instance.score / 10);
            // Five points per level above the first, raised to at least 1 so the random ranges
            // below never have an upper bound of 0. For example, level 1 gives 0, which is clamped
            // to 1, and level 3 gives 10.
            int mlevel = (CognitoSyncManagerSample.instance.mainlevel - 1) * 5;
            if (mlevel < 1)
            {
                mlevel = 1;
            }
            status chac2st = chac2.GetComponent<status>();
            // Each stat is drawn on its own from 0 up to mlevel + scoreall - 1, since the upper
            // bound is exclusive; e.g. mlevel 10 and scoreall 2 give 0 to 11 each.
            chac2st.配點敏捷 = Random.Range(0, mlevel + scoreall);
            chac2st.配點精神 = Random.Range(0, mlevel + scoreall);
            chac2st.配點體力 = Random.Range(0, mlevel + scoreall);
            chac2st.配點耐性 = Random.Range(0, mlevel + scoreall);
            chac2st.配點力量 = Random.Range(0, mlevel + scoreall);
            // The five draws may together exceed the budget mlevel + scoreall*5, which is 20 in
            // the example above. If so, they are discarded and the roll is redone as a single-stat
            // build.
            if (chac2st.配點敏捷 + chac2st.配點精神 + chac2st.配點體力 + chac2st.配點耐性 + chac2st.配點力量 > mlevel + (scoreall * 5))
            {
                chac2st.配點敏捷 = 0;
                chac2st.配點精神 = 0;
                chac2st.配點體力 = 0;
                chac2st.配點耐性 = 0;
                chac2st.配點力量 = 0;

                // Gives 1 to 5, so exactly one branch below runs and the other four stats stay at
                // 0. That one stat is drawn from 0 up to one below the budget.
                int pointplan = Random.Range(1, 6);

                if (pointplan == 1)
                {
                    chac2st.配點敏捷 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 2)
                {
                    chac2st.配點精神 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 3)
                {
                    chac2st.配點體力 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 4)
                {
                    chac2st.配點耐性 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 5)
                {
                    chac2st.配點力量 = Random.Range(0, mlevel + (scoreall * 5));
                }
            }
            chac2.GetComponent<status>().v1mode = true;
            chac2.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            // Kept on the shared client as the player's opponent.
            FacebookClient.Instance.target1 = chac2;
        }
        else if (enemy == 2)
        {
            // Same level formula and stat roll as the first branch, using 弓 and id "3".
            GameObject chac2 = Instantiate(弓);
            chac2.transform.position = new Vector3(11f, 0f, 0f);
            chac2.tag = "enemy";
            chac2.GetComponent<status>().v1mode = true;
            chac2.GetComponent<status>().角色ID = "3";
            chac2.GetComponent<status>().level = CognitoSyncManagerSample.instance.mainlevel + Mathf.CeilToInt(FacebookClient.Instance.winscore / 10);
            int scoreall = Mathf.CeilToInt(CognitoSyncManagerSample.instance.score / 10);
            int mlevel = (CognitoSyncManagerSample.instance.mainlevel - 1) * 5;
            if (mlevel < 1)
            {
                mlevel = 1;
            }
            status chac2st = chac2.GetComponent<status>();
            chac2st.配點敏捷 = Random.Range(0, mlevel + scoreall);
            chac2st.配點精神 = Random.Range(0, mlevel + scoreall);
            chac2st.配點體力 = Random.Range(0, mlevel + scoreall);
            chac2st.配點耐性 = Random.Range(0, mlevel + scoreall);
            chac2st.配點力量 = Random.Range(0, mlevel + scoreall);
            if (chac2st.配點敏捷 + chac2st.配點精神 + chac2st.配點體力 + chac2st.配點耐性 + chac2st.配點力量 > mlevel + (scoreall * 5))
            {
                chac2st.配點敏捷 = 0;
                chac2st.配點精神 = 0;
                chac2st.配點體力 = 0;
                chac2st.配點耐性 = 0;
                chac2st.配點力量 = 0;

                int pointplan = Random.Range(1, 6);

                if (pointplan == 1)
                {
                    chac2st.配點敏捷 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 2)
                {
                    chac2st.配點精神 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 3)
                {
                    chac2st.配點體力 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 4)
                {
                    chac2st.配點耐性 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 5)
                {
                    chac2st.配點力量 = Random.Range(0, mlevel + (scoreall * 5));
                }
            }
            chac2.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            FacebookClient.Instance.target1 = chac2;
        }
        else if (enemy == 3)
        {
            // Same level formula and stat roll as the first branch, using 步 and id "1".
            GameObject chac2 = Instantiate(步);
            chac2.transform.position = new Vector3(11f, 0f, 0f);
            chac2.tag = "enemy";
            chac2.GetComponent<status>().level = CognitoSyncManagerSample.instance.mainlevel + Mathf.CeilToInt(FacebookClient.Instance.winscore / 10);
            chac2.GetComponent<status>().角色ID = "1";
            chac2.GetComponent<status>().v1mode = true;
            chac2.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            int scoreall = Mathf.CeilToInt(CognitoSyncManagerSample.instance.score / 10);
            int mlevel = (CognitoSyncManagerSample.instance.mainlevel - 1) * 5;
            if (mlevel<1)
            {
                mlevel = 1;
            }
            status chac2st = chac2.GetComponent<status>();
            chac2st.配點敏捷 = Random.Range(0, mlevel + scoreall);
            chac2st.配點精神 = Random.Range(0, mlevel + scoreall);
            chac2st.配點體力 = Random.Range(0, mlevel + scoreall);
            chac2st.配點耐性 = Random.Range(0, mlevel + scoreall);
            chac2st.配點力量 = Random.Range(0, mlevel + scoreall);
            if (chac2st.配點敏捷 + chac2st.配點精神 + chac2st.配點體力 + chac2st.配點耐性 + chac2st.配點力量 > mlevel + (scoreall * 5))
            {
                chac2st.配點敏捷 = 0;
                chac2st.配點精神 = 0;
                chac2st.配點體力 = 0;
                chac2st.配點耐性 = 0;
                chac2st.配點力量 = 0;

                int pointplan = Random.Range(1, 6);

                if (pointplan == 1)
                {
                    chac2st.配點敏捷 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 2)
                {
                    chac2st.配點精神 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 3)
                {
                    chac2st.配點體力 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 4)
                {
                    chac2st.配點耐性 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 5)
                {
                    chac2st.配點力量 = Random.Range(0, mlevel + (scoreall * 5));
                }
            }
            FacebookClient.Instance.target1 = chac2;
        }
        else if (enemy == 4)
        {
            // Same level formula and stat roll as the first branch, using 騎 and id "2".
            GameObject chac2 = Instantiate(騎);
            chac2.transform.position = new Vector3(11f, 0f, 0f);
            chac2.tag = "enemy";
            chac2.GetComponent<status>().level = CognitoSyncManagerSample.instance.mainlevel + Mathf.CeilToInt(FacebookClient.Instance.winscore / 10);
            chac2.GetComponent<status>().角色ID = "2";
            chac2.GetComponent<status>().v1mode = true;
            int scoreall = Mathf.CeilToInt(CognitoSyncManagerSample.instance.score / 10);
            int mlevel = (CognitoSyncManagerSample.instance.mainlevel - 1) * 5;
            if (mlevel < 1)
            {
                mlevel = 1;
            }
            status chac2st = chac2.GetComponent<status>();
            chac2st.配點敏捷 = Random.Range(0, mlevel + scoreall);
            chac2st.配點精神 = Random.Range(0, mlevel + scoreall);
            chac2st.配點體力 = Random.Range(0, mlevel + scoreall);
            chac2st.配點耐性 = Random.Range(0, mlevel + scoreall);
            chac2st.配點力量 = Random.Range(0, mlevel + scoreall);
            if (chac2st.配點敏捷 + chac2st.配點精神 + chac2st.配點體力 + chac2st.配點耐性 + chac2st.配點力量 > mlevel + (scoreall * 5))
            {
                chac2st.配點敏捷 = 0;
                chac2st.配點精神 = 0;
                chac2st.配點體力 = 0;
                chac2st.配點耐性 = 0;
                chac2st.配點力量 = 0;

                int pointplan = Random.Range(1, 6);

                if (pointplan == 1)
                {
                    chac2st.配點敏捷 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 2)
                {
                    chac2st.配點精神 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 3)
                {
                    chac2st.配點體力 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 4)
                {
                    chac2st.配點耐性 = Random.Range(0, mlevel + (scoreall * 5));
                }
                else if (pointplan == 5)
                {
                    chac2st.配點力量 = Random.Range(0, mlevel + (scoreall * 5));
                }
            }
            chac2.transform.rotation = Quaternion.Euler(0f, 90f, 0f);
            FacebookClient.Instance.target1 = chac2;
        }
    }
}
