/*
 * Holds one skill row as a plain serializable class: strings, ints and floats, each in a private
 * field serialized by Unity and exposed through a public property that only reads or writes it.
 * Skill keeps these rows, DataPool loads that asset and GameMain holds its list, so all share the
 * same objects.
 */
using System;
using UnityEngine;

[Serializable]
public class SkillData
{
	// Fields
	[SerializeField]
	private string prefabname;

	[SerializeField]
	private string skillname;

	/// <summary>
	/// chactype is a free string; this class does not tie it to ChacData.Type or any other value,
	/// so any matching is left to the reader.
	/// </summary>
	[SerializeField]
	private string chactype;

	/// <summary>
	/// requirelv and requirevalue are ints stored beside the string requiretype; nothing here
	/// compares them with a character's values.
	/// </summary>
	[SerializeField]
	private int requirelv;

	[SerializeField]
	private string requiretype;

	[SerializeField]
	private int requirevalue;

	[SerializeField]
	private string des;

	[SerializeField]
	private string target;

	[SerializeField]
	private string dmgtype;

	[SerializeField]
	private int range;

	[SerializeField]
	private int hits;

	/// <summary>
	/// dmgtimes, animationtime, effecttime and keepintime are floats, so they keep fractions such
	/// as 1.5, while range, hits, cd and cost are ints and hold whole numbers only.
	/// </summary>
	[SerializeField]
	private float dmgtimes;

	[SerializeField]
	private float animationtime;

	[SerializeField]
	private float effecttime;

	[SerializeField]
	private float keepintime;

	[SerializeField]
	private int cd;

	[SerializeField]
	private int cost;

	// Properties

    [ExposeProperty]
    public string Prefabname
    {
        // Getters return the value as stored; a row made in code with new SkillData() reads null
        // for its strings and zero for its numbers until set.
        get
        {
            return this.prefabname;
        }
        // Setters assign with no check, so a negative cd or cost passes through unchanged.
        set
        {
            this.prefabname = value;
        }
    }

    [ExposeProperty]
    public string Skillname
    {
        get
        {
            return this.skillname;
        }
        set
        {
            this.skillname = value;
        }
    }

    [ExposeProperty]
    public string Chactype
    {
        get
        {
            return this.chactype;
        }
        set
        {
            this.chactype = value;
        }
    }

    [ExposeProperty]
    public int Requirelv
    {
        get
        {
            return this.requirelv;
        }
        set
        {
            this.requirelv = value;
        }
    }

    [ExposeProperty]
    public string Requiretype
    {
        get
        {
            return this.requiretype;
        }
        set
        {
            this.requiretype = value;
        }
    }

    [ExposeProperty]
    public int Requirevalue
    {
        get
        {
            return this.requirevalue;
        }
        set
        {
            this.requirevalue = value;
        }
    }

    [ExposeProperty]
    public string Des
    {
        get
        {
            return this.des;
        }
        set
        {
            this.des = value;
        }
    }

    [ExposeProperty]
    public string Target
    {
        get
        {
            return this.target;
        }
        set
        {
            this.target = value;
        }
    }

    [ExposeProperty]
    public string Dmgtype
    {
        get
        {
            return this.dmgtype;
        }
        set
        {
            this.dmgtype = value;
        }
    }

    [ExposeProperty]
    public int Range
    {
        get
        {
            return this.range;
        }
        set
        {
            this.range = value;
        }
    }

    [ExposeProperty]
    public int Hits
    {
        get
        {
            return this.hits;
        }
        set
        {
            this.hits = value;
        }
    }

    [ExposeProperty]
    public float Dmgtimes
    {
        get
        {
            return this.dmgtimes;
        }
        set
        {
            this.dmgtimes = value;
        }
    }

    [ExposeProperty]
    public float Animationtime
    {
        get
        {
            return this.animationtime;
        }
        set
        {
            this.animationtime = value;
        }
    }

    [ExposeProperty]
    public float Effecttime
    {
        get
        {
            return this.effecttime;
        }
        set
        {
            this.effecttime = value;
        }
    }

    [ExposeProperty]
    public float Keepintime
    {
        get
        {
            return this.keepintime;
        }
        set
        {
            this.keepintime = value;
        }
    }

    /// <summary>
    /// The property CD differs in case from the field cd; Unity keys stored data on the field name,
    /// so the property can be renamed without touching assets.
    /// </summary>
    [ExposeProperty]
    public int CD
    {
        get
        {
            return this.cd;
        }
        set
        {
            this.cd = value;
        }
    }

    [ExposeProperty]
    public int Cost
    {
        get
        {
            return this.cost;
        }
        set
        {
            this.cost = value;
        }
    }

}
