/*
 * Runs a three-tab shop window for weapons, ammo and armor, where the tab index chosen by btnWeap,
 * btnAmo or btnBron decides what the three item slots show. PreSet redraws the whole window from
 * that index and from ownership flags kept in PlayerPrefs. The buy handlers check the "MONEY"
 * PlayerPrefs value against the prices table and deduct from it. They record the purchase either
 * as a PlayerPrefs flag or as a change to counters on the diver's bullet component, then call
 * PreSet so the slot switches from buy to use. The use handlers act only on the weapons tab, and
 * every sound plays only while "Snd" reads 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class wnd_weap : MonoBehaviour
{
    /// <summary>
    /// Played after a successful purchase; the tab and use buttons instead look up an object named
    /// "click5" at run time.
    /// </summary>
    public GameObject click5;
    /// <summary>
    /// Played when a purchase is refused for lack of money.
    /// </summary>
    public GameObject wrong;
    public GameObject shop_img1;
    public GameObject shop_img2;
    public GameObject shop_img3;
    /// <summary>
    /// The desc, use, buy and price fields each hold one object per slot, numbered 1 to 3 like the
    /// shop images.
    /// </summary>
    public GameObject desc1;
    public GameObject desc2;
    public GameObject desc3;
    public GameObject use1;
    public GameObject use2;
    public GameObject use3;
    public GameObject buy1;
    public GameObject buy2;
    public GameObject buy3;
    public GameObject price1;
    public GameObject price2;
    public GameObject price3;
    
    /// <summary>
    /// Current tab: 0 weapons, 1 ammo, 2 armor. Any other value makes PreSet and the buy handlers
    /// skip every per-tab branch.
    /// </summary>
    int wnd_weap_shop = 0;
    /// <summary>
    /// Indexed as tab * 3 + slot - 1, so 0..2 are weapons, 3..5 ammo and 6..8 armor; for example,
    /// the second armor piece costs prices[7] = 200. Weapon slot 1 is never charged, because no buy
    /// path exists for it.
    /// </summary>
    int[] prices = new int[]{0,150,450,2,10,20,75,200,350};

    // Use this for initialization
    void Start()
    {
        wnd_weap_shop = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Clears the ownership flags so PreSet shows those items as buyable again. MONEY and Snd are
    /// left unchanged, and the first weapon has no flag, so it stays usable.
    /// </summary>
    public void ResetPrefs()
    {
        PlayerPrefs.SetInt("gun2", 0);
        PlayerPrefs.SetInt("gun3", 0);
        PlayerPrefs.SetInt("amo1", 0);
        PlayerPrefs.SetInt("amo2", 0);
        PlayerPrefs.SetInt("amo3", 0);
        PlayerPrefs.SetInt("bron1", 0);
        PlayerPrefs.SetInt("bron2", 0);
        PlayerPrefs.SetInt("bron3", 0);
    }

    /// <summary>
    /// Each tab button stores its index and then calls PreSet, which also reopens the window.
    /// </summary>
    public void btnWeap()
    {
        if (PlayerPrefs.GetInt("Snd") == 0)
        {
            GameObject.Find("click5").GetComponent<AudioSource>().Play();
        }
        wnd_weap_shop = 0;
        PreSet();
    }

    public void btnAmo()
    {
        if (PlayerPrefs.GetInt("Snd") == 0)
        {
            GameObject.Find("click5").GetComponent<AudioSource>().Play();
        }
        wnd_weap_shop = 1;
        PreSet();
    }

    public void btnBron()
    {
        if (PlayerPrefs.GetInt("Snd") == 0)
        {
            GameObject.Find("click5").GetComponent<AudioSource>().Play();
        }
        wnd_weap_shop = 2;
        PreSet();
    }

    /// <summary>
    /// Slot 1 has no weapons branch because the first weapon is always owned. Only one of the two
    /// blocks can run, since nothing in them changes the tab index.
    /// </summary>
    public void btnShopBuy1()
    {
        if (wnd_weap_shop == 1)
        {
            // The >= test allows spending the exact balance down to 0, so a purchase here never
            // leaves MONEY negative.
            if (PlayerPrefs.GetInt("MONEY") >= prices[3])
            {
                PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("MONEY") - prices[3]);
                // Adds one to counter [1,3]. If counter [1,2] is empty, that increment is undone
                // and [1,2] is refilled from [1,4] instead. Example: with [1,2]=0, [1,3]=2 and
                // [1,4]=30, the result is [1,2]=30 and [1,3]=2. With [1,2]=5, the result is
                // [1,3]=3.
                GameObject.Find("diver").GetComponent<bullet>().s_timer0[1,3]++;
                if (GameObject.Find("diver").GetComponent<bullet>().s_timer0[1,2] == 0)
                {
                    GameObject.Find("diver").GetComponent<bullet>().s_timer0[1,3]--;
                    GameObject.Find("diver").GetComponent<bullet>().s_timer0[1,2] = GameObject.Find("diver").GetComponent<bullet>().s_timer0[1,4];
                }
                PreSet();
                if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
            }
            else
            {
                if (PlayerPrefs.GetInt("Snd") == 0) wrong.GetComponent<AudioSource>().Play();
            }
        }
        // This sets the flag without checking it, but PreSet hides buy1 once bron1 is 1, so the
        // button is not offered again.
        if (wnd_weap_shop == 2)
        {
            if (PlayerPrefs.GetInt("MONEY") >= prices[6])
            {   
                PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("MONEY") - prices[6]);
                PlayerPrefs.SetInt("bron1", 1);
                PreSet();
                if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
            }
            else
            {
                if (PlayerPrefs.GetInt("Snd") == 0) wrong.GetComponent<AudioSource>().Play();
            }    
        }               
    }

    /// <summary>
    /// Slot 2 charges prices[1], prices[4] or prices[7], depending on the tab.
    /// </summary>
    public void btnShopBuy2()
    {        
        if(wnd_weap_shop == 0)
        {
            if (PlayerPrefs.GetInt("MONEY") >= prices[1])
            {   
                PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("MONEY") - prices[1]);
                PlayerPrefs.SetInt("gun2", 1);
                PreSet();
                if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();                
            }
            else
            {
                if (PlayerPrefs.GetInt("Snd") == 0) wrong.GetComponent<AudioSource>().Play();
            }
        }
        if (wnd_weap_shop == 1)
        {
            if (PlayerPrefs.GetInt("MONEY") >= prices[4])
            {
                PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("MONEY") - prices[4]);
                // Same counter rule as slot 1, applied to row 2 of s_timer0.
                GameObject.Find("diver").GetComponent<bullet>().s_timer0[2,3]++;
                if (GameObject.Find("diver").GetComponent<bullet>().s_timer0[2,2] == 0)
                {
                    GameObject.Find("diver").GetComponent<bullet>().s_timer0[2,3]--;
                    GameObject.Find("diver").GetComponent<bullet>().s_timer0[2,2] = GameObject.Find("diver").GetComponent<bullet>().s_timer0[2,4];
                }
                PreSet();
                if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
            }
            else
            {
                if (PlayerPrefs.GetInt("Snd") == 0) wrong.GetComponent<AudioSource>().Play();
            }
        }
        if (wnd_weap_shop == 2)
        {   
            if (PlayerPrefs.GetInt("MONEY") >= prices[7])
            {  
                PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("MONEY") - prices[7]);
                PlayerPrefs.SetInt("bron2", 1);
                PreSet();
                if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
            }
            else
            {
                if (PlayerPrefs.GetInt("Snd") == 0) wrong.GetComponent<AudioSource>().Play();
            }    
        }               
    }

    /// <summary>
    /// Slot 3 charges prices[2], prices[5] or prices[8], and uses row 3 of s_timer0 for ammo.
    /// </summary>
    public void btnShopBuy3()
    {
        if (wnd_weap_shop == 0)
        {
            if (PlayerPrefs.GetInt("MONEY") >= prices[2])
            {
                PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("MONEY") - prices[2]);
                PlayerPrefs.SetInt("gun3", 1);
                PreSet();
                if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
            }
            else
            {
                if (PlayerPrefs.GetInt("Snd") == 0) wrong.GetComponent<AudioSource>().Play();
            }
        }
        if (wnd_weap_shop == 1)
        {
            if (PlayerPrefs.GetInt("MONEY") >= prices[5])
            {
                PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("MONEY") - prices[5]);
                GameObject.Find("diver").GetComponent<bullet>().s_timer0[3,3]++;
                if (GameObject.Find("diver").GetComponent<bullet>().s_timer0[3,2] == 0)
                {
                    GameObject.Find("diver").GetComponent<bullet>().s_timer0[3,3]--;
                    GameObject.Find("diver").GetComponent<bullet>().s_timer0[3,2] = GameObject.Find("diver").GetComponent<bullet>().s_timer0[3,4];
                }
                PreSet();
                if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
            }
            else
            {
                if (PlayerPrefs.GetInt("Snd") == 0) wrong.GetComponent<AudioSource>().Play();
            }
        }
        if (wnd_weap_shop == 2)
        {
            if (PlayerPrefs.GetInt("MONEY") >= prices[8])
            {
                PlayerPrefs.SetInt("MONEY", PlayerPrefs.GetInt("MONEY") - prices[8]);
                PlayerPrefs.SetInt("bron3", 1);
                PreSet();
                if (PlayerPrefs.GetInt("Snd") == 0) click5.GetComponent<AudioSource>().Play();
            }
            else
            {
                if (PlayerPrefs.GetInt("Snd") == 0) wrong.GetComponent<AudioSource>().Play();
            }
        }
    }

    /// <summary>
    /// The click sound plays on every tab, but equipping happens only on the weapons tab. On the
    /// armor tab the use buttons are shown but made non-interactable.
    /// </summary>
    public void btnUseWeap1()
    {
        if (PlayerPrefs.GetInt("Snd") == 0)
        {
            GameObject.Find("click5").GetComponent<AudioSource>().Play();
        }
        if (wnd_weap_shop == 0)
        {
            // Weapon ids 1..3 pair with meshes pistol0..pistol2. Exactly one mesh is left enabled,
            // so the visible gun matches weap_id.
            GameObject.Find("diver").GetComponent<Player>().weap_id = 1;
            GameObject.Find("pistol0").GetComponent<MeshRenderer>().enabled = true;
            GameObject.Find("pistol1").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("pistol2").GetComponent<MeshRenderer>().enabled = false;
            // Closing the window after equipping goes through the shared mtest.ui reference, the
            // same one PreSet uses to open it.
            mtest.ui.wndWeap.SetActive(false);
        }
    }

    public void btnUseWeap2()
    {
        if (PlayerPrefs.GetInt("Snd") == 0)
        {
            GameObject.Find("click5").GetComponent<AudioSource>().Play();
        }
        if (wnd_weap_shop == 0)
        {
            GameObject.Find("diver").GetComponent<Player>().weap_id = 2;
            GameObject.Find("pistol0").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("pistol1").GetComponent<MeshRenderer>().enabled = true;
            GameObject.Find("pistol2").GetComponent<MeshRenderer>().enabled = false;
            mtest.ui.wndWeap.SetActive(false);
            print("ch weap");
        }
    }

    public void btnUseWeap3()
    {
        if (PlayerPrefs.GetInt("Snd") == 0)
        {
            GameObject.Find("click5").GetComponent<AudioSource>().Play();
        }
        if (wnd_weap_shop == 0)
        {
            GameObject.Find("diver").GetComponent<Player>().weap_id = 3;
            GameObject.Find("pistol0").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("pistol1").GetComponent<MeshRenderer>().enabled = false;
            GameObject.Find("pistol2").GetComponent<MeshRenderer>().enabled = true;
            mtest.ui.wndWeap.SetActive(false);
        }
    }


    /// <summary>
    /// The window is activated first because GameObject.Find only returns active objects, so the
    /// lookups of ttl_weap and the tab buttons need it shown. All three tabs are then reset to
    /// their normal sprite and white text, and only the current tab gets the "_h" sprite and black
    /// text. The language table mtest.L.w[lngN,20,k] supplies the title and tab labels at k 9..12,
    /// and the slot descriptions at k 0..8 in the same order as prices.
    /// </summary>
    public void PreSet()
    {
        mtest.ui.wndWeap.SetActive(true);
        GameObject.Find("ttl_weap").GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,9];
		GameObject.Find("btn_weapz").GetComponentInChildren<Text>().text = mtest.L.w[mtest.ui.lngN,20,10];
		GameObject.Find("btn_amo").GetComponentInChildren<Text>().text = mtest.L.w[mtest.ui.lngN,20,11];
		GameObject.Find("btn_bron").GetComponentInChildren<Text>().text = mtest.L.w[mtest.ui.lngN,20,12];
        GameObject.Find("btn_weapz").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/btn_weap");
        GameObject.Find("btn_amo").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/btn_amo");
        GameObject.Find("btn_bron").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/btn_bron");
        GameObject.Find("btn_weapz").GetComponentInChildren<Text>().color = Color.white;        
        GameObject.Find("btn_amo").GetComponentInChildren<Text>().color = Color.white;
        GameObject.Find("btn_bron").GetComponentInChildren<Text>().color = Color.white;
        
        // Weapons tab: slot 1 is always usable. Slots 2 and 3 show an active use button when their
        // gun flag is 1; otherwise they show the "_shop1" sprite, a buy button and the price.
        if (wnd_weap_shop == 0)
        {            
            GameObject.Find("btn_weapz").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/btn_weap_h");
            GameObject.Find("btn_weapz").GetComponentInChildren<Text>().color = Color.black;

            shop_img1.SetActive(true);
            shop_img1.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/gun0_shop");
            desc1.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,0];
            use1.SetActive(true);
            use1.GetComponent<Button>().interactable = true;
            buy1.SetActive(false);
            
            if (PlayerPrefs.GetInt("gun2") == 1)
            {
                shop_img2.SetActive(true);
                shop_img2.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/gun1_shop");
                desc2.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,1];
                use2.SetActive(true);
                use2.GetComponent<Button>().interactable = true;
                buy2.SetActive(false);                
            }
            else
            {
                shop_img2.SetActive(true);
                shop_img2.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/gun1_shop1");
                desc2.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,1];
                use2.SetActive(false);
                buy2.SetActive(true);
                // Price text is the number followed by "$", for example "150$".
                price2.GetComponent<Text>().text = prices[1]+"$";
            }
            if (PlayerPrefs.GetInt("gun3") == 1)
            {
                shop_img3.SetActive(true);
                shop_img3.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/gun2_shop");
                desc3.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,2];
                use3.SetActive(true);
                use3.GetComponent<Button>().interactable = true;
                buy3.SetActive(false);
            }
            else
            {
                shop_img3.SetActive(true);
                shop_img3.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/gun2_shop1");
                desc3.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,2];
                use3.SetActive(false);
                buy3.SetActive(true);
                price3.GetComponent<Text>().text = prices[2]+"$";
            }
        }      
        // Ammo has no ownership flag, so all three slots always offer a buy button with
        // prices[3..5].
        if (wnd_weap_shop == 1)
        {
            
            GameObject.Find("btn_amo").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/btn_amo_h");
            GameObject.Find("btn_amo").GetComponentInChildren<Text>().color = Color.black;

            shop_img1.SetActive(true);
            shop_img1.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/ob1");
            desc1.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,3];
            use1.SetActive(false);
            buy1.SetActive(true);
            price1.GetComponent<Text>().text = prices[3]+"$";
            shop_img2.SetActive(true);
			shop_img2.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/ob2");
            desc2.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,4];
            use2.SetActive(false);
            buy2.SetActive(true);
            price2.GetComponent<Text>().text = prices[4]+"$";
            shop_img3.SetActive(true);
			shop_img3.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/ob3");
            desc3.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,5];
            use3.SetActive(false);
            buy3.SetActive(true);
            price3.GetComponent<Text>().text = prices[5]+"$";
        }
        // Owned armor keeps its use button visible but non-interactable, so it cannot be equipped
        // from this window. Unowned armor shows the sprite ending in "r" and its price.
        if (wnd_weap_shop == 2)
        {
            GameObject.Find("btn_bron").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/btn_bron_h");
            GameObject.Find("btn_bron").GetComponentInChildren<Text>().color = Color.black;

            if (PlayerPrefs.GetInt("bron1") == 1)
            {
                shop_img1.SetActive(true);
                shop_img1.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/bron0");
                desc1.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,6];
                use1.SetActive(true);
				use1.GetComponent<Button>().interactable = false;
				buy1.SetActive(false);
			}
            else
            {
                shop_img1.SetActive(true);
				shop_img1.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/bron0r");
                desc1.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,6];
                use1.SetActive(false);
                buy1.SetActive(true);
                price1.GetComponent<Text>().text = prices[6]+"$";
            }
            if (PlayerPrefs.GetInt("bron2") == 1)
            {
                shop_img2.SetActive(true);
				shop_img2.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/bron1");
                desc2.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,7];
                use2.SetActive(true);
				use2.GetComponent<Button>().interactable = false;
				buy2.SetActive(false);
			}
            else
            {
                shop_img2.SetActive(true);
				shop_img2.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/bron1r");
                desc2.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,7];
                use2.SetActive(false);
                buy2.SetActive(true);
                price2.GetComponent<Text>().text = prices[7]+"$";
            }
            if (PlayerPrefs.GetInt("bron3") == 1)
            {
                shop_img3.SetActive(true);
				shop_img3.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/bron3");
                desc3.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,8];
                use3.SetActive(true);
				use3.GetComponent<Button>().interactable = false;
				buy3.SetActive(false);
			}
            else
            {
                shop_img3.SetActive(true);
				shop_img3.GetComponent<Image>().sprite = Resources.Load<Sprite>("town/wnd_weap/bron3r");
                desc3.GetComponent<Text>().text = mtest.L.w[mtest.ui.lngN,20,8];
                use3.SetActive(false);
                buy3.SetActive(true);
                price3.GetComponent<Text>().text = prices[8]+"$";
            }
        }
    }

}
