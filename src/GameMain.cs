/*
 * Sets a static Instance on Awake, then on Start loads the data pool and keeps the character and
 * skill lists from it.
 */
using System.Collections.Generic;
using UnityEngine;

public class GameMain:MonoBehaviour {
    #region PublicField

    public static GameMain Instance
    {
        get;
        set;
    }
    public List<ChacData> Chac_Data;
    public List<SkillData> Skill_Data;
    #endregion

    #region UnityEvent
    private void Awake()
    {
        Instance = this;
    }

    private void Start()
    {
        DataPool.f_InitPool();
        // These are the assets' own lists, not copies.
        Chac_Data = DataPool.m_ChacDT.ChacDataList;
        Skill_Data = DataPool.m_SkillDT.SkillDataList;
    }
    #endregion
}
