/*
 * Maps each scene name the scripts load to a builder that SceneManager.LoadScene runs after
 * clearing the previous scene. Every builder creates objects inactive with Make, sets their fields
 * directly or through Fill, then activates them with Show; objects never passed to Show stay
 * hidden. Each scene except select 1 ends with a loadmap object naming the next map: title to
 * select, select to lobby, lobby to battle and battle back to lobby.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scenes that the scripts load by name, in place of Unity's scene files: the
/// objects that the scripts look up, with the fields that they read wired.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.Register("title", Title);
        SceneManager.Register("select", () => LoadingMaps("lobby"));
        SceneManager.Register("select 1", Select1);
        SceneManager.Register("lobby", Lobby);
        SceneManager.Register("battle", Battle);
    }

    static void Title()
    {
        GameObject system = Make("system");
        system.AddComponent<CognitoSyncManagerSample>();
        FacebookClient facebook = system.AddComponent<FacebookClient>();
        system.AddComponent<GameMain>();
        system.AddComponent<databasecontrol>();
        systemmanager manager = system.AddComponent<systemmanager>();
        // Fill makes register and games, plus any unset Text or RawImage field of systemmanager,
        // as shown children of system; the next two lines hide the two GameObjects again.
        Fill(manager, system.transform, "register", "games");
        manager.register.SetActive(false);
        manager.games.SetActive(false);

        // With a null parent these become top-level objects; listfdprefab is not named, so Fill
        // leaves it for the row built below, and raw, an array, matches no case in Fill.
        Fill(facebook, null, "listfdprefabmother");
        // The row itself is never passed to Show, so it stays inactive; only its friendname child
        // is set active.
        GameObject row = Make("listfdprefab");
        row.AddComponent<RawImage>();
        Make("friendname", row.transform).AddComponent<Text>();
        row.transform.Find("friendname").gameObject.SetActive(true);
        facebook.listfdprefab = row;
        // Ten shown objects, raw0 to raw9, each with its own RawImage.
        facebook.raw = Enumerable.Range(0, 10).Select(i => Show(Make("raw" + i)).AddComponent<RawImage>()).ToArray();
        Show(Make("FB獎勵")).AddComponent<Text>();
        Show(system);

        LoadingMaps("select");
        Show(Make("fblogin")).AddComponent<Button>();
        Show(Make("guestlogin")).AddComponent<Button>();
    }

    static void Select1()
    {
        Camera cam = MainCamera();
        GameObject select = Make("changechac");
        changechac change = select.AddComponent<changechac>();
        change.chac1 = Models(select, 1);
        change.chac2 = Models(select, 2);
        change.chac3 = Models(select, 3);
        change.chac4 = Models(select, 4);
        change.cam = cam.gameObject;
        // The chac arrays and cam are already set, so Fill only adds unset Text and RawImage
        // fields here.
        Fill(change, select.transform);
        Show(select);
    }

    static void Lobby()
    {
        GameObject ability = Make("ability");
        Fill(ability.AddComponent<abupup>(), ability.transform, "atkup", "defup", "hpup", "intup", "agiup");
        Show(ability);
        GameObject all = Make("abilityall");
        Fill(all.AddComponent<abilitystatus>(), all.transform);
        Show(all);
        LoadingMaps("battle");
    }

    static void Battle()
    {
        GameObject manager = Make("gamemanager");
        gamemanager game = manager.AddComponent<gamemanager>();
        // Resources.Load returns null when no chac file of that name exists.
        game.弓 = Resources.Load<GameObject>("chac/弓兵");
        game.步 = Resources.Load<GameObject>("chac/步兵");
        game.槍 = Resources.Load<GameObject>("chac/槍兵");
        game.騎 = Resources.Load<GameObject>("chac/騎兵");
        Show(manager);
        Show(Make("testing")).AddComponent<testing>();
        Show(Make("winscoretext")).AddComponent<Text>();
        Show(Make("winscoreexp")).AddComponent<Text>();
        // The return value is unused; the camera object is still tagged and shown.
        MainCamera();
        LoadingMaps("lobby");
    }

    static void LoadingMaps(string mapname)
    {
        GameObject maps = Make("loadingmaps");
        maps.AddComponent<loadmap>().mapname = mapname;
        Show(maps);
    }

    static Camera MainCamera()
    {
        GameObject cam = Make("Main Camera");
        cam.tag = "MainCamera";
        Camera camera = cam.AddComponent<Camera>();
        Show(cam);
        return camera;
    }

    // The four class models of one slot, hidden until changechac shows one.
    static GameObject[] Models(GameObject select, int slot)
    {
        return new[] { "步兵", "騎兵", "弓兵", "槍兵" }.Select(type => Make(type + slot, select.transform)).ToArray();
    }

    // An object is made inactive, wired, then shown, so that Awake sees its fields.
    static GameObject Make(string name, Transform parent = null)
    {
        var g = new GameObject(name);
        g.SetActive(false);
        g.transform.parent = parent;
        return g;
    }

    static GameObject Show(GameObject g)
    {
        g.SetActive(true);
        return g;
    }

    /// <summary>
    /// Gives each unset Text and RawImage field of a script, and the GameObject fields named, an
    /// object of its own named after the field, under parent.
    /// </summary>
    static void Fill(Component script, Transform parent, params string[] objects)
    {
        // Only public instance fields that are still null are filled, so fields set beforehand
        // keep their values, and a GameObject field not named in objects stays null.
        foreach (FieldInfo f in script.GetType().GetFields().Where(f => f.GetValue(script) == null))
        {
            if (f.FieldType == typeof(Text) || f.FieldType == typeof(RawImage))
            {
                f.SetValue(script, Show(Make(f.Name, parent)).AddComponent(f.FieldType));
            }
            else if (f.FieldType == typeof(GameObject) && objects.Contains(f.Name))
            {
                f.SetValue(script, Show(Make(f.Name, parent)));
            }
        }
    }
}
