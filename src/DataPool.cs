/// <summary>
/// Static holder for the character and skill assets; f_InitPool loads them from Resources, leaving
/// a field null if its asset is missing.
/// </summary>
public class DataPool  {

    #region PublicField

    public static Chac m_ChacDT;
    public static Skill m_SkillDT;
    #endregion

    #region Function
    public static void f_InitPool()
    {
        m_ChacDT = UnityEngine.Resources.Load<Chac>("ExcelData/ChacDTDT");
        m_SkillDT = UnityEngine.Resources.Load<Skill>("ExcelData/SkillDTDT");
    }
    #endregion
}
