/*
 * Builds and advances the shooter's levels. Start fills a per-level table of armed enemies and
 * makes sure a saved level exists. LoadLevel clones the enemy and medic templates, arms a
 * level-dependent number of the clones using skins from that table, and gives the rest random
 * unarmed skins. Update watches the Boss and, when the level ends, bumps the saved level, clears
 * the scene and calls LoadLevel again. LoadLevelMulti is the multiplayer variant, where every
 * clone is armed and deadtime0 values are short. Progress lives in PlayerPrefs keys such as
 * "level", and objects are found by tag, so templates tagged enemy_par and medic_par must exist in
 * the scene.
 */
using UnityEngine;

public partial class levels : MonoBehaviour {

	GameObject instance;
	/// <summary>
	/// Row r describes level r+1: each nonzero entry is a 1-based index into enemy_skins, and the
	/// first zero ends the row, so the row's length sets how many armed enemies spawn. Only rows 0
	/// to 7 are filled, matching the wrap back to level 1 after level 8 in Update.
	/// </summary>
	private int[,] type_enemy;
	//==================================
	string[] simple_skins = new string[]{"SimplePeople_BeachBabe_", 
	"SimplePeople_BusinessMan_",
	"SimplePeople_FireFighter_",
	"SimplePeople_Hobo_",
	"SimplePeople_HouseWife_",
	"SimplePeople_Pimp_",
	"SimplePeople_Punk_",
	"SimplePeople_RoadWorker_",
	"SimplePeople_StreetMan_",
	"SimplePeople_Trucker_",
	"SimplePeople_Waitress_"};

	/// <summary>
	/// Has one entry per name in skins, in the same order, because SetSkin indexes it with the same
	/// skin number.
	/// </summary>
	string[] multi_skins = new string[]{"SimplePeople_Robber_", 
	"SimplePeople_Police_", 
	"SimplePeople_Hobo_",
	"SimplePeople_Trucker_", 
	"SimplePeople_BusinessMan_",
	"SimplePeople_Punk_",
	"SimplePeople_StreetMan_",
	"SimplePeople_RoadWorker_",
	"SimplePeople_Pimp_",
	"SimplePeople_FireFighter_",
	"SimplePeople_Sheriff_",
	"SimplePeople_HouseWife_",
	"SimplePeople_RiotCop_",
	"SimplePeople_BeachBabe_",
	"SimplePeople_Prostitute_",
	"SimplePeople_Doctor_"};

	public string[] skins = new string[]{"robber",
		"police_man",
		"bomj",
		"trucker",
		"business_man",
		"punk",
		"street_man",
		"road_worker",
		"man_hat",
		"firefighter",
		"sheriff",
		"housewife",
		"swat",
		"girl",
		"prostitute",
		"doctor"};

	/// <summary>
	/// Looked up with a type_enemy value minus one, so value 1 picks the first entry and 7 picks
	/// the last.
	/// </summary>
	string[] enemy_skins = new string[]{"SimplePeople_Police_", 
		"SimplePeople_Sheriff_",
		"SimplePeople_RiotCop_",
		"SimplePeople_Robber_",
		"SimplePeople_Pimp_",
		"SimplePeople_BeachBabe_",
		"SimplePeople_BusinessMan_"};

	/// <summary>
	/// A body whose material name equals SimplePeople_&lt;entry&gt;_&lt;colour&gt; also gets its
	/// child mesh_&lt;entry&gt; switched on and given the same material. The test is an exact
	/// string comparison, so casing must match the material prefixes.
	/// </summary>
	string[] adit_skins = new string[]{
		"BusinessMan",
		"FireFighter",
		"Hobo",
		"Pimp",
		"Police",
		"Prostitute",
		"Punk",
		"RiotCop",
		"Roadworker",
		"Robber",
		"Sheriff",
		"StreetMan",
		"Trucker"};

	string[] anim_contr = new string[]{
		"SP_sexy",
		"Sp_smk2",
		"Sp_smk3",
		"SP_Smoking",
		"SP_stay"};
	
	/// <summary>
	/// Colour suffix appended to a skin prefix to form a material name in Resources, e.g.
	/// SimplePeople_Police_ plus Brown.
	/// </summary>
	string[] mat = new string[]{"Black",
		"White",
		"Brown"};

	/// <summary>
	/// Loaded from Resources/Skyboxes by LoadSkybox, where the chosen index also sets the light
	/// intensity.
	/// </summary>
	string[] skybox = new string[]{
		"DawnDusk Skybox",
		"Eerie Skybox",
		"Overcast1 Skybox",
		"StarryNight Skybox",
		"Sunny2 Skybox",
		"Sunny3 Skybox"
	};

	//==================================
	// Use this for initialization
	void Start () {
		// Registers this instance so other scripts can reach it through mtest.lev.
		mtest.lev = this;

		type_enemy = new int[20, 10];
		type_enemy [0, 0] = 4;
		type_enemy [0, 1] = 4;
		//=============
		type_enemy [1, 0] = 1;
		type_enemy [1, 1] = 1;
		//================
		type_enemy [2, 0] = 3;
		type_enemy [2, 1] = 1;
		type_enemy [2, 2] = 1;
		//================
		type_enemy [3, 0] = 4;
		type_enemy [3, 1] = 4;
		type_enemy [3, 2] = 4;
		//================
		type_enemy [4, 0] = 2;
		type_enemy [4, 1] = 2;
		type_enemy [4, 2] = 1;
		type_enemy [4, 3] = 1;
		//================
		type_enemy [5, 0] = 7;
		type_enemy [5, 1] = 1;
		type_enemy [5, 2] = 1;
		type_enemy [5, 3] = 3;
		//================
		type_enemy [6, 0] = 6;
		type_enemy [6, 1] = 4;
		type_enemy [6, 2] = 4;
		type_enemy [6, 3] = 1;
		//================
		type_enemy [7, 0] = 5;
		type_enemy [7, 1] = 4;
		type_enemy [7, 2] = 4;
		type_enemy [7, 3] = 1;
        // A missing key reads as 0, so a first run starts at level 1. LoadLevel indexes type_enemy
        // with level minus one, so the stored level must be at least 1.
        if (PlayerPrefs.GetInt("level") == 0)
        {
            PlayerPrefs.SetInt("level", 1);
        }
	}

	/// <summary>
	/// Sets deadtime0 to 100000 on every object currently tagged Enemy, including medics' children.
	/// LoadLevel calls it right after spawning.
	/// </summary>
	void SetDeadtimeSingle(){
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject g in enemies){
			g.GetComponent<human_movement>().deadtime0 = 100000f;
		}
	}

	
	public void LevelReset(){
		
		print ("LevelReset calling");
		
		// Each Enemy-tagged object is the first child of a cloned template, so its parent is found
		// by name and destroyed together with its children.
		if(GameObject.FindGameObjectsWithTag("Enemy").Length > 0){
			
			GameObject [] enemies = GameObject.FindGameObjectsWithTag("Enemy");
			
			foreach(GameObject g in enemies){
				
				GameObject p = GameObject.Find(g.transform.parent.name);
				
				// Immediate destruction keeps these clones out of the tag searches that LoadLevel
				// runs in the same frame; Destroy would only remove them at the end of the frame.
				Object.DestroyImmediate(p);
				
			}
		}
		
		// Moves the diver to the position coords gives, then adds a random yaw of 0 to 349
		// degrees.
		GameObject.Find("diver").transform.position = coords.GetPlayerCoords();
		
		GameObject.Find("diver").transform.localEulerAngles += new Vector3(0, Random.Range(0, 350), 0);
		
		// MONEY is reset to GOLD when GOLD is above 30, and to 30 otherwise; e.g. GOLD 50 gives 50
		// and GOLD 10 gives 30.
		if(PlayerPrefs.GetInt("GOLD") > 30){
			PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("GOLD"));
		}else{
			PlayerPrefs.SetInt("MONEY", 30);
		}
	}

	/// <summary>
	/// From level 3 on, picks one of the six skyboxes at random. Index 3 turns the directional
	/// light off, indices 0 to 2 set intensity 1, and indices 4 and 5 set 1.8. Levels 1 and 2 keep
	/// the current skybox and light.
	/// </summary>
	public void LoadSkybox(){
		if(PlayerPrefs.GetInt("level") > 2){
			int i = Random.Range(0, skybox.Length);
			if(i == 3){
				GameObject.Find("Directional light").GetComponent<Light>().intensity = 0f;
			}else if(i == 0 || i == 1 || i == 3 || i == 2){
				GameObject.Find("Directional light").GetComponent<Light>().intensity = 1f;
			}else{
				GameObject.Find("Directional light").GetComponent<Light>().intensity = 1.8f;
			}
			Material skyMa = Resources.Load("Skyboxes/"+skybox[i], typeof(Material)) as Material;
			RenderSettings.skybox = skyMa;
		}
	}

	public void LoadLevel(){

		LoadSkybox();

		// If no window is open, the level's texts are shown now; otherwise the start-of-level
		// display is queued through nextdisp.
		if(!mtest.ui.isWndActive()){
			mtest.ui.ShowMsg(mtest.L.w[mtest.ui.lngN, PlayerPrefs.GetInt("level"), 0], 
			                 mtest.L.w[mtest.ui.lngN, PlayerPrefs.GetInt("level"), 1],
			                 PlayerPrefs.GetInt("level").ToString());
		}else{
			mtest.ui.nextdisp = UI_shooter.dis.startlev;
		}
		
		// The base count is 8 clones, and the Graf flags raise it only when Graf1 is 1: Graf1
		// alone gives 10, Graf2 gives 12, and Graf3 gives 15. Graf3 overrides Graf2 because it is
		// checked last.
		int num_enemies = 8;
				
		if(PlayerPrefs.GetInt("Graf1") == 1){
			
			num_enemies = 10;
			
			if(PlayerPrefs.GetInt("Graf2") == 1){
				
				num_enemies = 12;
				
			}
			
			if(PlayerPrefs.GetInt("Graf3") == 1){
				
				num_enemies = 15;
				
			}
			
		}
		
		int num_medics = 2;
		
		int show_type = 0;
		
		// The number of standing people switched to statik false by the loop that runs after the
		// armed enemies are chosen.
		int count_show = 4;
		
		int n = 0;
		
		int m = 0;
		
		//=============
		for(int p=0; p<num_enemies; p++){
			// Each clone copies the first object tagged enemy_par and is named with its index and
			// the level. Only its first child, which carries human_movement, is tagged Enemy.
			instance = (GameObject)Object.Instantiate(GameObject.FindGameObjectWithTag("enemy_par"));
			instance.name = "Enemy "+p+" "+PlayerPrefs.GetInt("level");
			instance.transform.GetChild(0).tag = "Enemy";
		}
		for(int p=0; p<num_medics; p++){
			instance = (GameObject)Object.Instantiate(GameObject.FindGameObjectWithTag("medic_par"));
			instance.name = "Medic "+p+" "+PlayerPrefs.GetInt("level");
			instance.transform.GetChild(0).tag = "Enemy";
			// The medic root is retagged medic while its first child is tagged Enemy, so later
			// Enemy searches include medics and can tell them apart only by role.
			instance.tag = "medic";
			instance.GetComponent<medics>().Energy = Random.Range(15, 45);
			instance.GetComponent<medics>().recharge_time = Random.Range(15, 90);
			instance.transform.GetChild(0).GetComponent<human_movement>().role = "medic";
		}
		SetDeadtimeSingle();
		//=============
		while(type_enemy[PlayerPrefs.GetInt("level")-1, n] != 0){
			show_type ++;
			n++;
		}
		GameObject[] main_enemies = GameObject.FindGameObjectsWithTag("Enemy");
		for(int i=0; i<show_type; i++){
			int j_p = Random.Range(0, main_enemies.Length);
			// Redraws until it finds someone who is neither armed already nor a medic, so each
			// armed enemy is a different ordinary clone.
			while(main_enemies[j_p].GetComponent<human_movement>().role == "Enemy" ||
			      main_enemies[j_p].GetComponent<human_movement>().role == "medic"){
				j_p = Random.Range(0, main_enemies.Length);
			}
			main_enemies[j_p].GetComponent<human_movement>().role = "Enemy";
			main_enemies[j_p].GetComponent<human_movement>().enemy_weap = 1;
			main_enemies[j_p].GetComponent<move>().enabled = true;
			// AlertDist grows by 5 per level, and tochnost starts at 2.4 and falls by 0.2 per
			// level; e.g. level 4 adds 20 and gives 1.8.
			main_enemies[j_p].GetComponent<move>().AlertDist += 5 * PlayerPrefs.GetInt("level");
			main_enemies[j_p].GetComponent<move>().tochnost = 2.4f - (PlayerPrefs.GetInt("level")-1) *0.2f;
			main_enemies[j_p].GetComponent<bullet>().enabled = true;
			//====
			string m1 = mat[Random.Range(0, 3)]; //material
			// Entry i of the level's row picks the skin; e.g. level 3's row 3,1,1 gives RiotCop to
			// the first armed enemy and Police to the other two.
			string m2 = enemy_skins[type_enemy[PlayerPrefs.GetInt("level")-1, i]-1]+m1; //full material name
			Material mainMa = Resources.Load(m2, typeof(Material)) as Material;
			main_enemies[j_p].GetComponentInChildren<SkinnedMeshRenderer>().material = mainMa;
			foreach(string p in adit_skins){
				if(m2 == "SimplePeople_"+p+"_"+m1){
					main_enemies[j_p].transform.FindChild("mesh_"+p).GetComponent<SkinnedMeshRenderer>().enabled = true;
					main_enemies[j_p].transform.FindChild("mesh_"+p).GetComponent<SkinnedMeshRenderer>().material = mainMa;
				}
			}
			// The first armed enemy becomes the Boss that Update watches, except on level 3. Its
			// weapon is 2 on levels 3 to 5 and 3 from level 6; all other armed enemies keep weapon
			// 1.
			if(i == 0){
				if(PlayerPrefs.GetInt("level") != 3){
					main_enemies[j_p].GetComponent<human_movement>().level_role = "Boss";
				}
				if(PlayerPrefs.GetInt("level") > 2 && PlayerPrefs.GetInt("level") < 6){
					main_enemies[j_p].GetComponent<human_movement>().enemy_weap = 2;
				}
				if(PlayerPrefs.GetInt("level") > 5 ){
					main_enemies[j_p].GetComponent<human_movement>().enemy_weap = 3;
				}
			}
		}
		
		while(m<count_show){
			int j_p = Random.Range(0, main_enemies.Length);
			while(main_enemies[j_p].GetComponent<human_movement>().statik == false){
				j_p = Random.Range(0, main_enemies.Length);
			}
			main_enemies[j_p].GetComponent<human_movement>().statik = false;
			m++;
		}
		//=============
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Enemy")){
			// Everyone who is not armed moves, cannot shoot, has its MeshRenderer child hidden and
			// gets a random simple_skins material. Medics also pass through here and are
			// re-skinned below, but their extra meshes stay off.
			if(g.GetComponent<human_movement>().role != "Enemy"){
				g.GetComponent<move>().enabled = true;
				g.GetComponent<bullet>().enabled = false;
				g.GetComponentInChildren<MeshRenderer>().enabled = false;
				string m1 = mat[Random.Range(0, 3)]; //material
				string m2 = simple_skins[Random.Range(0, simple_skins.Length)]+m1; //full material name
				Material mainMa = Resources.Load(m2, typeof(Material)) as Material;	
				g.GetComponentInChildren<SkinnedMeshRenderer>().material = mainMa;
				foreach(string p in adit_skins){
					if(m2 == "SimplePeople_"+p+"_"+m1 && g.GetComponent<human_movement>().role != "medic"){
						g.transform.FindChild("mesh_"+p).GetComponent<SkinnedMeshRenderer>().enabled = true;
						g.transform.FindChild("mesh_"+p).GetComponent<SkinnedMeshRenderer>().material = mainMa;
					}
				}	
			}
			if(g.GetComponent<human_movement>().role == "medic"){
				string m1 = mat[Random.Range(0, 3)]; //material
				string m2 = "";//full material name
				// Random.Range with ints excludes the upper bound, so rnd is 0 or 1 and each medic
				// gets the Doctor or Prostitute skin with equal odds.
				int rnd = Random.Range(0, 2);
				if(rnd == 0){
					m2 = "SimplePeople_Doctor_"+m1;
				}
				if(rnd == 1){
					m2 = "SimplePeople_Prostitute_"+m1;
				}
				Material mainMa = Resources.Load(m2, typeof(Material)) as Material;	
				g.GetComponentInChildren<SkinnedMeshRenderer>().material = mainMa;
			}
			
		}			
		//=============
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Enemy")){
			// Places every Enemy-tagged person through coords. Those still standing get one of the
			// five controllers in anim_contr.
			coords.GetEnemyCoords(g);
			if(g.GetComponent<human_movement>().statik){
				g.GetComponent<Animator>().runtimeAnimatorController = Resources.Load(anim_contr[Random.Range(0,5)]) as RuntimeAnimatorController;
			}
		}
	}

	/// <summary>
	/// Spawns numpl armed clones with move off and bullet on, plus exactly one medic, because
	/// Random.Range(1, 2) with ints always returns 1.
	/// </summary>
	public void LoadLevelMulti(int numpl){

		LoadSkybox();

		int num_enemies = numpl;
		int num_medics = Random.Range(1, 2);
		GameObject.Find("diver").GetComponent<human_movement>().deadtime0 = 15f;
		GameObject.Find("diver").GetComponent<human_movement>().DeathReset();
		//=============
		for(int p=0; p<num_enemies; p++){
			instance = (GameObject)Object.Instantiate(GameObject.FindGameObjectWithTag("enemy_par"));
			instance.name = "Enemy "+p+" "+PlayerPrefs.GetInt("level");
			instance.transform.GetChild(0).tag = "Enemy";
			instance.transform.GetChild(0).GetComponent<human_movement>().role = "Enemy";
			instance.transform.GetChild(0).GetComponent<human_movement>().deadtime0 = 15f;
			instance.transform.GetChild(0).GetComponent<move>().enabled = false;
			instance.transform.GetChild(0).GetComponent<bullet>().enabled = true;
		}
		// deadtime0 is set on the template's child before cloning, so every medic clone inherits
		// 30.
		GameObject.FindGameObjectWithTag("medic_par").transform.GetChild(0).GetComponent<human_movement>().deadtime0 = 30f;
		for(int p=0; p<num_medics; p++){
			instance = (GameObject)Object.Instantiate(GameObject.FindGameObjectWithTag("medic_par"));
			instance.name = "Medic "+p+" "+PlayerPrefs.GetInt("level");
			instance.transform.GetChild(0).tag = "Enemy";
			instance.tag = "medic";
			instance.GetComponent<medics>().Energy = Random.Range(15, 45);
			instance.GetComponent<medics>().recharge_time = Random.Range(15, 90);
			instance.transform.GetChild(0).GetComponent<human_movement>().role = "medic";
			instance.GetComponentInChildren<MeshRenderer>().enabled = false;
			string m1 = mat[Random.Range(0, 3)]; //material
			string m2 = "";//full material name
			int rnd = Random.Range(0, 2);
			if(rnd == 0){
				m2 = "SimplePeople_Doctor_"+m1;
			}
			if(rnd == 1){
				m2 = "SimplePeople_Prostitute_"+m1;
			}
			Material mainMa = Resources.Load(m2, typeof(Material)) as Material;	
			instance.GetComponentInChildren<SkinnedMeshRenderer>().material = mainMa;
		}
		//=============
		foreach(GameObject g in GameObject.FindGameObjectsWithTag("Enemy")){
			coords.GetEnemyCoords(g);
			if(g.GetComponent<human_movement>().role == "medic"){
				// Medics are lifted 0.3 units after placement by moving their root object.
				g.transform.parent.transform.position += new Vector3(0f, 0.3f, 0f);
			}
			if(g.GetComponent<human_movement>().statik){
				g.GetComponent<Animator>().runtimeAnimatorController = Resources.Load("SP3") as RuntimeAnimatorController;
			}
		}

	}
	
	/// <summary>
	/// skin indexes multi_skins, and the colour is chosen at random. If the skin matches an
	/// adit_skins entry, that entry's child mesh is also switched on and given the same material.
	/// </summary>
	public void SetSkin(GameObject g, int skin){
		string m1 = mat[Random.Range(0, 3)]; //material
		string m2 = multi_skins[skin]+m1; //full material name
		Material mainMa = Resources.Load(m2, typeof(Material)) as Material;	
		g.GetComponentInChildren<SkinnedMeshRenderer>().material = mainMa;
		foreach(string p in adit_skins){
			if(m2 == "SimplePeople_"+p+"_"+m1){
				g.transform.FindChild("mesh_"+p).GetComponent<SkinnedMeshRenderer>().enabled = true;
				g.transform.FindChild("mesh_"+p).GetComponent<SkinnedMeshRenderer>().material = mainMa;
			}
		}
	}

	// Update is called once per frame
	void Update () {
		// Runs only in the single-player display and only while more than one Enemy-tagged object
		// exists. flag2 records that a Boss exists, and flag1 turns false if any Boss's deadtime
		// has already passed; the level advances when both conditions hold.
		if(mtest.ui.disp == UI_shooter.dis.single){
			if(GameObject.FindGameObjectsWithTag("Enemy").Length > 1){
				bool flag1 = true;
				bool flag2 = false;
				foreach(GameObject g in GameObject.FindGameObjectsWithTag("Enemy")){
					if(g.GetComponent<human_movement>().level_role == "Boss"){
						flag2 = true;
					}
					if(g.GetComponent<human_movement>().level_role == "Boss" && g.GetComponent<human_movement>().deadtime < Time.time){
						flag1 = false;
					}else if(g.GetComponent<human_movement>().level_role == "Boss"){
						print(g.name+" boss deadtime: "+g.GetComponent<human_movement>().deadtime);
					}
				}
				if(flag1 == true && flag2 == true){
					if(!mtest.ui.isWndActive()){
						mtest.ui.ShowMsg(mtest.L.w[mtest.ui.lngN, 1, 2], mtest.L.w[mtest.ui.lngN, 1, 3], PlayerPrefs.GetInt("level").ToString());
					}else{
						mtest.ui.nextdisp = UI_shooter.dis.congr;
					}
					// After level 8 the level wraps to 1 and main_level goes up by one. LevelReset
					// must run before LoadLevel so the old clones are gone before the new ones are
					// counted by tag.
					PlayerPrefs.SetInt("level", PlayerPrefs.GetInt("level")+1);
					if(PlayerPrefs.GetInt("level") > 8){
						PlayerPrefs.SetInt("level", 1);
						PlayerPrefs.SetInt("main_level", PlayerPrefs.GetInt("main_level")+1);
					}
                    print("calling Level reset levels Update");
					LevelReset();
					LoadLevel();
				}
			}
		}
	}
}
