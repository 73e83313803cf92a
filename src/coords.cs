/*
 * Picks random spawn points along 30 horizontal segments stored in col; coords.Start must be
 * called before any getter, because it allocates and fills the table. GetEnemyCoords and
 * GetPlayerCoords both redraw the segment until no Enemy's move component claims it, and only the
 * enemy version then records its claim.
 */
using UnityEngine;

public static class coords {
	
	public static int [,,] c;
	/// <summary>
	/// Each entry holds x1, z1, x2, z2, and all of indexes 0 to 29 are filled.
	/// </summary>
	public static Vector4[] col;
	public static void Start () {
		c = new int[100,1,1];
		col = new Vector4[100];
		//x1,z1,x2,z2;
		col[0] = new Vector4(268f, 207f, 291f, 209f);
		col[1] = new Vector4(268f, 217.2f, 315f, 217.2f);
		col[2] = new Vector4(160f, 148f, 220f, 148f);
		col[3] = new Vector4(208f, 157f, 218f, 157f);
		col[4] = new Vector4(160f, 157f, 172f, 157f);
		col[5] = new Vector4(160f, 173f, 173f, 173f);
		col[6] = new Vector4(160f, 181.4f, 173f, 181.4f);
		col[7] = new Vector4(160f, 208f, 173f, 208f);
		col[8] = new Vector4(160f, 244.5f, 195f, 244.5f);
		col[9] = new Vector4(160f, 253f, 195f, 253f);
		col[10] = new Vector4(160f, 340f, 185f, 340f);
		col[29] = new Vector4(198f, 325f, 220f, 325f);
		col[11] = new Vector4(195f, 316f, 208f, 316f);
		col[12] = new Vector4(220f, 289.8f, 261f, 289.8f);
		col[13] = new Vector4(210f, 280f, 255f, 280f);
		col[14] = new Vector4(210f, 253f, 258f, 253f);
		col[15] = new Vector4(210f, 244.5f, 258f, 244.5f);
		col[16] = new Vector4(210f, 217.2f, 258f, 217.2f);
		col[17] = new Vector4(210f, 208.6f, 258f, 208.6f);
		col[18] = new Vector4(210f, 181.4f, 258f, 181.4f);
		col[19] = new Vector4(268f, 208.8f, 317f, 208.8f);
		col[20] = new Vector4(268f, 244.5f, 317f, 244.5f);
		col[21] = new Vector4(268f, 253f, 317f, 253f);
		col[22] = new Vector4(268f, 268.8f, 317f, 268.8f);
		col[23] = new Vector4(294.4f, 268.6f, 317f, 268.6f);
		col[24] = new Vector4(230f, 349f, 317f, 349f);
		col[25] = new Vector4(329f, 268.6f, 357.1f, 268.6f);
		col[26] = new Vector4(329f, 268.6f, 357.1f, 268.6f);
		col[27] = new Vector4(329f, 241f, 357.1f, 241f);
		col[28] = new Vector4(329f, 232.7f, 357.1f, 232.7f);
	}
	public static Vector3 GetCoords() {
		Vector3 v;
		// The integer range excludes 30, so i covers 0 to 29; x and z are drawn as whole numbers,
		// so col[0] gives x from 268 to 290 and z of 207 or 208.
		int i = Random.Range(0,30);
		v.x = Random.Range((int)col[i].x,(int)col[i].z);
		v.y = 0.33f;
		v.z = Random.Range((int)col[i].y,(int)col[i].w);
		
		return v;
	}
	public static void GetEnemyCoords(GameObject g) {
		Vector3 v;
		bool f = false;
		int i = 0;
		// Keeps drawing until no Enemy holds index i, so at least one of the 30 must be free for
		// this loop to end.
		while (!f) {
		 i = Random.Range(0,30);
		f = false;
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
			if (enemy.GetComponent<move>().coords_int == i) f = true;
		};
		if (f) f = false; else f = true;
		}
		// Claims the segment before placing the enemy, so later draws skip it; the position is set
		// on the parent transform.
		g.GetComponent<move>().SetCoordsInt(i);
		v.x = Random.Range((int)col[i].x,(int)col[i].z);
		v.y = 0.33f;
		v.z = Random.Range((int)col[i].y,(int)col[i].w);

		g.transform.parent.transform.position = v;
	}
	/// <summary>
	/// Avoids segments held by enemies but does not claim one, so repeated calls may pick the same
	/// segment.
	/// </summary>
	public static Vector3 GetPlayerCoords() {
		Vector3 v;
		bool f = false;
		int i = 0;
		while (!f) {
		 i = Random.Range(0,30);
		f = false;
		foreach (GameObject enemy in GameObject.FindGameObjectsWithTag("Enemy")) {
			if (enemy.GetComponent<move>().coords_int == i) f = true;
		};
		if (f) f = false; else f = true;
		}
		v.x = Random.Range((int)col[i].x,(int)col[i].z);
		v.y = 0.33f;
		v.z = Random.Range((int)col[i].y,(int)col[i].w);
		
		return v;
		
	}
}
