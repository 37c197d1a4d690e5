/*
 * Keeps the player's main character and up to three companion records in memory as ObscuredInt and
 * ObscuredString fields, and moves them to and from PlayerPrefs as semicolon-separated text.
 * loaddata parses the stored "main" and "pet" strings, then sets saving and asks the loadingmaps
 * object to load maps; savemain checks and rebuilds the main record, while savemain2 and savemain3
 * write both records as they stand, reparse the companions and change scene. One instance survives
 * scene loads and is reachable through the static instance field. A login callback waits until a
 * display name is set before marking the player online.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using CodeStage.AntiCheat.ObscuredTypes;

public class CognitoSyncManagerSample : MonoBehaviour
{
	public bool groundfightmode;
	public static CognitoSyncManagerSample instance;
	private string oldFacebookId;
	public bool saving;
	public ObscuredString mainid;
	public ObscuredInt score;

	/// <summary>
	/// delete holds the level recorded at the last save; savemain compares it with mainlevel before
	/// writing.
	/// </summary>
	public ObscuredInt mainstr,mainagi,mainint,maindex,mainres,mainlevel,delete,mainexp;
	public ObscuredString mainsk1,mainsk2,mainsk3,mainsk4,longmain;

	/// <summary>
	/// Raw companion text from the "pet" key; renewpet and loaddata split it into the chac1, chac2
	/// and chac3 field sets.
	/// </summary>
	public string chacstring1;
	public string chac1;
	public ObscuredString chac1id;
	public ObscuredString chac1level;
	public ObscuredString chac1delete;
	public ObscuredString chac1exp;
	public ObscuredString chac1str;
	public ObscuredString chac1agi;
	public ObscuredString chac1int;
	public ObscuredString chac1dex;
	public ObscuredString chac1res;

	public ObscuredString chac1sk1,chac1sk2,chac1sk3,chac1sk4;

	public string chac2;
	public ObscuredString chac2id;
	public ObscuredString chac2level;
	public ObscuredString chac2delete;
	public ObscuredString chac2exp;
	public ObscuredString chac2str;
	public ObscuredString chac2agi;
	public ObscuredString chac2int;
	public ObscuredString chac2dex;
	public ObscuredString chac2res;

	public ObscuredString chac2sk1,chac2sk2,chac2sk3,chac2sk4;

	public string chac3;

	public ObscuredString chac3id;
	public ObscuredString chac3level;
	public ObscuredString chac3delete;
	public ObscuredString chac3exp;
	public ObscuredString chac3str;
	public ObscuredString chac3agi;
	public ObscuredString chac3int;
	public ObscuredString chac3dex;
	public ObscuredString chac3res;

	public ObscuredString chac3sk1,chac3sk2,chac3sk3,chac3sk4;



	public string curchatstring;
	public bool online;
	public bool firstloading;
	public int cheat;
	public string userid;
	public string awsid;


	void Awake()
	{
		instance = this;
		Application.targetFrameRate = 60;
		// The object and its fields survive the LoadScene calls in savemain2 and savemain3.
		DontDestroyOnLoad (gameObject);
	}
	void Start ()
	{
	}
	public void FBHasLoggedIn(string token,string id)
	{
		FacebookClient.Instance.fbid = id;
		// The id is stored at once, but going online waits in waitname until a display name is
		// present.
		StartCoroutine (waitname(token));

	}
	void gosync(string token)
	{
		online = true;

		saving = false;

	}
	IEnumerator waitname(string token)
	{
		// Checks every 0.2 seconds by starting a fresh coroutine each time; while the name stays
		// empty it keeps polling with no limit, and gosync runs once the name is set.
		yield return new WaitForSeconds (0.2f);

		if (FacebookClient.Instance.fbname == "") {

			StartCoroutine (waitname (token));

		} else {
			gosync (token);
		}
	}
	public void open1()
	{
		Application.OpenURL ("taptap://taptap.com/app?app_id=APP_ID_1&source=outer|update");

	}
	public void open2()
	{
		Application.OpenURL ("taptap://taptap.com/app?app_id=APP_ID_2&source=outer|update");

	}
	public void renewpet()
	{
		// Companion records are separated by '@' and fields by ';'. The field order is id, level,
		// delete, exp, str, agi, int, dex, res, then four optional skills. An empty or missing
		// string means no companions, and the chac fields are left as they are.
		if (string.IsNullOrEmpty (chacstring1)) {
			return;
		}
		// Indexing the string picks the single char, so the char overload of Split is used.
		string[] getnpc = chacstring1.Split("@"[0]);
		// Split always returns at least one element, so this branch runs for any non-empty string.
		if (getnpc.Length > 0) {
			chac1 = getnpc[0];
			string[] npcs =chac1.Split(";"[0]);
			chac1id = npcs[0];
			chac1level = npcs[1];
			chac1delete = npcs[2];
			chac1exp = npcs[3];
			chac1str = npcs[4];
			chac1agi = npcs[5];
			chac1int = npcs[6];
			chac1dex = npcs[7];
			chac1res = npcs[8];
			// Skills are read only when the record has more than nine fields; with exactly nine,
			// the earlier skill values stay.
			if (npcs.Length > 9) {
				chac1sk1 = npcs [9];
				chac1sk2 = npcs [10];
				chac1sk3 = npcs [11];
				chac1sk4 = npcs [12];
			}
		}
		if (getnpc.Length > 1) {
			chac2 = getnpc[1];
			string[] npcs2 =chac2.Split(";"[0]);
			chac2id = npcs2[0];
			chac2level = npcs2[1];
			chac2delete = npcs2[2];
			chac2exp = npcs2[3];
			chac2str = npcs2[4];
			chac2agi = npcs2[5];
			chac2int = npcs2[6];
			chac2dex = npcs2[7];
			chac2res = npcs2[8];
			if (npcs2.Length > 9) {
				chac2sk1 = npcs2 [9];
				chac2sk2 = npcs2 [10];
				chac2sk3 = npcs2 [11];
				chac2sk4 = npcs2 [12];
			}
		}
		if (getnpc.Length > 2) {
			chac3 = getnpc[2];
			string[] npcs3 =chac3.Split(";"[0]);
			chac3id = npcs3[0];
			chac3level = npcs3[1];
			chac3delete = npcs3[2];
			chac3exp = npcs3[3];
			chac3str = npcs3[4];
			chac3agi = npcs3[5];
			chac3int = npcs3[6];
			chac3dex = npcs3[7];
			chac3res = npcs3[8];
			if (npcs3.Length > 9) {
				chac3sk1 = npcs3 [9];
				chac3sk2 = npcs3 [10];
				chac3sk3 = npcs3 [11];
				chac3sk4 = npcs3 [12];
			}
		}
	}
	public void loaddata()
	{
		
		// The "main" record is the one savemain writes: id, level, delete, exp, str, agi, int,
		// dex, res and four skills, separated by ';'.
		if (PlayerPrefs.GetString ("main","") != "") {
			longmain = PlayerPrefs.GetString ("main","");
			string[] getmain = longmain.ToString().Split(";"[0]);
			mainid = getmain [0];
			mainlevel = int.Parse(getmain [1]);
			delete = int.Parse (getmain [2]);
			mainexp = int.Parse (getmain [3]);
			mainstr = int.Parse(getmain [4]);
			mainagi = int.Parse(getmain [5]);
			mainint = int.Parse(getmain [6]);
			maindex = int.Parse(getmain [7]);
			mainres = int.Parse(getmain [8]);

			// savemain always writes thirteen fields, so records it wrote take this branch; an
			// empty second skill field is read back as Heal.
			if (getmain.Length > 9) {
				mainsk1 = getmain [9];
				mainsk2 = getmain [10];
				mainsk3 = getmain [11];
				mainsk4 = getmain [12];

				if (mainsk2 == "") {
					mainsk2 = "Heal";
				}
			
			}



		}

		// Same parsing as renewpet; the outer check already rules out an empty string.
		if (PlayerPrefs.GetString ("pet","") != "") {
			chacstring1 = PlayerPrefs.GetString ("pet");
			string[] getnpc = chacstring1.Split("@"[0]);
			if (getnpc.Length > 0) {
				chac1 = getnpc[0];
				string[] npcs =chac1.Split(";"[0]);
				chac1id = npcs[0];
				chac1level = npcs[1];
				chac1delete = npcs[2];
				chac1exp = npcs[3];
				chac1str = npcs[4];
				chac1agi = npcs[5];
				chac1int = npcs[6];
				chac1dex = npcs[7];
				chac1res = npcs[8];
				if (npcs.Length > 9) {
					chac1sk1 = npcs [9];
					chac1sk2 = npcs [10];
					chac1sk3 = npcs [11];
					chac1sk4 = npcs [12];
				}
			}
			if (getnpc.Length > 1) {
				chac2 = getnpc[1];
				string[] npcs2 =chac2.Split(";"[0]);
				chac2id = npcs2[0];
				chac2level = npcs2[1];
				chac2delete = npcs2[2];
				chac2exp = npcs2[3];
				chac2str = npcs2[4];
				chac2agi = npcs2[5];
				chac2int = npcs2[6];
				chac2dex = npcs2[7];
				chac2res = npcs2[8];
				if (npcs2.Length > 9) {
					chac2sk1 = npcs2 [9];
					chac2sk2 = npcs2 [10];
					chac2sk3 = npcs2 [11];
					chac2sk4 = npcs2 [12];
				}
			}
			if (getnpc.Length > 2) {
				chac3 = getnpc[2];
				string[] npcs3 =chac3.Split(";"[0]);
				chac3id = npcs3[0];
				chac3level = npcs3[1];
				chac3delete = npcs3[2];
				chac3exp = npcs3[3];
				chac3str = npcs3[4];
				chac3agi = npcs3[5];
				chac3int = npcs3[6];
				chac3dex = npcs3[7];
				chac3res = npcs3[8];
				if (npcs3.Length > 9) {
					chac3sk1 = npcs3 [9];
					chac3sk2 = npcs3 [10];
					chac3sk3 = npcs3 [11];
					chac3sk4 = npcs3 [12];
				}
				}
		}
		getawsid ();

		saving = true;
		GameObject.Find ("loadingmaps").GetComponent<loadmap> ().loadmaps ();
	}
	public void syncgogo()
	{

	}
	public void Register()
	{
		// A new GUID as 32 hex digits, so ids do not collide between users.
		instance.userid = System.Guid.NewGuid ().ToString ("N");
		instance.saveuserid ();
	}
	public void saveuserid()
	{
		PlayerPrefs.SetString ("userid", userid);
		PlayerPrefs.Save ();
	}
	public void savemain()
	{
		// A level more than one above the last saved level skips the write: mainlevel 5 with
		// delete 3 gives 2 and calls savecheat, while 4 with delete 3 goes on.
		if (mainlevel - delete >= 2) {
			savecheat ();
			return;

		}

		delete = mainlevel;
		// Stats may total five points per level: at level 4 the cap is 20, so stats summing to 21
		// are all set to zero.
		int totalpoint = mainlevel * 5;
		if (mainstr + mainagi + maindex + mainint + mainres > totalpoint) {
			mainstr = 0;
			mainagi = 0;
			mainint = 0;
			maindex = 0;
			mainres = 0;

		}

		if (mainlevel > 60) {
			mainlevel = 60;
		}

		longmain = mainid + ";" + mainlevel + ";" + delete + ";" + mainexp + ";" 
			+ mainstr + ";" + mainagi + ";" + mainint + ";" + maindex + ";" + mainres+ ";" + mainsk1+ ";" + mainsk2 + ";" + mainsk3 + ";" + mainsk4;
		PlayerPrefs.SetString ("main", longmain);

		PlayerPrefs.Save ();


	}
	public void savemain2()
	{
		// Writes chacstring1 and longmain as they are, without savemain's checks.
		PlayerPrefs.SetString ("pet", chacstring1);

		PlayerPrefs.SetString ("main", longmain);
		PlayerPrefs.Save ();
		// Refreshes the chac fields from chacstring1 before the scene changes; this object keeps
		// them across the load.
		renewpet ();

		SceneManager.LoadScene ("lobby");
	}
	public void savemain3()
	{
		PlayerPrefs.SetString ("pet", chacstring1);

		PlayerPrefs.SetString ("main", longmain);
		PlayerPrefs.Save ();
		renewpet ();
		SceneManager.LoadScene ("select 1");
	}
	public void savecheat()
	{


	}
	public void getawsid()
	{
		// A new GUID as 32 hex digits.
		awsid = System.Guid.NewGuid ().ToString ("N");
	}
}
