/*
 * Lets the player change language, sound and four graphics switches in an options window, holding
 * each choice in a private field until it is submitted. onOptionsShow localizes the window's
 * texts, then StartSet reads the stored values from PlayerPrefs and PreSet shows the button
 * matching each value. Each toggle handler changes only its field and calls PreSet again, so
 * nothing is stored until onOptionsSubmit writes every field to PlayerPrefs, runs ReloadGraf to
 * add or remove scene objects, and closes the window. Update also runs StartSet once if the window
 * is active before any load has happened.
 */
using UnityEngine;
using static mtest;
using System.Linq;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class options : MonoBehaviour {
	public GameObject bLng1, bLng2;
	public GameObject bSound1, bSound2;
	public GameObject wndOptions;
	public GameObject menu;
	public GameObject graf1, graf2, graf11, graf22, graf111, graf222, graf1111, graf2222;
    /// <summary>
    /// Pending language value. onBLng1 alternates it between 1 and 2, and PreSet treats only 2 as
    /// the second language.
    /// </summary>
    private int pref_lang = 0;
    private int pref_graf1, pref_graf2, pref_graf3, pref_graf4, pref_Snd;
    private float t;
    /// <summary>
    /// Set by StartSet once the stored values are loaded. onOptionsShow clears it, and Update uses
    /// it so the load happens at most once per opening.
    /// </summary>
    private bool startset;

	/// <summary>
	/// PlayerPrefs.GetInt returns 0 for a key that was never set, so a fresh install starts with
	/// every field at 0.
	/// </summary>
	private void StartSet(){
		pref_lang = PlayerPrefs.GetInt ("lang");
		pref_graf1 = PlayerPrefs.GetInt ("Graf1");
		pref_graf2 = PlayerPrefs.GetInt ("Graf2");
		pref_graf3 = PlayerPrefs.GetInt ("Graf3");
		pref_graf4 = PlayerPrefs.GetInt ("Graf4");
		pref_Snd = PlayerPrefs.GetInt ("Snd");
        startset = true;
	}
	void Update () {
        // Covers the case where the window becomes active without onOptionsShow having loaded the
        // values.
        if (wndOptions.activeSelf && !startset) {
			StartSet ();
			    }
	}

    public void onBLng1() {
		// The click plays when the stored Snd is 0, so 0 means sound on. This reads the saved
		// value, not pref_Snd, so a pending sound toggle has no audible effect until submit.
		if (PlayerPrefs.GetInt ("Snd") == 0) {
			GameObject.Find ("click5").GetComponent<AudioSource> ().Play ();
		}
        // Any value other than 1 becomes 1. From the unset default the sequence is 0, 1, 2, 1, 2.
        if (pref_lang == 1) {
            pref_lang = 2;
        } else {
            pref_lang = 1;
        }
        PreSet();
    }

    public void onSound1() {
		if (PlayerPrefs.GetInt ("Snd") == 0) {
			GameObject.Find ("click5").GetComponent<AudioSource> ().Play ();
		}
        // Any value other than 1, including 0, becomes 1, so the setting alternates between 0 and
        // 1.
        if (pref_Snd == 1) {
            pref_Snd = 0;
        } else {
            pref_Snd = 1;
         }
        PreSet();
    }

	public void onGraf1() {
		if (PlayerPrefs.GetInt ("Snd") == 0)
		{
			GameObject.Find ("click5").GetComponent<AudioSource> ().Play ();
		}
        if (pref_graf1 == 1) {
            pref_graf1 = 0;
        } else {
			// Switching an option on is refused while the stored Overload is nonzero, but
			// switching it off always works. PreSet still runs, so the button keeps showing the
			// unchanged value.
			if (PlayerPrefs.GetInt ("Overload") == 0) pref_graf1 = 1;
        }
        PreSet();
    }
	public void onGraf2() {
		if (PlayerPrefs.GetInt ("Snd") == 0)
		{
			GameObject.Find ("click5").GetComponent<AudioSource> ().Play ();
		}
		if (pref_graf2 == 1) {
			pref_graf2 = 0;
		} else {
			if (PlayerPrefs.GetInt ("Overload") == 0)pref_graf2 = 1;
		}
		PreSet();
    }
	public void onGraf3() {
		if (PlayerPrefs.GetInt ("Snd") == 0)
		{
			GameObject.Find ("click5").GetComponent<AudioSource> ().Play ();
		}

		if (pref_graf3 == 1) {
			pref_graf3 = 0;
		} else {
			if (PlayerPrefs.GetInt ("Overload") == 0)pref_graf3 = 1;
		}
		PreSet();
    }

	public void onGraf4() {
		if (PlayerPrefs.GetInt ("Snd") == 0)
		{
			GameObject.Find ("click5").GetComponent<AudioSource> ().Play ();
		}
		
		if (pref_graf4 == 1) {
			pref_graf4 = 0;
		} else {
			if (PlayerPrefs.GetInt ("Overload") == 0)pref_graf4 = 1;
		}
		PreSet();
	}

    public void onOptionsSubmit() {
		if (PlayerPrefs.GetInt ("Snd") == 0)
		{
			GameObject.Find ("click5").GetComponent<AudioSource> ().Play ();
		}
		// The name is taken from the input field's current text and saved even when that text is
		// empty.
		PlayerPrefs.SetString ("firmname", GameObject.Find ("InputFieldText").GetComponent<Text> ().text);
        PlayerPrefs.SetInt("lang", pref_lang);
        PlayerPrefs.SetInt("Snd", pref_Snd);
        PlayerPrefs.SetInt("Graf1", pref_graf1);
        PlayerPrefs.SetInt("Graf2", pref_graf2);
        PlayerPrefs.SetInt("Graf3", pref_graf3);
        PlayerPrefs.SetInt("Graf4", pref_graf4);
		// ReloadGraf reads the stored keys rather than the fields, so it must run after the SetInt
		// calls above.
		ReloadGraf ();
        // Later localized lookups index L.w by ui.lngN, so they switch to the new language from
        // here on.
        ui.lngN = pref_lang;
        // Close repeats the click check, now against the newly saved Snd value.
        onOptionsClose();
    }
	
    public void onOptionsClose() {
		if (PlayerPrefs.GetInt ("Snd") == 0)
		{
			GameObject.Find ("click5").GetComponent<AudioSource> ().Play ();
		}
		// Hides every window tagged "wnd" as well as this one. The main menu is reactivated only
		// when ui.disp is main.
		foreach (GameObject go in GameObject.FindGameObjectsWithTag ("wnd")) {
			go.SetActive (false);
		}
		wndOptions.SetActive(false);
		if (ui.disp == UI_shooter.dis.main) {
        menu.SetActive(true);
		}
    }

    public void onOptionsShow() {
        // Cleared first. The explicit StartSet below sets it again, so Update does not reload the
        // values.
        startset = false;
        foreach (GameObject go in GameObject.FindGameObjectsWithTag("wnd"))
            go.SetActive(false);

        if (PlayerPrefs.GetInt("Snd") == 0)
            GameObject.Find("click5").GetComponent<AudioSource>().Play();
        wndOptions.SetActive(true);

        int i = 1;
        // Sorting by name ties each text to a fixed index whatever order the tag search returns.
        // For example, the third name in order gets L.w[lngN,38,3], while indices 0 and 11 of the
        // same row go to the two titles.
        foreach (GameObject ttl in GameObject.FindGameObjectsWithTag("settings_txt").OrderBy(go => go.name).ToArray()) {
			ttl.GetComponent<Text>().text = L.w[ui.lngN,38,i];
            i++;
        }
		GameObject.Find ("btn_optclose").GetComponent<Text> ().text = L.w [ui.lngN, 49, 0];
			
		// The preview sprite path uses the entry of the skinz component's skins array picked by
		// the stored "skin" index.
		GameObject.Find ("img_skin").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/skins_preview/" + (GetComponent<skinz>()).skins[PlayerPrefs.GetInt("skin")]);
		GameObject.Find ("ttl_options").GetComponent<Text>().text = L.w [ui.lngN, 38, 0];
		GameObject.Find ("ttl_options2").GetComponent<Text>().text = L.w [ui.lngN, 38, 11];
		// Loading before PreSet means the buttons show the stored values, discarding any
		// unsubmitted toggles from an earlier opening.
		StartSet ();
        PreSet();
		// A stored name overwrites the field only when it is not empty.
		if (PlayerPrefs.GetString ("firmname") != string.Empty) {
			GameObject.Find ("InputFieldText").GetComponent<Text> ().text = PlayerPrefs.GetString ("firmname");
		}
	}

	public void onHelp1() {
		
		if(PlayerPrefs.GetInt("Snd") == 0)GameObject.Find("click5").GetComponent<AudioSource>().Play();
		// Switches to the help window. Pending fields are kept and are only reloaded on the next
		// onOptionsShow.
		wndOptions.SetActive (false);
		ui.wndHowto2.SetActive (true);
	}
    
    /// <summary>
    /// For each stored flag, 0 destroys all objects with the matching tag, and any other value
    /// creates objects from Resources only when none with that tag exist, so repeated calls do not
    /// duplicate them.
    /// </summary>
    public void ReloadGraf() {

		if (PlayerPrefs.GetInt ("Graf1") == 0) {
			if (GameObject.FindGameObjectsWithTag ("graf1").Length > 0) {
				foreach (GameObject obj in GameObject.FindGameObjectsWithTag("graf1"))
				{
					Destroy (obj);
				}
			}
		} else {
			if (GameObject.FindGameObjectsWithTag ("graf1").Length == 0) {
				Instantiate (Resources.Load ("2", typeof(GameObject)));	
			}
		}
		if (PlayerPrefs.GetInt ("Graf2") == 0) {
			if (GameObject.FindGameObjectsWithTag ("graf2").Length > 0) {
				foreach (GameObject obj in GameObject.FindGameObjectsWithTag("graf2"))
				{
					Destroy (obj);
				}
			}
		} else {
			if (GameObject.FindGameObjectsWithTag ("graf2").Length == 0) {
				Instantiate (Resources.Load ("3", typeof(GameObject)));	
			}
		}
		if (PlayerPrefs.GetInt ("Graf3") == 0) {
			// Graphics option 3 also turns off the Terrain's tree and foliage drawing.
			GameObject.Find ("Terrain").GetComponent<Terrain> ().drawTreesAndFoliage = false;
			if (GameObject.FindGameObjectsWithTag ("graf3").Length > 0) {
				foreach (GameObject obj in GameObject.FindGameObjectsWithTag("graf3"))
				{
					Destroy (obj);
				}
			}
		} else {
			if (GameObject.FindGameObjectsWithTag ("graf3").Length == 0) {
				Instantiate (Resources.Load ("0", typeof(GameObject)));
				Instantiate (Resources.Load ("1", typeof(GameObject)));
				Instantiate (Resources.Load ("4", typeof(GameObject)));
				Instantiate (Resources.Load ("5", typeof(GameObject)));
				Instantiate (Resources.Load ("6", typeof(GameObject)));
				// Trees and foliage are turned back on only in this branch, where no graf3 object
				// existed.
				GameObject.Find ("Terrain").GetComponent<Terrain> ().drawTreesAndFoliage = true;
			}
		}
		if (PlayerPrefs.GetInt ("Graf4") == 0) {
			if (GameObject.FindGameObjectsWithTag ("graf4").Length > 0) {
				foreach (GameObject obj in GameObject.FindGameObjectsWithTag("graf4"))
				{
					Destroy (obj);
				}
			}
			// The effect is looked up on Cam1 by component name and cast to MonoBehaviour so that
			// it can be disabled.
			MonoBehaviour cma = (MonoBehaviour)GameObject.Find ("Cam1").GetComponent ("DepthOfFieldScatter");
			cma.enabled = false;	
		} else {
			// When switched on, no prefab is created. The camera effect is enabled only if no
			// graf4-tagged object exists.
			if (GameObject.FindGameObjectsWithTag ("graf4").Length == 0) {
				MonoBehaviour cma= (MonoBehaviour)GameObject.Find ("Cam1").GetComponent ("DepthOfFieldScatter");		
				cma.enabled = true;
			}
		}
    }
    /// <summary>
    /// Each setting has two objects, and exactly one of them is left active. A value of 0 activates
    /// the second object for sound and graphics, while for language only 2 does.
    /// </summary>
    public void PreSet() {
        if (pref_lang == 2) {
            bLng1.SetActive(false);
            bLng2.SetActive(true);
        } else {
            bLng1.SetActive(true);
            bLng2.SetActive(false);
        }
        if (pref_Snd == 0) {
            bSound1.SetActive(false);
            bSound2.SetActive(true);
        } else {
            bSound1.SetActive(true);
            bSound2.SetActive(false);
        }

        if (pref_graf1 == 0) {
            graf1.SetActive(false);
            graf2.SetActive(true);
        } else {
            graf1.SetActive(true);
            graf2.SetActive(false);
        }

        if (pref_graf2 == 0) {
            graf11.SetActive(false);
            graf22.SetActive(true);
        } else {
            graf11.SetActive(true);
            graf22.SetActive(false);
        }
        if (pref_graf3 == 0) {
            graf111.SetActive(false);
            graf222.SetActive(true);
        } else {
            graf111.SetActive(true);
            graf222.SetActive(false);
        }
        if (pref_graf4 == 0) {
            graf1111.SetActive(false);
            graf2222.SetActive(true);
        } else {
            graf1111.SetActive(true);
            graf2222.SetActive(false);
        }
    }
}
