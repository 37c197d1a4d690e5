/*
 * Drives the battle scene through the Play helpers and the Engine frame loop, and checks what the
 * game scripts produce. Battle calls Play.Title, stores a save string under "main", presses load,
 * sets the score, loads "battle" and runs a frame. The facts cover the spawned fighters, the
 * tornado's damage against its formula, the parts skillattack adds and takes off, and a whole
 * fight ending with one fallen fighter and matching experience, score and save.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BattleTests
{
    /// <summary>
    /// Reads the status of the first live object with the tag; with none found, GetComponent is
    /// called on null and throws, so a missing fighter fails the test here.
    /// </summary>
    static status Fighter(string tag) { return GameObject.FindGameObjectWithTag(tag).GetComponent<status>(); }

    // A saved level-3 hero with points and two skills, loaded as a guest, then the battle.
    static void Battle(int score = 0)
    {
        Play.Title();
        PlayerPrefs.SetString("main", "3;3;3;40;2;1;4;0;3;龍卷風;;;Heal");
        Play.Press("system", "loaddata");
        Play.Save.score = score;
        SceneManager.LoadScene("battle");
        Engine.Frame();
    }

    [Fact]
    public void GamemanagerSpawnsThePlayersClassAndARuledEnemy()
    {
        Battle();
        GameObject player = FacebookClient.Instance.chac1;
        status hero = player.GetComponent<status>();
        Assert.Equal("弓兵(Clone)", player.name);
        Assert.Equal("friend", player.tag);
        Assert.Equal(16f, player.transform.position.x);
        Assert.Equal((3, "3", 2, 1, 4, 0, 3, true), (hero.level, (string)hero.角色ID, (int)hero.配點力量, (int)hero.配點敏捷,
            (int)hero.配點精神, (int)hero.配點體力, (int)hero.配點耐性, hero.v1mode));
        Assert.Equal(("龍卷風", "Heal", "", "Heal", 8, 10, 0, 10), (hero.skill1, hero.skill2, hero.skill3, hero.skill4,
            hero.skill1cd, hero.skill2cd, hero.skill3cd, hero.skill4cd));

        // Score 20 gives a tenth, 2, to the enemy's budget: level 3 has 10, and 10 + 5 × 2 at most.
        var classes = new System.Collections.Generic.HashSet<string>();
        // Seeds 0 to 29 must together give exactly four distinct enemy class IDs, so a change to
        // how the enemy class is drawn can fail this even when every single battle passes.
        for (int seed = 0; seed < 30; seed++)
        {
            Random.InitState(seed);
            Battle(20);
            status enemy = Fighter("enemy");
            Assert.Same(FacebookClient.Instance.target1, enemy.gameObject);
            Assert.Equal(11f, enemy.transform.position.x);
            Assert.Equal(3, enemy.level);
            Assert.True(enemy.v1mode);
            // A root copy is named after its original plus "(Clone)", so the name shows which
            // class Type was spawned.
            Assert.Equal(GameMain.Instance.Chac_Data.Find(c => c.ID == enemy.角色ID).Type + "(Clone)", enemy.name);
            int[] points = { enemy.配點力量, enemy.配點敏捷, enemy.配點精神, enemy.配點體力, enemy.配點耐性 };
            Assert.True(points.Sum() <= 20 && points.All(p => p >= 0), string.Join(",", points));
            classes.Add(enemy.角色ID);
        }
        Assert.Equal(4, classes.Count);
    }

    [Fact]
    public void TestingCastsTheTornadoForTheDamageSkillComputes()
    {
        Battle();
        Engine.Frame();
        status hero = Fighter("friend"), enemy = Fighter("enemy");
        hero.v1mode = enemy.v1mode = false;
        // With evasion at 0 none of the three hits can miss, so the damage total is exact.
        enemy.迴避率 = 0;
        int hp = enemy.血量;

        Play.Press("testing", "ss");
        Assert.Equal("Skill1", hero.GetComponentInChildren<Animator>().playing);
        Assert.False(hero.isready);
        Engine.Run(5);

        // Three hits of base 10 + half the mental attack, plus 氣力值, less the mental reduction.
        int hit = Mathf.CeilToInt(10 + hero.精神攻擊力 * 0.5f) + hero.氣力值;
        // For example, a mental defence of 500 gives 500 / 1000 × 100 = 50, so each hit is halved
        // and rounded up.
        float cut = enemy.精神防禦力 / (enemy.精神防禦力 + 500f) * 100;
        Assert.Equal(hp - 3 * Mathf.CeilToInt(hit * (100 - cut) / 100), enemy.血量);
        Assert.Null(GameObject.Find("龍卷風(Clone)"));
        Assert.True(hero.isready);
        Assert.Equal("Idle", hero.GetComponentInChildren<Animator>().playing);
    }

    static (status, status) Pair()
    {
        status a = new GameObject("a").AddComponent<status>(), b = new GameObject("b").AddComponent<status>();
        a.格鬥值 = 10; a.射擊值 = 20; a.氣力值 = 40; a.命中率 = 100;
        // Physical defence 500 gives a 50% cut; mental defence 9500 gives 95%, above the cap
        // tested below.
        b.血量 = 1000; b.物理防禦力 = 500; b.精神防禦力 = 9500;
        return (a, b);
    }

    [Theory]
    [InlineData(false, false, false, 950)]  // physical: 500 defence halves 100
    [InlineData(true, false, false, 945)]   // + 格鬥值 10, halved
    [InlineData(false, true, false, 940)]   // + 射擊值 20
    [InlineData(false, false, true, 930)]   // + 氣力值 40
    [InlineData(true, true, true, 915)]     // all three
    public void SkillattackAddsTheFlaggedValuesLessThePhysicalReduction(bool fight, bool shoot, bool spirit, int hpLeft)
    {
        Play.Title();
        var (a, b) = Pair();
        a.skillattack(b, 100, fight, shoot, spirit, true, 0);
        Assert.Equal(hpLeft, b.血量);
    }

    [Fact]
    public void SkillattackCapsMentalReductionAt90AndMisses()
    {
        Play.Title();
        var (a, b) = Pair();
        // A false sixth argument takes the mental path: the 95% cut is held to 90, so 100 leaves
        // 10 and 1000 drops to 990.
        a.skillattack(b, 100, false, false, false, false, 0);
        Assert.Equal(990, b.血量);

        a.命中率 = 0;
        b.迴避率 = 50;
        // With 命中率 0 against 迴避率 50, none of twenty attacks may land, and only the huge last
        // argument lets one through.
        for (int i = 0; i < 20; i++) { a.skillattack(b, 100, false, false, false, true, 0); }
        Assert.Equal(990, b.血量);
        a.skillattack(b, 100, false, false, false, true, 1000000);
        Assert.True(b.血量 < 990);
    }

    [Fact]
    public void ABattleRunsToOneFallAndOneResult()
    {
        Play.NewHero();
        Random.InitState(7);
        Play.Press("loadingmaps", "loadmaps3");
        Assert.Equal("battle", Play.Scene);
        // Steps with Engine.Run(1), at most sixty times, until the hero leaves v1mode; five more
        // then let the fight end.
        for (int i = 0; i < 60 && Fighter("friend").v1mode; i++) { Engine.Run(1); }
        status hero = Fighter("friend"), enemy = Fighter("enemy");
        Engine.Run(5);

        Assert.False(hero.v1mode || enemy.v1mode);
        Assert.True(hero.血量 <= 0 ^ enemy.血量 <= 0);
        status fallen = hero.血量 <= 0 ? hero : enemy;
        Assert.Equal("Death", fallen.GetComponentInChildren<Animator>().playing);
        if (fallen == enemy)
        {
            // A win: 20 + level 1 + score 0 + streak 0, and the score goes up.
            Assert.Equal((21, 1, "1胜"), ((int)Play.Save.mainexp, (int)Play.Save.score, Play.Label("winscoretext")));
        }
        else
        {
            // A loss: experience 11, score down to -1 and an empty win label.
            Assert.Equal((11, -1, ""), ((int)Play.Save.mainexp, (int)Play.Save.score, Play.Label("winscoretext")));
        }
        // The save starts with "1;1;1;" and then the new experience, and the score is stored apart
        // under "score".
        Assert.StartsWith("1;1;1;" + Play.Save.mainexp + ";", PlayerPrefs.GetString("main"));
        Assert.Equal((int)Play.Save.score, PlayerPrefs.GetInt("score"));
    }
}
