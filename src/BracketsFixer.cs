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
	[XmlIgnore] public string [,,]w;
	// w as nested arrays: XmlSerializer can't write a multidimensional array.
	public string[][][] table {
		get {
			if (w == null) return null;
			string[][][] t = new string[w.GetLength(0)][][];
			for(int i = 0; i < t.Length; i++) {
				t[i] = new string[w.GetLength(1)][];
				for(int j = 0; j < t[i].Length; j++) {
					t[i][j] = new string[w.GetLength(2)];
					for(int k = 0; k < t[i][j].Length; k++) t[i][j][k] = w[i,j,k];
				}
			}
			return t;
		}
		set {
			w = new string[value.Length, value[0].Length, value[0][0].Length];
			for(int i = 0; i < value.Length; i++) for(int j = 0; j < value[i].Length; j++) for(int k = 0; k < value[i][j].Length; k++) w[i,j,k] = value[i][j][k];
		}
	}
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
