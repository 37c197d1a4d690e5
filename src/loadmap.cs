/*
 * Handles menu buttons for quitting, changing scene and creating characters, all through fields of
 * the shared singleton. Each set method records a class id in selected. When longmain is empty, it
 * also starts a fresh main character with that id at level 1 and 0 exp. loadmaps2 then either
 * saves that main character and loads mapname, or, when longmain is set, writes a new record for
 * the selected id into the first empty of three slots. In that second case it rebuilds chacstring1
 * from the filled slots and saves with savemain3 without changing scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class loadmap : MonoBehaviour
{
    public string mapname;
    /// <summary>
    /// Defaults to 1, so calling loadmaps2 without a prior set call creates an id "1" record.
    /// </summary>
    public int selected = 1;
    public void exit()
    {
        Application.Quit();
    }
    /// <summary>
    /// A player who already has a main id is sent to the "select 1" scene; one without goes to
    /// mapname.
    /// </summary>
    public void loadmaps()
    {
        if (CognitoSyncManagerSample.instance.mainid != "")
        {
            SceneManager.LoadScene("select 1");
        }
        else
        {
            SceneManager.LoadScene(mapname);
        }
    }
    /// <summary>
    /// Loads mapname with no check on the saved character.
    /// </summary>
    public void loadmaps3()
    {
        SceneManager.LoadScene(mapname);
    }
    public void setbubing()
    {
        selected = 1;
        // An empty longmain marks a player with no main character yet. Only then is the main
        // record overwritten; otherwise picking a class changes only selected.
        if (CognitoSyncManagerSample.instance.longmain == "")
        {
            CognitoSyncManagerSample.instance.mainid = "1";
            CognitoSyncManagerSample.instance.mainlevel = 1;
            CognitoSyncManagerSample.instance.mainexp = 0;
            CognitoSyncManagerSample.instance.delete = 1;
        }
    }
    public void setqiangbing()
    {
        selected = 4;

        if (CognitoSyncManagerSample.instance.longmain == "")
        {
            CognitoSyncManagerSample.instance.mainid = "4";
            CognitoSyncManagerSample.instance.mainlevel = 1;
            CognitoSyncManagerSample.instance.mainexp = 0;
            CognitoSyncManagerSample.instance.delete = 1;
        }
    }
    public void setqibing()
    {
        selected = 2;

        if (CognitoSyncManagerSample.instance.longmain == "")
        {
            CognitoSyncManagerSample.instance.mainid = "2";
            CognitoSyncManagerSample.instance.mainlevel = 1;
            CognitoSyncManagerSample.instance.mainexp = 0;
            CognitoSyncManagerSample.instance.delete = 1;
        }
    }
    public void setgongbing()
    {
        selected = 3;

        if (CognitoSyncManagerSample.instance.longmain == "")
        {
            CognitoSyncManagerSample.instance.mainid = "3";
            CognitoSyncManagerSample.instance.mainlevel = 1;
            CognitoSyncManagerSample.instance.mainexp = 0;
            CognitoSyncManagerSample.instance.delete = 1;
        }
    }
    public void loadmaps2()
    {
        // The set methods above fill mainid, level and exp for this path, so savemain stores them
        // before the scene change.
        if (CognitoSyncManagerSample.instance.longmain == "")
        {
            CognitoSyncManagerSample.instance.savemain();
            SceneManager.LoadScene(mapname);
        }
        else
        {
            // The new record goes into chac1, else chac2, else chac3; when all three hold data
            // nothing is added. Its leading field equals selected, e.g. selected 4 yields
            // "4;1;1;0;0;0;0;0;0".
            if (selected == 1)
            {
                if (CognitoSyncManagerSample.instance.chac1 == "")
                {
                    CognitoSyncManagerSample.instance.chac1 = "1;1;1;0;0;0;0;0;0";
                }
                else
                {
                    if (CognitoSyncManagerSample.instance.chac2 == "")
                    {
                        CognitoSyncManagerSample.instance.chac2 = "1;1;1;0;0;0;0;0;0";
                    }
                    else
                    {
                        if (CognitoSyncManagerSample.instance.chac3 == "")
                        {
                            CognitoSyncManagerSample.instance.chac3 = "1;1;1;0;0;0;0;0;0";
                        }
                    }
                }
            }
            if (selected == 2)
            {
                if (CognitoSyncManagerSample.instance.chac1 == "")
                {
                    CognitoSyncManagerSample.instance.chac1 = "2;1;1;0;0;0;0;0;0";
                }
                else
                {
                    if (CognitoSyncManagerSample.instance.chac2 == "")
                    {
                        CognitoSyncManagerSample.instance.chac2 = "2;1;1;0;0;0;0;0;0";
                    }
                    else
                    {
                        if (CognitoSyncManagerSample.instance.chac3 == "")
                        {
                            CognitoSyncManagerSample.instance.chac3 = "2;1;1;0;0;0;0;0;0";
                        }
                    }
                }
            }
            if (selected == 3)
            {
                if (CognitoSyncManagerSample.instance.chac1 == "")
                {
                    CognitoSyncManagerSample.instance.chac1 = "3;1;1;0;0;0;0;0;0";
                }
                else
                {
                    if (CognitoSyncManagerSample.instance.chac2 == "")
                    {
                        CognitoSyncManagerSample.instance.chac2 = "3;1;1;0;0;0;0;0;0";
                    }
                    else
                    {
                        if (CognitoSyncManagerSample.instance.chac3 == "")
                        {
                            CognitoSyncManagerSample.instance.chac3 = "3;1;1;0;0;0;0;0;0";
                        }
                    }
                }
            }
            if (selected == 4)
            {
                if (CognitoSyncManagerSample.instance.chac1 == "")
                {
                    CognitoSyncManagerSample.instance.chac1 = "4;1;1;0;0;0;0;0;0";
                }
                else
                {
                    if (CognitoSyncManagerSample.instance.chac2 == "")
                    {
                        CognitoSyncManagerSample.instance.chac2 = "4;1;1;0;0;0;0;0;0";
                    }
                    else
                    {
                        if (CognitoSyncManagerSample.instance.chac3 == "")
                        {
                            CognitoSyncManagerSample.instance.chac3 = "4;1;1;0;0;0;0;0;0";
                        }
                    }
                }
            }
            // chacstring1 is rebuilt from the filled slots joined by "@", e.g. with chac1 and
            // chac2 filled it becomes chac1 + "@" + chac2.
            if (CognitoSyncManagerSample.instance.chac1 != "")
            {
                CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chac1;
            }
            if (CognitoSyncManagerSample.instance.chac2 != "")
            {
                CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chacstring1 + "@" + CognitoSyncManagerSample.instance.chac2;
            }
            if (CognitoSyncManagerSample.instance.chac3 != "")
            {
                CognitoSyncManagerSample.instance.chacstring1 = CognitoSyncManagerSample.instance.chacstring1 + "@" + CognitoSyncManagerSample.instance.chac3;
            }
            // Saves the slot list; this branch stays in the current scene.
            CognitoSyncManagerSample.instance.savemain3();
        }
    }
}
