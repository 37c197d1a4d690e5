/*
 * A ScriptableObject asset holding skill rows in dataArray and the sheet and worksheet names as
 * hidden serialized strings.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class Skill : ScriptableObject
{
	public SkillData[] dataArray;
	public List<SkillData> SkillDataList;

	#region cache

	[HideInInspector][SerializeField]
	public string sheetName="";

    [ExposeProperty]
    public string SheetName { get { return sheetName; } set { sheetName = value; } }

    [HideInInspector][SerializeField]
	public string worksheetName="";

    [ExposeProperty]
    public string WorksheetName { get { return worksheetName; } set { worksheetName = value;} }

	#endregion


	void OnEnable()
	{
		if (dataArray == null)
		{
			dataArray = new SkillData[0];
		}
		// The new list copies the array's references, so adding to it leaves dataArray unchanged
		// while edits to a row show in both.
		SkillDataList = new List<SkillData>(dataArray);
	}
}
