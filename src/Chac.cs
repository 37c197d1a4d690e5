/*
 * A ScriptableObject asset holding character rows in the serialized dataArray, with the sheet and
 * worksheet names kept as hidden serialized strings.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class Chac : ScriptableObject
{
	public ChacData[] dataArray;
	public List<ChacData> ChacDataList;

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
		// A missing array becomes an empty one, so ChacDataList is never null after OnEnable.
		if (dataArray == null)
		{
			dataArray = new ChacData[0];
		}
		ChacDataList = new List<ChacData>(dataArray);
	}
}
