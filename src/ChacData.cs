/*
 * Holds one character row as a plain serializable class: a string id and type followed by int
 * values, each kept in a private field that Unity serializes because of SerializeField and reached
 * through a public property of the same name. Chac stores these rows in dataArray and
 * ChacDataList, DataPool loads that asset and GameMain keeps its list, so all of them point at the
 * same row objects rather than copies.
 */
using System;
using UnityEngine;

[Serializable]
public class ChacData
{
	// Fields

	[SerializeField]
	private string id;

	/// <summary>
	/// Like id, type is a free string with no fixed set of values checked here; a row made in code
	/// with new ChacData() has null strings and zero ints until its setters run.
	/// </summary>
	[SerializeField]
	private string type;

	/// <summary>
	/// The int fields come in five groups marked by str, agi, int, dex and res, each opening with
	/// an lv1 field and a perlv field; this class never combines them, so any arithmetic on them is
	/// done by whatever reads the properties.
	/// </summary>
	[SerializeField]
	private int lv1str;

	[SerializeField]
	private int perlvstr;

	[SerializeField]
	private int stratk;

	[SerializeField]
	private int strdef;

	[SerializeField]
	private int strfight;

	[SerializeField]
	private int strcridmg;

	[SerializeField]
	private int lv1agi;

	[SerializeField]
	private int perlvagi;

	[SerializeField]
	private int agishoot;

	[SerializeField]
	private int agicri;

	[SerializeField]
	private int agiatksp;

	[SerializeField]
	private int agihit;

	[SerializeField]
	private int agimiss;

	[SerializeField]
	private int lv1int;

	[SerializeField]
	private int perlvint;

	[SerializeField]
	private int intmatk;

	[SerializeField]
	private int intmdef;

	[SerializeField]
	private int intmp;

	[SerializeField]
	private int lv1dex;

	[SerializeField]
	private int perlvdex;

	[SerializeField]
	private int dexhp;

	[SerializeField]
	private int dexdef;

	[SerializeField]
	private int lv1res;

	[SerializeField]
	private int perlvres;

	[SerializeField]
	private int reshp;

	[SerializeField]
	private int resmdef;

	/// <summary>
	/// Unity stores each serialized value under its field name, so renaming one of these private
	/// fields drops its stored value from existing assets, while renaming a property leaves stored
	/// data alone.
	/// </summary>
	[SerializeField]
	private int resres;

	// Properties

    [ExposeProperty]
    public string ID
    {
        // ID hands back the stored string as is; nothing keeps ids unique across rows, so a lookup
        // has to scan the list and choose what to do on a duplicate or a miss.
        get
        {
            return this.id;
        }
        // Every setter assigns directly with no range check or clamping, so a negative or
        // oversized value reaches every reader unchanged.
        set
        {
            this.id = value;
        }
    }

    [ExposeProperty]
    public string Type
    {
        get
        {
            return this.type;
        }
        set
        {
            this.type = value;
        }
    }

    /// <summary>
    /// Rows are class instances shared by reference, so a value set here at runtime shows up at
    /// once in Chac.dataArray, ChacDataList and GameMain.Chac_Data.
    /// </summary>
    [ExposeProperty]
    public int Lv1str
    {
        get
        {
            return this.lv1str;
        }
        set
        {
            this.lv1str = value;
        }
    }

    [ExposeProperty]
    public int Perlvstr
    {
        get
        {
            return this.perlvstr;
        }
        set
        {
            this.perlvstr = value;
        }
    }

    [ExposeProperty]
    public int Stratk
    {
        get
        {
            return this.stratk;
        }
        set
        {
            this.stratk = value;
        }
    }

    [ExposeProperty]
    public int Strdef
    {
        get
        {
            return this.strdef;
        }
        set
        {
            this.strdef = value;
        }
    }

    [ExposeProperty]
    public int Strfight
    {
        get
        {
            return this.strfight;
        }
        set
        {
            this.strfight = value;
        }
    }

    [ExposeProperty]
    public int Strcridmg
    {
        get
        {
            return this.strcridmg;
        }
        set
        {
            this.strcridmg = value;
        }
    }

    /// <summary>
    /// Each property only forwards to its field, so reading or writing it has no side effects
    /// beyond the field itself.
    /// </summary>
    [ExposeProperty]
    public int Lv1agi
    {
        get
        {
            return this.lv1agi;
        }
        set
        {
            this.lv1agi = value;
        }
    }

    [ExposeProperty]
    public int Perlvagi
    {
        get
        {
            return this.perlvagi;
        }
        set
        {
            this.perlvagi = value;
        }
    }

    [ExposeProperty]
    public int Agishoot
    {
        get
        {
            return this.agishoot;
        }
        set
        {
            this.agishoot = value;
        }
    }

    [ExposeProperty]
    public int Agicri
    {
        get
        {
            return this.agicri;
        }
        set
        {
            this.agicri = value;
        }
    }

    [ExposeProperty]
    public int Agiatksp
    {
        get
        {
            return this.agiatksp;
        }
        set
        {
            this.agiatksp = value;
        }
    }

    [ExposeProperty]
    public int Agihit
    {
        get
        {
            return this.agihit;
        }
        set
        {
            this.agihit = value;
        }
    }

    [ExposeProperty]
    public int Agimiss
    {
        get
        {
            return this.agimiss;
        }
        set
        {
            this.agimiss = value;
        }
    }

    [ExposeProperty]
    public int Lv1int
    {
        get
        {
            return this.lv1int;
        }
        set
        {
            this.lv1int = value;
        }
    }

    [ExposeProperty]
    public int Perlvint
    {
        get
        {
            return this.perlvint;
        }
        set
        {
            this.perlvint = value;
        }
    }

    [ExposeProperty]
    public int Intmatk
    {
        get
        {
            return this.intmatk;
        }
        set
        {
            this.intmatk = value;
        }
    }

    [ExposeProperty]
    public int Intmdef
    {
        get
        {
            return this.intmdef;
        }
        set
        {
            this.intmdef = value;
        }
    }

    [ExposeProperty]
    public int Intmp
    {
        get
        {
            return this.intmp;
        }
        set
        {
            this.intmp = value;
        }
    }

    [ExposeProperty]
    public int Lv1dex
    {
        get
        {
            return this.lv1dex;
        }
        set
        {
            this.lv1dex = value;
        }
    }

    [ExposeProperty]
    public int Perlvdex
    {
        get
        {
            return this.perlvdex;
        }
        set
        {
            this.perlvdex = value;
        }
    }

    [ExposeProperty]
    public int Dexhp
    {
        get
        {
            return this.dexhp;
        }
        set
        {
            this.dexhp = value;
        }
    }

    [ExposeProperty]
    public int Dexdef
    {
        get
        {
            return this.dexdef;
        }
        set
        {
            this.dexdef = value;
        }
    }

    /// <summary>
    /// The res group ends the row; a new stat needs both a private field marked SerializeField and
    /// a matching property, since a private field without the attribute is not saved in the asset.
    /// </summary>
    [ExposeProperty]
    public int Lv1res
    {
        get
        {
            return this.lv1res;
        }
        set
        {
            this.lv1res = value;
        }
    }

    [ExposeProperty]
    public int Perlvres
    {
        get
        {
            return this.perlvres;
        }
        set
        {
            this.perlvres = value;
        }
    }

    [ExposeProperty]
    public int Reshp
    {
        get
        {
            return this.reshp;
        }
        set
        {
            this.reshp = value;
        }
    }

    [ExposeProperty]
    public int Resmdef
    {
        get
        {
            return this.resmdef;
        }
        set
        {
            this.resmdef = value;
        }
    }

    [ExposeProperty]
    public int Resres
    {
        get
        {
            return this.resres;
        }
        set
        {
            this.resres = value;
        }
    }

}
