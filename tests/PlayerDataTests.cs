/*
 * Covers how heroes and pets are picked, written to PlayerPrefs, read back, swapped and turned
 * into stat totals. The hero record is stored under "main" as thirteen semicolon-separated fields:
 * id, level, delete, exp, the five stats str, agi, int, dex and res, and four skill slots. "pet"
 * holds up to three such records joined by '@'. Tests move through the select, switch ("select
 * 1"), lobby and battle scenes by messaging the loadingmaps, system, changechac and ability
 * objects. Some tests call the save's methods directly to pin the rules those methods keep.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class PlayerDataTests
{
    static CognitoSyncManagerSample Save { get { return Play.Save; } }
    /// <summary>
    /// Joins the first four record fields in stored order, so "3;1;1;0" means class 3, level 1,
    /// delete 1, exp 0.
    /// </summary>
    static string Hero { get { return Save.mainid + ";" + Save.mainlevel + ";" + Save.delete + ";" + Save.mainexp; } }

    [Fact]
    public void AGuestPicksAClassAndTheFirstHeroIsSaved()
    {
        Play.Title();
        Play.Press("system", "loaddata");
        Assert.Equal("select", Play.Scene);
        // Before any hero exists, each class button overwrites the previous pick, so the later
        // setgongbing wins with class 3.
        Play.Press("loadingmaps", "setqiangbing");
        Play.Press("loadingmaps", "setgongbing");
        Assert.Equal("3;1;1;0", Hero);
        Play.Press("loadingmaps", "loadmaps2");
        Assert.Equal("lobby", Play.Scene);
        // The four hero fields are followed by five zero stats and four empty skill slots, hence
        // the trailing semicolons.
        Assert.Equal("3;1;1;0;0;0;0;0;0;;;;", PlayerPrefs.GetString("main"));

        // With a hero saved, a class button only records the choice.
        SceneManager.LoadScene("select");
        Play.Press("loadingmaps", "setbubing");
        Assert.Equal("3;1;1;0", Hero);
        // setbubing maps to selection 1; the saved hero is unchanged.
        Assert.Equal(1, Play.Get<loadmap>("loadingmaps").selected);
    }

    [Fact]
    public void Loadmaps2FillsTheFirstEmptyStoreUntilAllThreeAreFull()
    {
        Play.NewHero();
        // Each class after the first goes to the first empty pet store and returns to the switch
        // screen. The fourth, a repeat of class 2, finds all three stores full and adds nothing.
        foreach (string button in new[] { "setqibing", "setgongbing", "setqiangbing", "setqibing" })
        {
            SceneManager.LoadScene("select");
            Play.Press("loadingmaps", button);
            Play.Press("loadingmaps", "loadmaps2");
            Assert.Equal("select 1", Play.Scene);
        }
        // Stored pet records carry nine fields and no skill slots.
        Assert.Equal("2;1;1;0;0;0;0;0;0@3;1;1;0;0;0;0;0;0@4;1;1;0;0;0;0;0;0", Save.chacstring1);
        Assert.Equal(Save.chacstring1, PlayerPrefs.GetString("pet"));
        Assert.Equal(("2", "3", "4"), ((string)Save.chac1id, (string)Save.chac2id, (string)Save.chac3id));
    }

    [Fact]
    public void LoadmapsGoesToTheSwitchScreenOnceAClassExists()
    {
        Play.Title();
        Play.Press("loadingmaps", "loadmaps");
        Assert.Equal("select", Play.Scene);
        Save.mainid = "2";
        // loadmaps routes on mainid alone: empty leads to the class picker, set leads to the
        // switch screen.
        Play.Press("loadingmaps", "loadmaps");
        Assert.Equal("select 1", Play.Scene);
        SceneManager.LoadScene("lobby");
        Play.Press("loadingmaps", "loadmaps3");
        Assert.Equal("battle", Play.Scene);

        // exit is detected through Application.quitting rather than a scene change.
        bool quit = false;
        Application.quitting += () => quit = true;
        Play.Press("loadingmaps", "exit");
        Assert.True(quit);
    }

    [Fact]
    public void LoaddataReadsTheHeroAndThePets()
    {
        Play.Title();
        PlayerPrefs.SetString("main", "4;7;7;120;5;4;3;2;1;龍卷風;;;");
        PlayerPrefs.SetString("pet", "1;2;2;10;0;0;0;0;0@3;5;5;0;1;1;1;1;1;Heal;;;龍卷風");
        Play.Press("system", "loaddata");
        Assert.Equal("select 1", Play.Scene);
        Assert.Equal("4;7;7;120", Hero);
        // Fields five to nine of "main" fill str, agi, int, dex and res in that order.
        Assert.Equal((5, 4, 3, 2, 1), ((int)Save.mainstr, (int)Save.mainagi, (int)Save.mainint, (int)Save.maindex, (int)Save.mainres));
        Assert.Equal(("龍卷風", "Heal", "", ""), ((string)Save.mainsk1, (string)Save.mainsk2, (string)Save.mainsk3, (string)Save.mainsk4));
        // A nine-field pet record leaves that store's skill slots empty, while the second store's
        // skills come from its own fields.
        Assert.Equal(("1", "2", "10", ""), ((string)Save.chac1id, (string)Save.chac1level, (string)Save.chac1exp, (string)Save.chac1sk1));
        Assert.Equal(("3", "5", "Heal", "龍卷風"), ((string)Save.chac2id, (string)Save.chac2level, (string)Save.chac2sk1, (string)Save.chac2sk4));
        // Only two '@'-separated records exist, so the third store stays empty.
        Assert.Equal("", Save.chac3);
        Assert.NotEqual("", Save.awsid);

        // A record without skills leaves the skill fields alone.
        PlayerPrefs.SetString("main", "2;3;3;0;0;0;0;0;0");
        SceneManager.LoadScene("select");
        Play.Press("system", "loaddata");
        Assert.Equal("2;3;3;0", Hero);
        // mainsk1 keeps the value from the previous load, because the new record has no skill
        // fields.
        Assert.Equal("龍卷風", Save.mainsk1);
    }

    [Fact]
    public void SavemainKeepsItsThreeRules()
    {
        Play.NewHero();
        // Points past five a level wipe all five stats.
        Save.mainstr = 3; Save.mainres = 3;
        // A new level-1 hero with str 3 and res 3 totals 6, over 5 × 1, so every stat is saved as
        // 0.
        Save.savemain();
        Assert.Equal("1;1;1;0;0;0;0;0;0;;;;", PlayerPrefs.GetString("main"));

        // Two levels or more since the last save write nothing.
        Save.mainlevel = 3;
        // Saved level 1 and mainlevel 3 differ by two, so "main" keeps its old content.
        Save.savemain();
        Assert.Equal("1;1;1;0;0;0;0;0;0;;;;", PlayerPrefs.GetString("main"));

        // Level 61 saves as 60, with delete at 61.
        Save.delete = 60; Save.mainlevel = 61; Save.mainstr = 5;
        Save.savemain();
        // The record stores level 60 and delete 61, and str 5 survives because 5 is within the
        // limit at level 60.
        Assert.Equal("1;60;61;0;5;0;0;0;0;;;;", PlayerPrefs.GetString("main"));
    }

    [Fact]
    public void Savemain2And3SaveThePetsAndMoveOn()
    {
        Play.NewHero();
        // With no pet record, savemain3 still goes to the switch screen.
        Save.savemain3();
        Assert.Equal("select 1", Play.Scene);
        Save.chacstring1 = "2;4;4;0;0;0;0;0;0";
        Save.savemain3();
        Assert.Equal("select 1", Play.Scene);
        // savemain3 reads the level from chacstring1 into chac1level and stays on the switch
        // screen. savemain2 then reads the record, saves it under "pet" and goes to the lobby.
        Assert.Equal("4", Save.chac1level);
        Save.chacstring1 = "3;5;5;0;0;0;0;0;0";
        Save.savemain2();
        Assert.Equal("lobby", Play.Scene);
        Assert.Equal(("3", "3;5;5;0;0;0;0;0;0"), ((string)Save.chac1id, PlayerPrefs.GetString("pet")));
    }

    /// <summary>
    /// Sets up a class-1 level-9 hero with two pets, class 2 at level 1 and class 3 at level 4,
    /// then lands on the switch screen.
    /// </summary>
    static void SwitchScreen()
    {
        Play.Title();
        PlayerPrefs.SetString("main", "1;9;9;50;10;9;8;7;6;龍卷風;Heal;;");
        PlayerPrefs.SetString("pet", "2;1;1;0;0;0;0;0;0@3;4;4;30;1;2;3;4;5;;;;");
        Play.Press("system", "loaddata");
    }

    [Fact]
    public void ChangechacShowsTheHeroesInTheirSlots()
    {
        SwitchScreen();
        var change = Play.Get<changechac>("changechac");
        Assert.Equal(("Lv:9", "Lv:1", "Lv:4", "空白"), (change.chaclv1.text, change.chaclv2.text, change.chaclv3.text, change.chaclv4.text));
        // In each slot the active child index is the class id minus one: hero class 1 at [0], pet
        // class 2 at [1], pet class 3 at [2].
        Assert.True(change.chac1[0].activeSelf && change.chac2[1].activeSelf && change.chac3[2].activeSelf);
        Assert.False(change.chac1[1].activeSelf || change.chac2[0].activeSelf || change.chac4[0].activeSelf);

        Play.Press("changechac", "selectt", 1.2f);
        // An argument of 1.2 yields curselect 2.
        Assert.Equal(2, change.curselect);
        float before = change.cam.transform.position.x;
        Engine.Run(1);
        // After one second the camera has moved toward x = 6 without passing it, and sits there to
        // two decimals.
        Assert.True(change.cam.transform.position.x > before && change.cam.transform.position.x <= 6);
        Assert.Equal(6f, change.cam.transform.position.x, 2);

        Play.Press("changechac", "create");
        Assert.Equal("select", Play.Scene);
    }

    [Fact]
    public void CofirmSwapsTheChosenStoreWithTheHero()
    {
        SwitchScreen();
        Play.Press("changechac", "selectt", 2);
        Play.Press("changechac", "cofirm");
        Assert.Equal("lobby", Play.Scene);
        // Choosing store 2 makes pet class 3 the hero, with its stats written to "main" and empty
        // skill slots.
        Assert.Equal("3;4;4;30", Hero);
        Assert.Equal("3;4;4;30;1;2;3;4;5;;;;", PlayerPrefs.GetString("main"));
        // The old hero's full record, skills included, moves to the front of the pet list and the
        // unchosen pet follows it.
        Assert.Equal("1;9;9;50;10;9;8;7;6;龍卷風;Heal;;@2;1;1;0;0;0;0;0;0", Save.chacstring1);
        Assert.Equal(Save.chacstring1, PlayerPrefs.GetString("pet"));

        SwitchScreen();
        // Confirming without choosing a store keeps the current hero.
        Play.Press("changechac", "cofirm");
        Assert.Equal("lobby", Play.Scene);
        Assert.Equal("1;9;9;50", Hero);
    }

    [Fact]
    public void AbupupRaisesOnePointAPressWithinFiveALevel()
    {
        Play.NewHero("setqibing");
        Assert.Equal(("騎兵", "1", "0 / 100", "5", "0"), (Play.Label("type"), Play.Label("level"), Play.Label("exp"), Play.Label("point"), Play.Label("score")));
        Play.Press("ability", "atkupup");
        Play.Press("ability", "defupup");
        Play.Press("ability", "hpupup");
        Play.Press("ability", "agiupup");
        Assert.Equal(("1 point", "1 point", "1 point", "1 point", "1"), (Play.Label("atk"), Play.Label("def"), Play.Label("hp"), Play.Label("agi"), Play.Label("point")));
        // The four presses set str, agi, dex and res to 1 and leave int at 0, and each press
        // rewrites "main".
        Assert.Equal("2;1;1;0;1;1;0;1;1;;;;", PlayerPrefs.GetString("main"));
        Assert.Equal("1", Play.Label("agishoot"));
        Assert.Equal("33", Play.Label("命中率"));

        Play.Press("ability", "intupup");
        Assert.Equal(("0", "1 point"), (Play.Label("point"), Play.Label("intt")));
        // GameObject.Find only returns active objects, so null here means the up buttons are
        // hidden once no points are left.
        Assert.Null(GameObject.Find("atkup"));
        Assert.Null(GameObject.Find("intup"));

        Play.Press("ability", "ShowRewardedAd2");
        // ShowRewardedAd2 refunds all five points, zeroes every stat, shows the buttons again and
        // rewrites "main".
        Assert.Equal(("5", "0 point"), (Play.Label("point"), Play.Label("atk")));
        Assert.NotNull(GameObject.Find("atkup"));
        Assert.Equal("2;1;1;0;0;0;0;0;0;;;;", PlayerPrefs.GetString("main"));
    }

    [Fact]
    public void AbilitystatusAddsEveryPointToItsTotals()
    {
        Play.NewHero();
        Play.Press("ability", "atkupup");
        Play.Press("ability", "hpupup");
        // Infantry at level 1 with one point in strength and one in resistance.
        Assert.Equal("3", Play.Label("stratk"));
        Assert.Equal("0.6%", Play.Label("strcridmg"));
        Assert.Equal("130", Play.Label("血量"));
        Assert.Equal("33", Play.Label("物理攻擊力"));
        Assert.Equal("42 减伤:8%", Play.Label("物理防禦力"));
        Assert.Equal("9 减伤:2%", Play.Label("精神防禦力"));
        Assert.Equal("0.5次/秒", Play.Label("攻速"));
        Assert.Equal("5.0%", Play.Label("致命暴擊率"));
        Assert.Equal("156%", Play.Label("致命暴擊傷害"));
    }

    [Fact]
    public void RenewabHoldsItsCaps()
    {
        Play.NewHero();
        var ab = Play.Get<abilitystatus>("abilityall");
        ab.裝備物理防禦力 = 100000;
        ab.裝備致命暴擊率 = 100000;
        ab.裝備致命暴擊傷害 = 100000;
        ab.裝備攻速 = 1000;
        ab.renewab();
        // Equipment adds directly to the base physical defence of 40, so the total reads 100040,
        // but the shown reduction stops at 90%.
        Assert.Equal("100040 减伤:90%", ab.物理防禦力.text);
        // Critical rate caps at 75.0%, critical damage at 400% and attack speed at 2.0 per second.
        Assert.Equal("75.0%", ab.致命暴擊率.text);
        Assert.Equal("400%", ab.致命暴擊傷害.text);
        Assert.Equal("2.0次/秒", ab.攻速.text);
    }
}
