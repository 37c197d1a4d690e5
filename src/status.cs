using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One fighter of the one-on-one battle. gamemanager sets its class, level, points and skills; Start
/// works out its stats with the formulas of abilitystatus.renewab (no equipment), and in v1mode it
/// strikes its target every attackspeedmax frames and casts each skill when its CD has run out.
/// </summary>
public class status : MonoBehaviour
{
    public int level;
    public ObscuredString 角色ID;
    public ObscuredInt 配點力量;
    public ObscuredInt 配點敏捷;
    public ObscuredInt 配點精神;
    public ObscuredInt 配點體力;
    public ObscuredInt 配點耐性;

    public bool v1mode;
    public string skill1;
    public string skill2;
    public string skill3;
    public string skill4;
    public int skill1cd;
    public int skill2cd;
    public int skill3cd;
    public int skill4cd;

    /// <summary>
    /// Cleared by a skill while its animation plays; no strike or cast starts meanwhile.
    /// </summary>
    public bool isready = true;
    public status targetstatus;
    /// <summary>
    /// Frames between two strikes; 60 / attackspeedmax strikes a second.
    /// </summary>
    public float attackspeedmax;
    public float speedfix;

    public int 血量;
    public int 物理攻擊力;
    public int 精神攻擊力;
    public int 物理防禦力;
    public int 精神防禦力;
    public int 格鬥值;
    public int 射擊值;
    public int 氣力值;
    public int 命中率;
    public int 迴避率;

    private int 攻擊計時;
    private float[] 技能計時 = new float[4];

    void Start()
    {
        ChacData data = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID);
        // Each stat at this level: base, plus allocated points, plus growth for every level above 1.
        int 力量 = data.Lv1str + 配點力量 + data.Perlvstr * (level - 1);
        int 敏捷 = data.Lv1agi + 配點敏捷 + data.Perlvagi * (level - 1);
        int 精神 = data.Lv1int + 配點精神 + data.Perlvint * (level - 1);
        int 體力 = data.Lv1dex + 配點體力 + data.Perlvdex * (level - 1);
        int 耐性 = data.Lv1res + 配點耐性 + data.Perlvres * (level - 1);

        血量 = 體力 * data.Dexhp + 耐性 * data.Reshp;
        物理攻擊力 = 力量 * data.Stratk;
        物理防禦力 = 體力 * data.Dexdef + 力量 * data.Strdef;
        精神攻擊力 = 精神 * data.Intmatk;
        精神防禦力 = 精神 * data.Intmdef + 耐性 * data.Resmdef;
        格鬥值 = 力量 * data.Strfight;
        射擊值 = 敏捷 * data.Agishoot;
        氣力值 = 精神 * data.Intmp;
        命中率 = 敏捷 * data.Agihit;
        迴避率 = 敏捷 * data.Agimiss;
        attackspeedmax = 120f * (1000f - 敏捷 * data.Agiatksp) / 1000f;
        if (attackspeedmax < 30) { attackspeedmax = 30; }

        // Each side fights the other: the player's fighter is chac1, the enemy target1.
        if (FacebookClient.Instance.chac1 == gameObject && FacebookClient.Instance.target1)
        {
            targetstatus = FacebookClient.Instance.target1.GetComponent<status>();
        }
        else if (FacebookClient.Instance.target1 == gameObject && FacebookClient.Instance.chac1)
        {
            targetstatus = FacebookClient.Instance.chac1.GetComponent<status>();
        }
    }

    void Update()
    {
        if (!v1mode || !isready || !targetstatus || !targetstatus.v1mode)
        {
            return;
        }
        攻擊計時 += 1;
        if (攻擊計時 >= attackspeedmax)
        {
            攻擊計時 = 0;
            skillattack(targetstatus, 物理攻擊力, false, false, false, true, 0);
        }
        string[] skills = { skill1, skill2, skill3, skill4 };
        int[] cds = { skill1cd, skill2cd, skill3cd, skill4cd };
        for (int i = 0; i < 4; i++)
        {
            if (skills[i] != "" && v1mode && isready)
            {
                技能計時[i] += Time.deltaTime;
                if (技能計時[i] >= cds[i])
                {
                    技能計時[i] = 0;
                    castskill(skills[i]);
                }
            }
        }
    }

    /// <summary>
    /// Casts a skill on targetstatus the way testing.ss does.
    /// </summary>
    void castskill(string name)
    {
        string prefab = GameMain.Instance.Skill_Data.Find(row => row.Skillname == name).Prefabname;
        skill cast = (Instantiate(Resources.Load("skill/" + prefab)) as GameObject).GetComponent<skill>();
        cast.player = this;
        cast.Target = targetstatus;
        cast.技能動畫速度 = 60f / attackspeedmax + speedfix;
    }

    /// <summary>
    /// One strike on target. It misses when a draw from 0 to hit + bonus + the target's dodge falls
    /// below the target's dodge. A hit adds the attacker's fight, shoot and spirit values as flagged,
    /// then the target's defence takes off def / (def + 500), at most 90%.
    /// </summary>
    public void skillattack(status target, int dmg, bool 格鬥, bool 射擊, bool 氣力, bool 物理, int 命中加成)
    {
        if (Random.Range(0, 命中率 + 命中加成 + target.迴避率) < target.迴避率)
        {
            print(name + " 未命中");
            return;
        }
        int 傷害 = dmg;
        if (格鬥) { 傷害 += 格鬥值; }
        if (射擊) { 傷害 += 射擊值; }
        if (氣力) { 傷害 += 氣力值; }
        int def = 物理 ? target.物理防禦力 : target.精神防禦力;
        float 減傷比 = (def / (def + 500f)) * 100;
        if (減傷比 > 90) { 減傷比 = 90; }
        int 最終傷害 = Mathf.CeilToInt(傷害 * (100 - 減傷比) / 100);
        target.血量 -= 最終傷害;
        print(name + " 造成傷害 " + 最終傷害 + ", " + target.name + " 血量 " + target.血量);
        if (target.血量 <= 0 && target.v1mode)
        {
            target.fall();
        }
    }

    /// <summary>
    /// The fighter falls: both stop fighting, and the result goes out once.
    /// </summary>
    void fall()
    {
        GetComponentInChildren<Animator>().Play("Death");
        v1mode = false;
        if (targetstatus)
        {
            targetstatus.v1mode = false;
        }
        if (tag == "enemy")
        {
            FacebookClient.Instance.v1win();
        }
        else if (tag == "friend")
        {
            FacebookClient.Instance.v1lose();
        }
    }
}
