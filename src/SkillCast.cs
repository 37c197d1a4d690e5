/*
 * Drives one multi-hit skill effect. Start places it on the caster or on the target and starts the
 * caster's animation. Update then deals a hit each time the next delay in 段數和間距 has passed, and
 * removes the effect when its lifetime ends. Every duration is divided by 技能動畫速度, so animation,
 * hits and lifetime scale together; player and Target must be set before Start runs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class skill : MonoBehaviour
{
    [HideInInspector]
    public status player;

    [HideInInspector]
    public status Target;

    [HideInInspector]
    public float 技能動畫速度;

    public string skillname;

    [HideInInspector]
    public float destroycurtime;

    [Header("人手設定")]
    public int 技能基本傷害;

    /// <summary>
    /// One entry per hit; 段數和基本傷害加成 and 段數和命中加成 are read with the same hit index, so they need at
    /// least as many entries as this array.
    /// </summary>
    public float[] 段數和間距;
    public float[] 段數和基本傷害加成;
    public int[] 段數和命中加成;

    public string 角色技能動作名字;

    public float 技能動作總時間;

    public float 自我消滅特效時間;

    [Header("選否代表在對手身上產生")]
    public bool 自我中心發動;

    [Header("可以3種都計算")]
    public bool 射擊值加成;

    [Header("可以3種都計算")]
    public bool 格鬥值加成;

    [Header("可以3種都計算")]
    public bool 氣力值加成;

    [Header("如果是精神傷害則選否")]
    public bool 物理傷害;

    private int times;
    private int curtimes;
    private float 技能間距CD時間;

    private void Start()
    {
        times = 段數和間距.Length; //1次技能共打幾段
        if (自我中心發動)
        {
            transform.position = player.transform.position;
        }
        else
        {
            transform.position = Target.transform.position;
        }
        playani();

        // The lifetime outlasts the animation by 0.2 seconds: 技能動作總時間 1.5 at speed 3 gives 0.7.
        自我消滅特效時間 = (技能動作總時間 / 技能動畫速度) + 0.2f;
    }

    private void Update()
    {
        if (destroycurtime > 自我消滅特效時間)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            destroycurtime += Time.deltaTime;
        }

        if (player && Target)
        {
            actualrun();
        }
    }

    private void actualrun()
    {
        if (curtimes + 1 <= times)
        {
            // Delays count from the previous hit because the timer resets to zero: with delays
            // {0.2, 0.5} at speed 2, hits land just after 0.1 s and then 0.25 s later.
            if (技能間距CD時間 > 段數和間距[curtimes] / 技能動畫速度)
            {
                技能間距CD時間 = 0;
                runskilldmg(curtimes);
                curtimes += 1;
            }
            else
            {
                技能間距CD時間 += Time.deltaTime;
            }
        }
    }

    private void runskilldmg(int hit)
    {
        int value = 0;
        if (物理傷害)
        {
            value = player.物理攻擊力;
        }
        else
        {
            value = player.精神攻擊力;
        }
        // Example: 技能基本傷害 10, attack 25 and bonus 1.5 give ceil(47.5) = 48.
        int finaldmg = Mathf.CeilToInt(技能基本傷害 + (value * 段數和基本傷害加成[hit]));//算最終傷害

        player.skillattack(Target, finaldmg, 格鬥值加成, 射擊值加成, 氣力值加成, 物理傷害,段數和命中加成[hit]);//開始攻擊
    }

    public void playani()
    {
        player.isready = false;
        player.GetComponentInChildren<Animator>().speed = 技能動畫速度;
        player.GetComponentInChildren<Animator>().Play(角色技能動作名字);
        StartCoroutine(playskillanimation(技能動作總時間 / 技能動畫速度));
    }

    private IEnumerator playskillanimation(float anitime)
    {
        yield return new WaitForSeconds(anitime);
        finishani();
    }

    private void finishani()
    {
        if (player)
        {
            player.isready = true;
            player.GetComponentInChildren<Animator>().Play("Idle");
        }
    }
}
