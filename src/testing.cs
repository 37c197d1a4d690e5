/*
 * Spawns the 龍卷風 skill prefab for the object tagged friend, aiming it at that object's target and
 * setting its animation speed.
 */
using UnityEngine;

public class testing : MonoBehaviour {
    public void ss()
    {
        status sta = GameObject.FindGameObjectWithTag("friend").GetComponent<status>();
        skill cast = (Instantiate(Resources.Load("skill/龍卷風")) as GameObject).GetComponent<skill>();
        cast.player = sta;
        cast.Target = sta.targetstatus;
        cast.技能動畫速度 = 60f / sta.attackspeedmax + sta.speedfix;
    }
}
