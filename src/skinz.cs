/*
 * Drives a skin-picker window that pages through the 16 names in skins three at a time over six
 * pages, the last page holding only index 15. onShow opens the window, resets to page 1, derives
 * skin_avail from the saved rating in GetSkinAvail and then draws the page with PreSet. The slot
 * buttons change the selected index and the arrows change the page, each calling PreSet again. The
 * chosen index is kept in PlayerPrefs under "skin", and Update greys out the arrows at the first
 * and last page.
 */
using UnityEngine;
using UnityEngine.UI;

public class skinz : MonoBehaviour {
	public GameObject wndSkins;
	/// <summary>
	/// Highest skin index the player may select; indices 0 through this value are unlocked. It
	/// starts at 1 and is recomputed from the rating each time the window opens.
	/// </summary>
	public int skin_avail = 1;
	/// <summary>
	/// Resource names under town/skins_preview in index order; the same index is the third key into
	/// mtest.L.w for the skin's label, so the order must line up with both.
	/// </summary>
	public string[] skins = {"robber", "police_man", "bomj", "trucker", "business_man", "punk", "street_man", "road_worker",
								"man_hat", "firefighter", "sheriff", "housewife", "swat", "girl", "prostitute", "doctor" };	
	/// <summary>
	/// Current page, 1 to 6; page p shows indices (p-1)*3 to (p-1)*3+2.
	/// </summary>
	private int cur_screen = 1;
	
	// Use this for initialization
	void Start () 
	{
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		// Runs every frame while the window is visible; the arrow handlers do no range check, so
		// these toggles are what keep cur_screen between 1 and 6.
		if(wndSkins.activeSelf)
		{
			if(cur_screen == 1)
			{
				GameObject.Find("btn_leftar").GetComponent<Button>().interactable = false;
			}
			else
			{
				GameObject.Find("btn_leftar").GetComponent<Button>().interactable = true;
			}
			
			if(cur_screen == 6)
			{
				GameObject.Find("btn_rightar").GetComponent<Button>().interactable = false;
			}
			else
			{
				GameObject.Find("btn_rightar").GetComponent<Button>().interactable = true;
			}
		}
	}
	
	public void onShow()
	{
		// The window does not open at all while the display mode is multi.
		if(mtest.ui.disp != UI_shooter.dis.multi)
		{
			// Hides every window tagged wnd before showing this one.
			GameObject[] MyG = GameObject.FindGameObjectsWithTag("wnd");
			foreach(GameObject ag in MyG)
			{
				ag.SetActive(false);
			}
			wndSkins.SetActive(true);
			
			GameObject.Find("ttl_chskin").GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN, 21, 16];
			GameObject.Find("9Text").GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN, 21, 17];
			
			// Reset the page and refresh skin_avail before PreSet, since PreSet reads both to pick
			// sprites and star icons.
			cur_screen = 1;
			GetSkinAvail();
			PreSet();
		}
	}
	
	public void onClose()
	{
		// The click plays only when the saved Snd value is 0; the same check guards every sound in
		// this class.
		if(PlayerPrefs.GetInt("Snd") == 0)
			GameObject.Find("click5").GetComponent<AudioSource>().Play();
		
		GameObject[] MyG = GameObject.FindGameObjectsWithTag("wnd");
		foreach(GameObject ag in MyG)
		{
			ag.SetActive(false);
		}
		
		GetComponent<options>().onOptionsShow();
	}
	
	public void btn1()
	{
		// Slot 1 holds index (cur_screen-1)*3; on page 3 that is 6, allowed when skin_avail is 7
		// or more. Otherwise the wrong sound plays and the selection stays as it was.
		if(((cur_screen-1)*3) <= skin_avail)
		{
			if(PlayerPrefs.GetInt("Snd") == 0)
				GameObject.Find("click5").GetComponent<AudioSource>().Play();
			
			// Saving the index and then redrawing moves the red border to the new choice.
			PlayerPrefs.SetInt("skin", ((cur_screen-1)*3));
			PreSet();
		}
		else
		{
			if(PlayerPrefs.GetInt("Snd") == 0)
				GameObject.Find("wrong").GetComponent<AudioSource>().Play();
		}
	}
	
	public void btn2()
	{
		// Page 6 has no second or third skin, since indices 16 and 17 are past the end of skins,
		// so these slots are refused there.
		if((1+(cur_screen-1)*3) <= skin_avail & cur_screen != 6)
		{
			if(PlayerPrefs.GetInt("Snd") == 0)
				GameObject.Find("click5").GetComponent<AudioSource>().Play();
			
			PlayerPrefs.SetInt("skin", (1+(cur_screen-1)*3));
			PreSet();
		}
		else
		{
			if(PlayerPrefs.GetInt("Snd") == 0)
				GameObject.Find("wrong").GetComponent<AudioSource>().Play();
		}
	}
	
	public void btn3()
	{
		if((2+(cur_screen-1)*3) <= skin_avail & cur_screen != 6)
		{
			if(PlayerPrefs.GetInt("Snd") == 0)
				GameObject.Find("click5").GetComponent<AudioSource>().Play();
			
			PlayerPrefs.SetInt("skin", (2+(cur_screen-1)*3));
			PreSet();
		}
		else
		{
			if(PlayerPrefs.GetInt("Snd") == 0)
				GameObject.Find("wrong").GetComponent<AudioSource>().Play();
		}
	}
	
	public void btnLeftArrow()
	{
		if(PlayerPrefs.GetInt("Snd") == 0)
			GameObject.Find("click5").GetComponent<AudioSource>().Play();
		
		// No bound check here; Update disables this button on page 1.
		cur_screen --;
		PreSet();
	}
	
	public void btnRightArrow()
	{
		if(PlayerPrefs.GetInt("Snd") == 0)
			GameObject.Find("click5").GetComponent<AudioSource>().Play();
		
		cur_screen ++;
		PreSet();
	}
	
	public void PreSet()
	{
		//1 item 
		int temp = (cur_screen-1)*3;
		// temp holds the slot's skin index and is reused for each slot below.
		GameObject.Find("img_skin1").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/skins_preview/"+skins[(cur_screen-1)*3]);
		GameObject.Find("txt_"+"skin1").GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN, 21, (cur_screen-1)*3];
		// A red border marks the saved selection, black marks the rest.
		if(PlayerPrefs.GetInt("skin") == (cur_screen-1)*3)
		{
			GameObject.Find("border1").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/skins/red");
		}
		else
		{
			GameObject.Find("border1").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/skins/black");
		}
		
		// Unlocked indices, and indices 0 and 1, show the img/x sprite. A locked index gets a
		// rating icon by band: 2 to 3 gives 1, 4 to 6 gives 2, 7 to 9 gives 3, 10 to 11 gives 4,
		// 12 to 13 gives 5, 14 and above gives 6. With skin_avail 4 on page 2, indices 3 and 4
		// show img/x and index 5 shows rating/2.
		if(skin_avail >= temp || temp <= 1)
		{
			GameObject.Find("img_star1").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/x");
		}
		else
		{
			if(temp > 1 & temp < 4)
			{
				GameObject.Find("img_star1").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/1");
			}
			if(temp > 3 & temp < 7)
			{
				GameObject.Find("img_star1").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/2");
			}
			if(temp > 6 & temp < 10)
			{
				GameObject.Find("img_star1").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/3");
			}
			if(temp > 9 & temp < 12)
			{
				GameObject.Find("img_star1").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/4");
			}
			if(temp > 11 & temp < 14)
			{
				GameObject.Find("img_star1").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/5");
			}
			if(temp > 13)
			{
				GameObject.Find("img_star1").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/6");
			}
		}
		
		// Slots 2 and 3 are drawn only on pages 1 to 5.
		if(cur_screen != 6)
		{
			//2 item
			GameObject.Find("img_skin2").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/skins_preview/"+skins[1+(cur_screen-1)*3]);
			GameObject.Find("txt_"+"skin2").GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN, 21, (1+(cur_screen-1)*3)];
			temp = 1+(cur_screen-1)*3;
			if(PlayerPrefs.GetInt("skin") == temp)
			{
				GameObject.Find("border2").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/skins/red");
			}
			else
			{
				GameObject.Find("border2").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/skins/black");
			}
			
			if(skin_avail >= temp || temp <= 1)
			{
				GameObject.Find("img_star2").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/x");
			}
			else
			{
				if(temp > 1 & temp < 4)
				{
					GameObject.Find("img_star2").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/1");
				}
				if(temp > 3 & temp < 7)
				{
					GameObject.Find("img_star2").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/2");
				}
				if(temp > 6 & temp < 10)
				{
					GameObject.Find("img_star2").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/3");
				}
				if(temp > 9 & temp < 12)
				{
					GameObject.Find("img_star2").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/4");
				}
				if(temp > 11 & temp < 14)
				{
					GameObject.Find("img_star2").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/5");
				}
				if(temp > 13)
				{
					GameObject.Find("img_star2").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/6");
				}
			}
			
			//3 item
			GameObject.Find("img_skin3").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/skins_preview/"+skins[2+(cur_screen-1)*3]);
			GameObject.Find("txt_"+"skin3").GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN, 21, (2+(cur_screen-1)*3)];
			temp = 2+(cur_screen-1)*3;
			if(PlayerPrefs.GetInt("skin") == temp)
			{
				GameObject.Find("border3").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/skins/red");
			}
			else
			{
				GameObject.Find("border3").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/skins/black");
			}
			
			if(skin_avail >= temp)
			{
				GameObject.Find("img_star3").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/x");
			}
			else
			{
				if(temp > 1 & temp < 4)
				{
					GameObject.Find("img_star3").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/1");
				}
				if(temp > 3 & temp < 7)
				{
					GameObject.Find("img_star3").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/2");
				}
				if(temp > 6 & temp < 10)
				{
					GameObject.Find("img_star3").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/3");
				}
				if(temp > 9 & temp < 12)
				{
					GameObject.Find("img_star3").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/4");
				}
				if(temp > 11 & temp < 14)
				{
					GameObject.Find("img_star3").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/5");
				}
				if(temp > 13)
				{
					GameObject.Find("img_star3").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/rating/6");
				}
			}
		}
		else
		{
			// On page 6, slots 2 and 3 are blanked with the img/x sprite and empty labels, as
			// skins has no entries for them.
			GameObject.Find("img_skin2").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/x");
			GameObject.Find("txt_skin2").GetComponent<Text>().text = "";
			GameObject.Find("border2").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/x");
			GameObject.Find("img_star2").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/x");
			
			GameObject.Find("img_skin3").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/x");
			GameObject.Find("txt_skin3").GetComponent<Text>().text = "";
			GameObject.Find("border3").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/x");
			GameObject.Find("img_star3").GetComponent<Image>().sprite = Resources.Load<Sprite>("img/x");
		}
	}
	
	/// <summary>
	/// Maps the saved rating to skin_avail: up to 200 gives 1, 201 to 500 gives 4, 501 to 1000
	/// gives 7, 1001 to 2000 gives 9, 2001 to 3000 gives 11, 3001 to 5000 gives 13, and above 5000
	/// gives 15. The ranges do not overlap, so exactly one branch sets the value. A rating of 750
	/// yields 7, unlocking indices 0 to 7.
	/// </summary>
	public void GetSkinAvail()
	{
		if(PlayerPrefs.GetInt("rating") <= 200)
		{
			skin_avail = 1;
		}
		if(PlayerPrefs.GetInt("rating") <= 500 & PlayerPrefs.GetInt("rating") > 200)
		{
			skin_avail = 4;
		}
		if(PlayerPrefs.GetInt("rating") <= 1000 & PlayerPrefs.GetInt("rating") > 500)
		{
			skin_avail = 7;
		}
		if(PlayerPrefs.GetInt("rating") <= 2000 & PlayerPrefs.GetInt("rating") > 1000)
		{
			skin_avail = 9;
		}
		if(PlayerPrefs.GetInt("rating") <= 3000 & PlayerPrefs.GetInt("rating") > 2000)
		{
			skin_avail = 11;
		}
		if(PlayerPrefs.GetInt("rating") <= 5000 & PlayerPrefs.GetInt("rating") > 3000)
		{
			skin_avail = 13;
		}
		if(PlayerPrefs.GetInt("rating") > 5000)
		{
			skin_avail = 15;
		}
	}
}
