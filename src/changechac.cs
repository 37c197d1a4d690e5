/*
 * Shows up to four characters on a selection screen and lets the player swap which one is the main
 * character. Start copies the main character's and three stored characters' ids, levels, stats and
 * skill names from CognitoSyncManagerSample.instance into the numbered fields, then shows each
 * level and activates the model for each id. selectt records the chosen slot, and Update slides
 * the camera toward it. cofirm swaps the chosen stored character with the main one, rebuilds the
 * joined string and calls savemain2.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class changechac : MonoBehaviour {
    /// <summary>
    /// Model objects for slot 1, indexed by id minus one: id "1" activates element 0 and id "4"
    /// element 3, so the array needs four entries, and any other id activates nothing. chac2 to
    /// chac4 follow the same rule for slots 2 to 4.
    /// </summary>
    public GameObject[] chac1;
    public GameObject[] chac2;
    public GameObject[] chac3;
    public GameObject[] chac4;
    /// <summary>
    /// Level labels for the four slots; Start enables each one and writes "Lv:" plus the level, or
    /// a fixed text when the slot has no stored character.
    /// </summary>
    public Text chaclv1;
    public Text chaclv2;
    public Text chaclv3;
    public Text chaclv4;
    /// <summary>
    /// Per-slot data held as strings: suffix 1 is the main character and suffixes 2 to 4 are the
    /// manager's stored characters chac1 to chac3. cofirm writes them back joined by ";" in the
    /// order id, level, delete, exp, str, agi, int, dex, res, then the four skills.
    /// </summary>
    public string id1;
    public string id2;
    public string id3;
    public string id4;
    public string level1;
    public string level2;
    public string level3;
    public string level4;
    public string delete1;
    public string delete2;
    public string delete3;
    public string delete4;
    public string exp1;
    public string exp2;
    public string exp3;
    public string exp4;


    public string str1;
    public string str2;
    public string str3;
    public string str4;

    public string agi1;
    public string agi2;
    public string agi3;
    public string agi4;

    public string int1;
    public string int2;
    public string int3;
    public string int4;

    public string dex1;
    public string dex2;
    public string dex3;
    public string dex4;

    public string res1;
    public string res2;
    public string res3;
    public string res4;

    /// <summary>
    /// Skill names: the first digit is the slot 1 to 4 and the second is the skill number, so sk32
    /// is slot 3's second skill.
    /// </summary>
    public string sk11;
    public string sk12;
    public string sk13;
    public string sk14;

    public string sk21;
    public string sk22;
    public string sk23;
    public string sk24;

    public string sk31;
    public string sk32;
    public string sk33;
    public string sk34;

    public string sk41;
    public string sk42;
    public string sk43;
    public string sk44;


    /// <summary>
    /// Slot chosen by selectt; 0 is the main character and 1 to 3 are the stored ones, which is the
    /// only range cofirm acts on.
    /// </summary>
    public int curselect;
    /// <summary>
    /// Target x position of the camera, recomputed every frame as three units per slot.
    /// </summary>
    public int camdestination;
    public int camselect;
    public GameObject cam;
    void Start () {

        // Slot 1 copies the current main character; numeric fields become text by concatenation
        // with an empty string, so they match the string form of the other slots.
        id1 = CognitoSyncManagerSample.instance.mainid;
        level1 = "" + CognitoSyncManagerSample.instance.mainlevel;
        chaclv1.enabled = true;
        // The label shows the level exactly as copied, for example "Lv:12".
        chaclv1.text = "Lv:"+level1;
        delete1 = "" + CognitoSyncManagerSample.instance.delete;
        exp1 = "" + CognitoSyncManagerSample.instance.mainexp;
        str1 = "" + CognitoSyncManagerSample.instance.mainstr;
        agi1 = "" + CognitoSyncManagerSample.instance.mainagi;
        int1 = "" + CognitoSyncManagerSample.instance.mainint;
        dex1 = "" + CognitoSyncManagerSample.instance.maindex;
        res1 = "" + CognitoSyncManagerSample.instance.mainres;
        sk11 = CognitoSyncManagerSample.instance.mainsk1;
        sk12 = CognitoSyncManagerSample.instance.mainsk2;
        sk13 = CognitoSyncManagerSample.instance.mainsk3;
        sk14 = CognitoSyncManagerSample.instance.mainsk4;

        

        // Each id check is independent, so exactly one model is activated for ids "1" to "4" and
        // none otherwise; the other models keep the active state they already had.
        if (id1 == "1")
        {
            chac1[0].SetActive(true);

        }

        if (id1 == "2" )
        {
            chac1[1].SetActive(true);
        }
        if (id1 == "3")
        {
            chac1[2].SetActive(true);
        }
        if (id1 == "4")
        {
            chac1[3].SetActive(true);
        }

        // A stored slot counts as empty only when its id is the empty string; then its label shows
        // the fixed text and its data fields keep their previous values.
        if (CognitoSyncManagerSample.instance.chac1id != "")
        {
            id2 = CognitoSyncManagerSample.instance.chac1id;
            level2 = CognitoSyncManagerSample.instance.chac1level;
            chaclv2.enabled = true;
            // Stored-slot level text is shown as is, without parsing.
            chaclv2.text = "Lv:" + level2;
            delete2 = CognitoSyncManagerSample.instance.chac1delete;
            exp2 = CognitoSyncManagerSample.instance.chac1exp;
            str2 = CognitoSyncManagerSample.instance.chac1str;
            agi2 = CognitoSyncManagerSample.instance.chac1agi;
            int2 = CognitoSyncManagerSample.instance.chac1int;
            dex2 = CognitoSyncManagerSample.instance.chac1dex;
            res2 = CognitoSyncManagerSample.instance.chac1res;
            sk21 = CognitoSyncManagerSample.instance.chac1sk1;
            sk22 = CognitoSyncManagerSample.instance.chac1sk2;
            sk23 = CognitoSyncManagerSample.instance.chac1sk3;
            sk24 = CognitoSyncManagerSample.instance.chac1sk4;


            if (id2 == "1")
            {
                chac2[0].SetActive(true);

            }

            if (id2 == "2")
            {
                chac2[1].SetActive(true);
            }
            if (id2 == "3")
            {
                chac2[2].SetActive(true);
            }
            if (id2 == "4")
            {
                chac2[3].SetActive(true);
            }
        }
        else
        {
            chaclv2.enabled = true;
            chaclv2.text = "空白";
                }

        // Slot 3 repeats the same steps with the manager's chac2 fields.
        if (CognitoSyncManagerSample.instance.chac2id != "")
        {
            id3 = CognitoSyncManagerSample.instance.chac2id;
            level3 = CognitoSyncManagerSample.instance.chac2level;
            chaclv3.enabled = true;
            chaclv3.text = "Lv:" + level3;
            delete3 = CognitoSyncManagerSample.instance.chac2delete;
            exp3 = CognitoSyncManagerSample.instance.chac2exp;
            str3 = CognitoSyncManagerSample.instance.chac2str;
            agi3 = CognitoSyncManagerSample.instance.chac2agi;
            int3 = CognitoSyncManagerSample.instance.chac2int;
            dex3 = CognitoSyncManagerSample.instance.chac2dex;
            res3 = CognitoSyncManagerSample.instance.chac2res;
            sk31 = CognitoSyncManagerSample.instance.chac2sk1;
            sk32 = CognitoSyncManagerSample.instance.chac2sk2;
            sk33 = CognitoSyncManagerSample.instance.chac2sk3;
            sk34 = CognitoSyncManagerSample.instance.chac2sk4;


            if (id3 == "1")
            {
                chac3[0].SetActive(true);

            }

            if (id3 == "2")
            {
                chac3[1].SetActive(true);
            }
            if (id3 == "3")
            {
                chac3[2].SetActive(true);
            }
            if (id3 == "4")
            {
                chac3[3].SetActive(true);
            }
        }
        else
        {
            chaclv3.enabled = true;
            chaclv3.text = "空白";
        }

        // Slot 4 repeats them with the manager's chac3 fields.
        if (CognitoSyncManagerSample.instance.chac3id != "")
        {
            id4 = CognitoSyncManagerSample.instance.chac3id;
            level4 = CognitoSyncManagerSample.instance.chac3level;
            chaclv4.enabled = true;
            chaclv4.text = "Lv:" + level4;
            delete4 = CognitoSyncManagerSample.instance.chac3delete;
            exp4 = CognitoSyncManagerSample.instance.chac3exp;
            str4 = CognitoSyncManagerSample.instance.chac3str;
            agi4 = CognitoSyncManagerSample.instance.chac3agi;
            int4 = CognitoSyncManagerSample.instance.chac3int;
            dex4 = CognitoSyncManagerSample.instance.chac3dex;
            res4 = CognitoSyncManagerSample.instance.chac3res;
            sk41 = CognitoSyncManagerSample.instance.chac3sk1;
            sk42 = CognitoSyncManagerSample.instance.chac3sk2;
            sk43 = CognitoSyncManagerSample.instance.chac3sk3;
            sk44 = CognitoSyncManagerSample.instance.chac3sk4;


            if (id4 == "1")
            {
                chac4[0].SetActive(true);

            }

            if (id4 == "2")
            {
                chac4[1].SetActive(true);
            }
            if (id4 == "3")
            {
                chac4[2].SetActive(true);
            }
            if (id4 == "4")
            {
                chac4[3].SetActive(true);
            }
        }
        else
        {
            chaclv4.enabled = true;
            chaclv4.text = "空白";
        }

    }
	/// <summary>
	/// Rounds the incoming value up, so 1.2 selects slot 2 and 0 stays 0; a value above 3 selects a
	/// slot cofirm does nothing for.
	/// </summary>
	public void selectt (float slot) {
        curselect = Mathf.CeilToInt(slot);
    }
    public void cofirm()
    {
        // Without a main character id no slot can be confirmed.
        if (CognitoSyncManagerSample.instance.mainid != "")
        {
            // Slot 0 is already the main character, so confirming it loads the lobby scene without
            // any swap.
            if (curselect == 0)
            {
                SceneManager.LoadScene("lobby");
            }
            if (curselect == 1)
            {
                // The swap runs only when the manager's chac1 string is non-empty; the slot fields
                // it reads were filled in Start from chac1id and the related chac1 fields.
                if (CognitoSyncManagerSample.instance.chac1 != "")
                {
                    // The outgoing main character is serialized first, in the slot field order,
                    // because the assignments below overwrite the fields it is built from.
                    CognitoSyncManagerSample.instance.curchatstring = CognitoSyncManagerSample.instance.mainid + ";" + CognitoSyncManagerSample.instance.mainlevel + ";" + CognitoSyncManagerSample.instance.delete + ";" + CognitoSyncManagerSample.instance.mainexp + ";" + CognitoSyncManagerSample.instance.mainstr + ";" + CognitoSyncManagerSample.instance.mainagi + ";" + CognitoSyncManagerSample.instance.mainint + ";" + CognitoSyncManagerSample.instance.maindex + ";" + CognitoSyncManagerSample.instance.mainres + ";" + CognitoSyncManagerSample.instance.mainsk1 + ";" + CognitoSyncManagerSample.instance.mainsk2 + ";" + CognitoSyncManagerSample.instance.mainsk3 + ";" + CognitoSyncManagerSample.instance.mainsk4;

                    // longmain gets the incoming character in the same format, built from the slot
                    // 2 fields.
                    CognitoSyncManagerSample.instance.longmain = id2 + ";" + level2 + ";" + delete2 + ";" + exp2 + ";" + str2 + ";" + agi2 + ";" + int2 + ";" + dex2 + ";" + res2 + ";" + sk21 + ";" + sk22 + ";" + sk23 + ";" + sk24;


                    // The incoming character's fields replace the main ones one by one, with
                    // numbers parsed back from the strings copied in Start.
                    CognitoSyncManagerSample.instance.mainid = id2;
                    // int.Parse throws FormatException on empty or non-numeric text; by then
                    // mainid has already been replaced.
                    CognitoSyncManagerSample.instance.mainlevel = int.Parse(level2);
                    CognitoSyncManagerSample.instance.delete = int.Parse(delete2);
                    CognitoSyncManagerSample.instance.mainexp = int.Parse(exp2);
                    CognitoSyncManagerSample.instance.mainstr = int.Parse(str2);
                    CognitoSyncManagerSample.instance.mainagi = int.Parse(agi2);
                    CognitoSyncManagerSample.instance.mainint = int.Parse(int2);
                    CognitoSyncManagerSample.instance.maindex = int.Parse(dex2);
                    CognitoSyncManagerSample.instance.mainres = int.Parse(res2);
                    CognitoSyncManagerSample.instance.mainsk1 = sk21;
                    CognitoSyncManagerSample.instance.mainsk2 = sk22;
                    CognitoSyncManagerSample.instance.mainsk3 = sk23;
                    CognitoSyncManagerSample.instance.mainsk4 = sk24;


                    // The old main character takes over the stored slot the new one came from, so
                    // the two trade places.
                    CognitoSyncManagerSample.instance.chac1 = CognitoSyncManagerSample.instance.curchatstring;
                    // chacstring1 is rebuilt as the non-empty stored strings joined by "@", here
                    // in the order chac1, chac2, chac3; with chac2 empty it becomes chac1 + "@" +
                    // chac3.
                    CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chac1;

                    if (CognitoSyncManagerSample.instance.chac2 != "")
                    {
                        CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chacstring1 + "@" + CognitoSyncManagerSample.instance.chac2;
                    }
                    if (CognitoSyncManagerSample.instance.chac3 != "")
                    {
                        CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chacstring1 + "@" + CognitoSyncManagerSample.instance.chac3;
                    }
                    // Runs only after every manager field reflects the finished swap.
                    CognitoSyncManagerSample.instance.savemain2();

                }
            }
            else if (curselect == 2)
            {
                // Slot 2 follows the same steps with the id3 to sk34 fields and the manager's
                // chac2.
                if (CognitoSyncManagerSample.instance.chac2 != "")
                {
                    CognitoSyncManagerSample.instance.curchatstring = CognitoSyncManagerSample.instance.mainid + ";" + CognitoSyncManagerSample.instance.mainlevel + ";" + CognitoSyncManagerSample.instance.delete + ";" + CognitoSyncManagerSample.instance.mainexp + ";" + CognitoSyncManagerSample.instance.mainstr + ";" + CognitoSyncManagerSample.instance.mainagi + ";" + CognitoSyncManagerSample.instance.mainint + ";" + CognitoSyncManagerSample.instance.maindex + ";" + CognitoSyncManagerSample.instance.mainres + ";" + CognitoSyncManagerSample.instance.mainsk1 + ";" + CognitoSyncManagerSample.instance.mainsk2 + ";" + CognitoSyncManagerSample.instance.mainsk3 + ";" + CognitoSyncManagerSample.instance.mainsk4;

                    CognitoSyncManagerSample.instance.longmain = id3 + ";" + level3 + ";" + delete3 + ";" + exp3 + ";" + str3 + ";" + agi3 + ";" + int3 + ";" + dex3 + ";" + res3 + ";" + sk31 + ";" + sk32 + ";" + sk33 + ";" + sk34;

                    CognitoSyncManagerSample.instance.mainid = id3;
                    // Same parse rule as slot 1: each of these strings must hold integer text.
                    CognitoSyncManagerSample.instance.mainlevel = int.Parse(level3);
                    CognitoSyncManagerSample.instance.delete = int.Parse(delete3);
                    CognitoSyncManagerSample.instance.mainexp = int.Parse(exp3);
                    CognitoSyncManagerSample.instance.mainstr = int.Parse(str3);
                    CognitoSyncManagerSample.instance.mainagi = int.Parse(agi3);
                    CognitoSyncManagerSample.instance.mainint = int.Parse(int3);
                    CognitoSyncManagerSample.instance.maindex = int.Parse(dex3);
                    CognitoSyncManagerSample.instance.mainres = int.Parse(res3);
                    CognitoSyncManagerSample.instance.mainsk1 = sk31;
                    CognitoSyncManagerSample.instance.mainsk2 = sk32;
                    CognitoSyncManagerSample.instance.mainsk3 = sk33;
                    CognitoSyncManagerSample.instance.mainsk4 = sk34;

                    CognitoSyncManagerSample.instance.chac2 = CognitoSyncManagerSample.instance.curchatstring;
                    // Here the joined string starts with chac2, then chac1, then chac3.
                    CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chac2;

                    if (CognitoSyncManagerSample.instance.chac1 != "")
                    {
                        CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chacstring1 + "@" + CognitoSyncManagerSample.instance.chac1;
                    }
                    if (CognitoSyncManagerSample.instance.chac3 != "")
                    {
                        CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chacstring1 + "@" + CognitoSyncManagerSample.instance.chac3;
                    }
                    CognitoSyncManagerSample.instance.savemain2();
                }
            }
            else if (curselect == 3)
            {
                // Slot 3 follows the same steps with the id4 to sk44 fields and the manager's
                // chac3.
                if (CognitoSyncManagerSample.instance.chac3 != "")
                {
                    CognitoSyncManagerSample.instance.curchatstring = CognitoSyncManagerSample.instance.mainid + ";" + CognitoSyncManagerSample.instance.mainlevel + ";" + CognitoSyncManagerSample.instance.delete + ";" + CognitoSyncManagerSample.instance.mainexp + ";" + CognitoSyncManagerSample.instance.mainstr + ";" + CognitoSyncManagerSample.instance.mainagi + ";" + CognitoSyncManagerSample.instance.mainint + ";" + CognitoSyncManagerSample.instance.maindex + ";" + CognitoSyncManagerSample.instance.mainres + ";" + CognitoSyncManagerSample.instance.mainsk1 + ";" + CognitoSyncManagerSample.instance.mainsk2 + ";" + CognitoSyncManagerSample.instance.mainsk3 + ";" + CognitoSyncManagerSample.instance.mainsk4;

                    CognitoSyncManagerSample.instance.longmain = id4 + ";" + level4 + ";" + delete4 + ";" + exp4 + ";" + str4 + ";" + agi4 + ";" + int4 + ";" + dex4 + ";" + res4 + ";" + sk41 + ";" + sk42 + ";" + sk43 + ";" + sk44;

                    CognitoSyncManagerSample.instance.mainid = id4;
                    CognitoSyncManagerSample.instance.mainlevel = int.Parse(level4);
                    CognitoSyncManagerSample.instance.delete = int.Parse(delete4);
                    CognitoSyncManagerSample.instance.mainexp = int.Parse(exp4);
                    CognitoSyncManagerSample.instance.mainstr = int.Parse(str4);
                    CognitoSyncManagerSample.instance.mainagi = int.Parse(agi4);
                    CognitoSyncManagerSample.instance.mainint = int.Parse(int4);
                    CognitoSyncManagerSample.instance.maindex = int.Parse(dex4);
                    CognitoSyncManagerSample.instance.mainres = int.Parse(res4);
                    CognitoSyncManagerSample.instance.mainsk1 = sk41;
                    CognitoSyncManagerSample.instance.mainsk2 = sk42;
                    CognitoSyncManagerSample.instance.mainsk3 = sk43;
                    CognitoSyncManagerSample.instance.mainsk4 = sk44;

                    CognitoSyncManagerSample.instance.chac3 = CognitoSyncManagerSample.instance.curchatstring;
                    // The order here is chac3, then chac2, then chac1.
                    CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chac3;

                    if (CognitoSyncManagerSample.instance.chac2 != "")
                    {
                        CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chacstring1 + "@" + CognitoSyncManagerSample.instance.chac2;
                    }
                    if (CognitoSyncManagerSample.instance.chac1 != "")
                    {
                        CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chacstring1 + "@" + CognitoSyncManagerSample.instance.chac1;
                    }
                    CognitoSyncManagerSample.instance.savemain2();
                }
            }
        }
    }
    public void create()
    {
        // The select scene loads only while at least one of the three stored strings is empty;
        // with all three filled the call does nothing.
        if (CognitoSyncManagerSample.instance.chac1 == "" || CognitoSyncManagerSample.instance.chac2 == "" || CognitoSyncManagerSample.instance.chac3 == "")
        {
            SceneManager.LoadScene("select");
        }
    }
    private void Update()
    {
       
        // Three units per slot: slot 2 gives a target of x 6, y 1, z -10.
        camdestination = curselect * 3;

        Vector3 vector = new Vector3(camdestination, 1f, -10f);
     // At timeScale 1, Lerp covers 0.2 of the remaining distance each frame, so the camera eases
     // toward the slot and stays still while timeScale is 0.
     cam.transform.position = Vector3.Lerp(cam.transform.position, vector, Time.timeScale * 0.2f);
    }
}
