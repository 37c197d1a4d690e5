/*
 * Computes a character's derived combat stats and writes them to UI text fields. Start takes the
 * character ID from CognitoSyncManagerSample, and renewaa looks up that ID's row in GameMain's
 * character data. It stores and shows the per-attribute coefficients from that row, then calls
 * renewab. renewab reads the level and allocated points from CognitoSyncManagerSample and combines
 * them with the stored coefficients and equipment bonuses. It then derives percentages such as
 * damage reduction, crit rate and attacks per second, and fills the stat texts.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class abilitystatus : MonoBehaviour
{
    /// <summary>
    /// Set to this component in Awake; if several instances awake, it refers to whichever awoke
    /// last.
    /// </summary>
    public static abilitystatus instance;

    /// <summary>
    /// Stat display texts, filled at the end of renewab; the defence texts also carry the reduction
    /// percentage, and the crit, attack-speed and penetration texts carry units.
    /// </summary>
    public Text 血量;
    public Text 物理攻擊力;
    public Text 物理防禦力;
    public Text 物理穿透力;
    public Text 精神攻擊力;
    public Text 精神防禦力;
    public Text 精神穿透力;
    public Text 格鬥值;
    public Text 射擊值;
    public Text 氣力值;
    public Text 致命暴擊率;
    public Text 致命暴擊傷害;
    public Text 攻速;
    public Text 命中率;
    public Text 迴避率;
    public Text 抗性;
    /// <summary>
    /// Copied from CognitoSyncManagerSample in renewab; growth is scaled by level - 1, so at level
    /// 1 only the starting value and allocated points count.
    /// </summary>
    public int level;
    public ObscuredString 角色ID;

    /// <summary>
    /// Equipment bonuses, each added unchanged after the attribute-scaled part of its stat.
    /// </summary>
    public ObscuredInt 裝備血量;
    public ObscuredInt 裝備物理攻擊力;
    public ObscuredInt 裝備物理防禦力;
    public ObscuredInt 裝備物理穿透力;
    public ObscuredInt 裝備精神攻擊力;
    public ObscuredInt 裝備精神防禦力;
    public ObscuredInt 裝備精神穿透力;
    public ObscuredInt 裝備格鬥值;
    public ObscuredInt 裝備射擊值;
    public ObscuredInt 裝備氣力值;
    public ObscuredInt 裝備致命暴擊率;
    public ObscuredInt 裝備致命暴擊傷害;
    public ObscuredInt 裝備攻速;
    public ObscuredInt 裝備命中率;
    public ObscuredInt 裝備迴避率;
    public ObscuredInt 裝備抗性;

    /// <summary>
    /// Totals computed by renewab; 致命暴擊傷害A ends up holding the final crit damage percent after
    /// capping and scaling, not the raw sum.
    /// </summary>
    public ObscuredInt 血量A;
    public ObscuredInt 物理攻擊力A;
    public ObscuredInt 物理防禦力A;
    public ObscuredInt 物理穿透力A;
    public ObscuredInt 精神攻擊力A;
    public ObscuredInt 精神防禦力A;
    public ObscuredInt 精神穿透力A;
    public ObscuredInt 格鬥值A;
    public ObscuredInt 射擊值A;
    public ObscuredInt 氣力值A;
    public ObscuredInt 致命暴擊率A;
    public ObscuredInt 致命暴擊傷害A;
    public ObscuredInt 攻速A;
    public ObscuredInt 命中率A;
    public ObscuredInt 迴避率A;
    public ObscuredInt 抗性A;
    /// <summary>
    /// Starting values, per-level growth and per-point coefficients, loaded by renewaa from the row
    /// whose ID equals 角色ID.
    /// </summary>
    public ObscuredInt 初始力量;
    public ObscuredInt 力量每級成長;
    public ObscuredInt 力量每級物功;
    public ObscuredInt 力量每級物防;
    public ObscuredInt 力量每級格鬥值;
    public ObscuredInt 力量每級暴傷;
    public ObscuredInt 初始敏捷;
    public ObscuredInt 敏捷每級成長;
    public ObscuredInt 敏捷每級射擊值;
    public ObscuredInt 敏捷每級暴率;
    public ObscuredInt 敏捷每級攻速;
    public ObscuredInt 敏捷每級命中;
    public ObscuredInt 敏捷每級閃避;
    public ObscuredInt 初始精神;
    public ObscuredInt 精神每級成長;
    public ObscuredInt 精神每級精攻;
    public ObscuredInt 精神每級精防;
    public ObscuredInt 精神每級氣力值;
    public ObscuredInt 初始體力;
    public ObscuredInt 體力每級成長;
    public ObscuredInt 體力每級血量;
    public ObscuredInt 體力每級物防;
    public ObscuredInt 初始耐性;
    public ObscuredInt 耐性每級成長;
    public ObscuredInt 耐性每級血量;
    public ObscuredInt 耐性每級精防;
    public ObscuredInt 耐性每級抗性;
    /// <summary>
    /// Allocated points, overwritten from CognitoSyncManagerSample on every renewab call.
    /// </summary>
    public ObscuredInt 配點力量;
    public ObscuredInt 配點敏捷;
    public ObscuredInt 配點精神;
    public ObscuredInt 配點體力;
    public ObscuredInt 配點耐性;
    
    /// <summary>
    /// Show the per-point coefficients loaded in renewaa.
    /// </summary>
    public Text stratk;
    public Text strdef;
    public Text strfight;
    public Text strcridmg;

    public Text agishoot;
    public Text agicri;
    public Text agiatksp;
    public Text agihit;
    public Text agimiss;

    public Text intmatk;
    public Text intmdef;
    public Text intmp;

    public Text dexhp;
    public Text dexdef;

    public Text reshp;
    public Text resmdef;
    public Text resres;

    void Awake()
    {
        instance = this;
    }

    public void renewab()
    {
        // Nothing is recomputed while the strength growth is zero, for example before renewaa has
        // loaded a nonzero value.
        if (力量每級成長 != 0)
        {
            try
            {
                // Level and allocated points are read fresh on each call, so renewab alone can
                // refresh the panel once the coefficients are loaded.
                level = CognitoSyncManagerSample.instance.mainlevel;
                配點力量 = CognitoSyncManagerSample.instance.mainstr;
                配點敏捷 = CognitoSyncManagerSample.instance.mainagi;
                配點精神 = CognitoSyncManagerSample.instance.mainint;
                配點體力 = CognitoSyncManagerSample.instance.maindex;
                配點耐性 = CognitoSyncManagerSample.instance.mainres;

                // Each stat follows (start + allocated + growth × (level − 1)) × coefficient +
                // equipment; e.g. start 10, allocated 5, growth 2, level 11 gives 35, × 3 = 105,
                // plus 20 equipment = 125.
                物理攻擊力A = (初始力量 + 配點力量 + 力量每級成長 * (level - 1)) * 力量每級物功 + 裝備物理攻擊力;
                // Allocated strength and vitality points both add to physical defence.
                物理防禦力A = (初始體力 + 配點體力 + 體力每級成長 * (level - 1)) * 體力每級物防
                    + (初始力量 + 配點力量 + 力量每級成長 * (level - 1)) * 力量每級物防 + 裝備物理防禦力;
                // Damage reduction is def / (def + 500) as a percentage. For example, 500 defence
                // gives 50% and 1500 gives 75%. It approaches 100 but never reaches it, so the cap
                // of 90 only applies from 4500 defence upward. The float 500f keeps the division
                // from truncating to zero.
                float 減傷比 = (物理防禦力A / (物理防禦力A + 500f)) * 100;
                if (減傷比 > 90) { 減傷比 = 90; }
                // Rounded up for display, so 100 defence (16.67%) shows as 17.
                string 減傷比顯 = Mathf.CeilToInt(減傷比).ToString();

                // Vitality and resistance both add to HP.
                血量A = (初始體力 + 配點體力 + 體力每級成長 * (level - 1)) * 體力每級血量
                    + (初始耐性 + 配點耐性 + 耐性每級成長 * (level - 1)) * 耐性每級血量 + 裝備血量;
                print(初始耐性);
                print(耐性每級成長);
                print(耐性每級血量);
                print((初始耐性 + 耐性每級成長 * (level - 1)) * 耐性每級血量);
                // Penetration comes only from equipment and is displayed as a percentage.
                物理穿透力A = 裝備物理穿透力;
                精神攻擊力A = (初始精神 + 配點精神 + 精神每級成長 * (level - 1)) * 精神每級精攻 + 裝備精神攻擊力;
                // Allocated spirit and resistance points both add to magic defence.
                精神防禦力A = (初始精神 + 配點精神 + 精神每級成長 * (level - 1)) * 精神每級精防
                    + (初始耐性 + 配點耐性 + 耐性每級成長 * (level - 1)) * 耐性每級精防 + 裝備精神防禦力;
                // Same curve, 90 cap and round-up as the physical reduction.
                float 精防減傷比 = (精神防禦力A / (精神防禦力A + 500f)) * 100;
                if (精防減傷比 > 90) { 精防減傷比 = 90; }
                string 精防減傷比顯 = Mathf.CeilToInt(精防減傷比).ToString();
                精神穿透力A = 裝備精神穿透力;
                格鬥值A = (初始力量 + 配點力量 + 力量每級成長 * (level - 1)) * 力量每級格鬥值 + 裝備格鬥值;
                射擊值A = (初始敏捷 + 配點敏捷 + 敏捷每級成長 * (level - 1)) * 敏捷每級射擊值 + 裝備射擊值;
                氣力值A = (初始精神 + 配點精神 + 精神每級成長 * (level - 1)) * 精神每級氣力值 + 裝備氣力值;
                致命暴擊率A = (初始敏捷 + 配點敏捷 + 敏捷每級成長 * (level - 1)) * 敏捷每級暴率 + 裝備致命暴擊率;
                // Crit rate uses the same r / (r + 500) curve; e.g. 100 gives 16.7%.
                float 暴擊率 = 致命暴擊率A / (致命暴擊率A + 500f) * 100f;

                // Clamped to 5–75%, so even 0 shows 5% and anything from 1500 up shows 75%.
                if (暴擊率 > 75)
                {
                    暴擊率 = 75;
                }
                else if (暴擊率 < 5)
                {
                    暴擊率 = 5;
                }

                致命暴擊傷害A = (初始力量 + 配點力量 + 力量每級成長 * (level - 1)) * 力量每級暴傷 + 裝備致命暴擊傷害;
                // Raw crit damage is capped at 1250, integer-divided by 5, then 150 is added; e.g.
                // 600 → 120 → 270%, and the maximum is 1250 → 250 → 400%.
                if (致命暴擊傷害A > 1250)
                {
                    致命暴擊傷害A = 1250;
                }
                致命暴擊傷害A = 致命暴擊傷害A / 5;
                致命暴擊傷害A = 致命暴擊傷害A + 150;
                攻速A = (初始敏捷 + 配點敏捷 + 敏捷每級成長 * (level - 1)) * 敏捷每級攻速 + 裝備攻速;
                // Interval in frames-like units shrinks from 120 at 0 speed; e.g. 500 gives 60.
                float 攻擊間隔 = 120f * (1000f - 攻速A) / 1000f;
                // The floor of 30 is reached at 750 speed and also catches speeds above 1000 that
                // would make the interval negative.
                if (攻擊間隔 < 30) { 攻擊間隔 = 30; }
                // Converted to attacks per second: 120 → 0.5, 60 → 1.0, 30 → 2.0 at most.
                攻擊間隔 = 60f / 攻擊間隔;
                命中率A = (初始敏捷 + 配點敏捷 + 敏捷每級成長 * (level - 1)) * 敏捷每級命中 + 裝備命中率;
                迴避率A = (初始敏捷 + 配點敏捷 + 敏捷每級成長 * (level - 1)) * 敏捷每級閃避 + 裝備迴避率;
                抗性A = (初始耐性 + 配點耐性 + 耐性每級成長 * (level - 1)) * 耐性每級抗性 + 裝備抗性;

                // Texts are written only after all values are computed, so an exception above
                // leaves the previous texts shown.
                血量.text = 血量A + "";
                物理攻擊力.text = 物理攻擊力A + "";
                物理防禦力.text = 物理防禦力A + " 减伤:" + 減傷比顯 + "%";
                物理穿透力.text = 物理穿透力A + "%";
                精神攻擊力.text = 精神攻擊力A + "";
                精神防禦力.text = 精神防禦力A + " 减伤:" + 精防減傷比顯 + "%";
                精神穿透力.text = 精神穿透力A + "%";
                格鬥值.text = 格鬥值A + "";
                射擊值.text = 射擊值A + "";
                氣力值.text = 氣力值A + "";
                致命暴擊率.text = 暴擊率.ToString("0.0")+ "%";
                致命暴擊傷害.text = 致命暴擊傷害A + "%";
                攻速.text = 攻擊間隔.ToString("0.0")+ "次/秒";
                命中率.text = 命中率A + "";
                迴避率.text = 迴避率A + "";
                抗性.text = 抗性A + "";

            }
            catch (System.Exception e)
            { 
                // Exceptions are logged instead of propagating to the caller.
                Debug.LogError(e);
            }
        }
    }

    public void renewaa()
    {
        // Every lookup matches on 角色ID, so it must be set before this runs.
        初始力量 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Lv1str;
        力量每級成長 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Perlvstr;
        力量每級物功 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Stratk;
        stratk.text = 力量每級物功 + ""; 
        力量每級物防 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Strdef;
        strdef.text = 力量每級物防 + "";
        力量每級格鬥值 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Strfight;
        strfight.text = 力量每級格鬥值 + "";
        力量每級暴傷 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Strcridmg;
        // Shown divided by 5 to match the /5 scaling in renewab; e.g. 3 shows as 0.6%.
        strcridmg.text = (力量每級暴傷 / 5f).ToString("0.0") + "%";

        初始敏捷 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Lv1agi;
        敏捷每級成長 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Perlvagi;
        敏捷每級射擊值 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Agishoot;
        agishoot.text = 敏捷每級射擊值 + "";
        敏捷每級暴率 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Agicri;
        agicri.text = 敏捷每級暴率 + "";
        敏捷每級攻速 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Agiatksp;
        agiatksp.text = 敏捷每級攻速 + "";
        敏捷每級命中 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Agihit;
        agihit.text = 敏捷每級命中 + "";
        敏捷每級閃避 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Agimiss;
        agimiss.text = 敏捷每級閃避 + "";

        初始精神 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Lv1int;
        精神每級成長 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Perlvint;
        精神每級精攻 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Intmatk;
        intmatk.text = 精神每級精攻 + "";
        精神每級精防 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Intmdef;
        intmdef.text = 精神每級精防 + "";
        精神每級氣力值 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Intmp;
        intmp.text = 精神每級氣力值 + "";

        初始體力 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Lv1dex;
        體力每級成長 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Perlvdex;
        體力每級血量 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Dexhp;
        dexhp.text = 體力每級血量 + "";
        體力每級物防 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Dexdef;
        dexdef.text = 體力每級物防 + "";

        初始耐性 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Lv1res;
        耐性每級成長 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Perlvres;
        耐性每級血量 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Reshp;
        reshp.text = 耐性每級血量 + "";
        耐性每級精防 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Resmdef;
        resmdef.text = 耐性每級精防 + "";
        耐性每級抗性 = GameMain.Instance.Chac_Data.Find(row => row.ID == 角色ID).Resres;
        resres.text = 耐性每級抗性 + "";

        // Recomputes the totals with the newly loaded coefficients.
        renewab();
    }

    void Start()
    {
        // Set first because renewaa's lookups depend on it.
        角色ID = CognitoSyncManagerSample.instance.mainid;
        renewaa();
    }

}
