/*
 * Defines value types for game data and a per-player state record (position, facing, actions,
 * weapon, shots, health), plus mtest, whose static fields share the language table and the UI,
 * multiplayer and level scripts.
 */
using UnityEngine;
using System.Xml.Serialization;

internal class EmptyHelper
{
}

public struct GameData
{
	public pFirmData[] FD;
}
public struct Lang
{
	/// <summary>
	/// XmlSerializer cannot handle multidimensional arrays, so w is left out of XML.
	/// </summary>
	[XmlIgnore] public string [,,]w;
}
public struct Lngs
{
    public enum lngs 
	{
		eng = 0, ru, it, es, po, fr, de, ch, co, ya, ta
	}
}
public struct UsrData
{
public enum tme {no,step_l,step_r,around_l,around_r,forw,back,stop,dead,shoot}
public float timest;
public int nfirm;
public string name;
public int rating;
public Vector3 pos;
public Vector3 eulerA;
public tme[] tp;
public int weap_id;
public int enemy_weap;
public Vector3 sht_start_pos;
public Vector3 sht_end_pos;
public Vector3[] zom;
public int health;    
};

public struct pFirmData
{
    public string f;
    public UsrData usrdata;
}

public static class mtest
{
    public static Lang L  = new Lang();
    public static UI_shooter ui;
    public static multigame_shooter ml;
    public static levels lev;
};
