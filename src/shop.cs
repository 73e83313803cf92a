/*
 * Runs the in-game shop: four windows of localized offers, plus Google Play in-app purchases of
 * rating points, ad-free periods and gold. Each buy button stores its number in product,
 * initialises billing and requests a SKU. When purchaseSucceededEvent fires, it checks the
 * returned SKU against ProductSku(product) and applies the reward for that number range (1–6, 7–14
 * or 15–20). It saves the result to PlayerPrefs and shows wnd01 through ShowThanks. Update fills
 * in the texts of whichever shop window is open, and the close and navigation buttons switch
 * between shop1 and its three sub-windows.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class shop : MonoBehaviour {
	
	/// <summary>
	/// shop1 is the main shop window. btnShop2, btnShop3 and btnShop1 open shop2, shop3 and shop4
	/// from it, in that order.
	/// </summary>
	public GameObject			shop1;
	public GameObject			shop2;
	public GameObject			shop3;
	public GameObject			shop4;
	/// <summary>
	/// Popup that ShowThanks opens and btnCloseWnd01 hides.
	/// </summary>
	public GameObject			wnd01;
	public GameObject			car1;
	public GameObject			car2;
	public GameObject			car3;
	public GameObject			car4;

	/// <summary>
	/// Marks that the open shop window's texts have been written, so Update does not write them
	/// again. It is cleared at the end of Update whenever any of the four shop windows is inactive.
	/// </summary>
	private bool				isset;
	private int					lng;

	//ключи лицензирования для разрешения инаппов
	private string				key	= "YOUR_GOOGLE_PLAY_LICENSE_KEY";
	//переменная содержит номер покупки для транзакции
	private int					product;

	/// <summary>
	/// Billing events are subscribed once here. Purchases started by the buttons report back
	/// through purchaseSucceededEvent.
	/// </summary>
	private void Start ()
	{
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		
		GoogleIABManager.purchaseSucceededEvent += purchaseSucceededEvent;
		GoogleIABManager.consumePurchaseSucceededEvent += consumePurchaseSucceededEvent;
		
		ReloadCars();

	}

	/// <summary>
	/// Depends on product still holding the number set by the last buy button. Before any press
	/// product is 0, so ProductSku returns null and every purchase with a non-null productId is
	/// ignored. A result for rating2 that arrives after btnAds1 has set product to 7 is also
	/// ignored, because its id does not match ads1.
	/// </summary>
	private void	purchaseSucceededEvent (GooglePurchase purchase)
	{
		if (purchase == null || purchase.productId != ProductSku(product))
			return;

		//покупка RATING
		if (product < 7)
		{
			// Each rating pack submits its own size, from 201 to 5001, to the leaderboard and adds
			// the same amount to the stored rating. For example, product 2 with a stored rating of
			// 300 leaves 801.
			if (product == 1)
			{
				PlayGameServices.submitScore(mtest.ml.leaderboardID, 201);
				PlayerPrefs.SetInt("rating",PlayerPrefs.GetInt("rating")+201);
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,20]);
			}
			if (product == 2)
			{
				PlayGameServices.submitScore(mtest.ml.leaderboardID, 501);
				PlayerPrefs.SetInt("rating",PlayerPrefs.GetInt("rating")+501);
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,21]);
			}
			if (product == 3)
			{
				PlayGameServices.submitScore(mtest.ml.leaderboardID, 1001);
				PlayerPrefs.SetInt("rating",PlayerPrefs.GetInt("rating")+1001);
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,22]);
			}
			if (product == 4)
			{
				PlayGameServices.submitScore(mtest.ml.leaderboardID, 2001);
				PlayerPrefs.SetInt("rating",PlayerPrefs.GetInt("rating")+2001);
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,23]);
			}
			if (product == 5)
			{
				PlayGameServices.submitScore(mtest.ml.leaderboardID, 3001);
				PlayerPrefs.SetInt("rating",PlayerPrefs.GetInt("rating")+3001);
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,24]);
			}
			if (product == 6)
			{
				PlayGameServices.submitScore(mtest.ml.leaderboardID, 5001);
				PlayerPrefs.SetInt("rating",PlayerPrefs.GetInt("rating")+5001);
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,25]);
			}

			// For numbers 1–6 the consumed id equals ProductSku(product), so the same pack can be
			// bought again.
			GoogleIAB.consumeProduct("rating"+product.ToString());  

		}
		
		//покупка NOADS
		if (product > 6 && product < 15)
		{
			// The expiry starts from today's day, month and year, read from the local clock as
			// text and parsed to floats. It is then moved forward by the pack's length.
			float day = 0f;
			float month = float.Parse(System.DateTime.Now.ToString("MM"));
			float year = float.Parse(System.DateTime.Now.ToString("yyyy"));
			day = float.Parse(System.DateTime.Now.ToString("dd"));

			if (product == 7) //NOADS_MONTH   1
			{
				// A purchase after the 28th jumps to the 1st of the month after next. Bought on
				// the 30th of March, this gives day 1 and month 5; bought on the 15th of March, it
				// gives the 15th of April.
				if (day > 28)
				{
					day = 1;
					month = month + 2;
				}
				else 
				{
					month = month + 1;
				}
				// A month past 12 wraps into the next year. For example, the 15th of December with
				// product 7 gives month 13, which becomes month 1 with the year incremented.
				if(month > 12) 
				{
					year ++;
					month = month - 12;
				}
			}
			// Same rule as product 7, but with three months. The 30th of November gives day 1 and
			// month 15, which wraps to month 3 of the next year.
			if (product == 8) //NOADS_ADD_MONTH   3
			{
				if (day > 28)
				{
					day = 1;
					month = month + 4;
				}
				else 
				{
					month = month + 3;
				}
				if(month > 12) 
				{
					year ++;
					month = month - 12;
				}
			}
			if (product == 9) //NOADS_ADD_HALF_YEAR   6
			{
				if (day > 28)
				{
					day = 1;
					month = month + 7;
				}
				else 
				{
					month = month + 6;
				}
				if(month > 12) 
				{
					year ++;
					month = month - 12;
				}
			}
			// The year-based packs keep today's day and month and only add years.
			if (product == 10) //NOADS_ADD_YEAR   12
			{
				
				year ++;
				
			}
			if (product == 11) //NOADS_ADD_5YEAR   60
			{
				year += 5;
			}
			if (product == 12) //NOADS_ADD_10YEAR   120
			{
				year += 10;
			}
			if (product == 13) //NOADS_ADD_50YEAR   600
			{
				year += 50;
			}
			if (product == 14) //NOADS_ADD_100YEAR   1200
			{
				year += 100;
			}

			// The expiry is saved under three float keys. Because it is computed from today, a new
			// pack replaces any earlier date instead of adding to it.
			PlayerPrefs.SetFloat("noads_day",day);
			PlayerPrefs.SetFloat("noads_month",month);
			PlayerPrefs.SetFloat("noads_year",year);
			
			if (product > 6 && product < 15) 
			{	
				// The date is shown as year-month-day, with Mathf.Floor dropping the decimals.
				// Months and days below 10 appear without a leading zero.
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,13] 	//вы активировали безреклажный режим до 
				           + "  " + Mathf.Floor(year).ToString ()
				           				    +"-"+ Mathf.Floor(month).ToString()
				           				   		+"-"+ Mathf.Floor(day).ToString()
				           );
			}
			
			// ProductSku gives ads1 to ads8 here, the same SKUs that btnAds1 to btnAds8 requested.
			GoogleIAB.consumeProduct(ProductSku(product));  //NOADS_ADD_...


			
		}

		//покупка GOLD
		if (product > 14 && product < 21)
		{
			// GOLD is set to the pack's amount, not added to the current balance. Buying product
			// 16 while 100 is stored leaves 250.
			if (product == 15) 
			{
				PlayerPrefs.SetInt("GOLD",160);
			}
			if (product == 16)
			{
				PlayerPrefs.SetInt("GOLD",250);
			}
			if (product == 17)
			{
				PlayerPrefs.SetInt("GOLD",350);
			}
			if (product == 18)
			{
				PlayerPrefs.SetInt("GOLD",500);
			}
			if (product == 19)
			{
				PlayerPrefs.SetInt("GOLD",700);
			}
			if (product == 20)
			{
				PlayerPrefs.SetInt("GOLD",1000);
			}
			
			// The thanks text index is 42 plus (product − 15), so product 20 uses index 47.
			if (product == 15) 
			{
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,42]+"!"); 
			}
			if (product == 16) 
			{
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,43]+"!"); 
			}
			if (product == 17) 
			{
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,44]+"!"); 
			}
			if (product == 18) 
			{
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,45]+"!"); 
			}
			if (product == 19) 
			{
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,46]+"!"); 
			}
			if (product == 20) 
			{
				ShowThanks(mtest.L.w[PlayerPrefs.GetInt("lang"),49,47]+"!"); 
			}
		}
	}

	private void	consumePurchaseSucceededEvent (GooglePurchase purchase)
	{
		
	}

	/// <summary>
	/// Maps purchase numbers to SKUs by range, with the suffix restarting at 1 in each range: 4
	/// gives rating4, 9 gives ads3 and 20 gives car6. Any number outside 1–20, including the
	/// default 0, gives null.
	/// </summary>
	private string	ProductSku (int p)
	{
		if (p > 0 && p < 7) return "rating" + p.ToString();
		if (p > 6 && p < 15) return "ads" + (p - 6).ToString();
		if (p > 14 && p < 21) return "car" + (p - 14).ToString();
		return null;
	}

	/// <summary>
	/// Runs every frame. GameObject.Find and FindGameObjectsWithTag return only active objects, so
	/// the texts can be written only while the window holding them is shown.
	/// </summary>
	private void Update ()
	{
		if(shop1.activeSelf && !isset) //Shop window 1
		{
			GameObject.Find("btn_shop_close").GetComponent<Text>().text	= mtest.L.w[PlayerPrefs.GetInt("lang"),48,1]; // <<<назад
			int i = 10; //index for texts from 49.10
			
			// Objects tagged shop are sorted by name so that each gets a fixed, consecutive
			// string. With shop1 open, the first by name gets [lang,49,10], the next [lang,49,11],
			// and so on.
			foreach(GameObject item in GameObject.FindGameObjectsWithTag("shop").OrderBy(go=>go.name).ToArray())
			{
				item.GetComponent<Text>().text = mtest.L.w[PlayerPrefs.GetInt("lang"),49,i];
				i = i + 1;
			}
			
			isset = true;
		}
		
		//shop2 btnShop2
		if(shop2.activeSelf && !isset) //Shop window 2
		{
			GameObject.Find("btn_shop_close").GetComponent<Text>().text	= mtest.L.w[PlayerPrefs.GetInt("lang"),48,1];
			GameObject.Find("0ttl_shop").GetComponent<Text>().text = mtest.L.w[PlayerPrefs.GetInt("lang"),49,12];
			// With three tagged texts in shop2, they receive indices 20, 21 and 22 in name order.
			int i = 20; //index for texts from 49.20

			foreach(GameObject item in GameObject.FindGameObjectsWithTag("shop").OrderBy(go=>go.name).ToArray())
			{
				item.GetComponent<Text>().text = mtest.L.w[PlayerPrefs.GetInt("lang"),49,i];
				i = i + 1;
			}
			isset = true;
		}
		
		//shop3 btnShop3
		if(shop3.activeSelf && !isset) //Shop window 3
		{
			GameObject.Find("btn_shop_close").GetComponent<Text>().text = mtest.L.w[PlayerPrefs.GetInt("lang"),48,1];		// <<<назад
			GameObject.Find("0ttl_shop").GetComponent<Text>().text = mtest.L.w[PlayerPrefs.GetInt("lang"),49,13];

			int i = 26; //index for texts from 49.26

			foreach(GameObject item in GameObject.FindGameObjectsWithTag("shop").OrderBy(go=>go.name).ToArray())
			{
				item.GetComponent<Text>().text = mtest.L.w[PlayerPrefs.GetInt("lang"),49,i];
				i = i + 1;
			}
			
			isset = true;
		}
		//shop4 btnShop1
		if(shop4.activeSelf && !isset) //Shop window 4
		{
			GameObject.Find("btn_shop_close").GetComponent<Text>().text	= mtest.L.w[PlayerPrefs.GetInt("lang"),48,1];
			GameObject.Find("0ttl_shop").GetComponent<Text>().text = mtest.L.w[PlayerPrefs.GetInt("lang"),49,11];
			int i = 36; //index for texts from 49.36

			foreach(GameObject item in GameObject.FindGameObjectsWithTag("shop").OrderBy(go=>go.name).ToArray())
			{
				item.GetComponent<Text>().text = mtest.L.w[PlayerPrefs.GetInt("lang"),49,i];
				i = i + 1;
			}
			isset = true;
		}
		
		
		// Clearing isset here lets the next opening of a window write its texts again in the
		// current language.
		if (!shop1.activeSelf || !shop2.activeSelf || !shop3.activeSelf || !shop4.activeSelf) //если окно содержащее текстовые поля неактивно
		isset = false;
		
		
	}
	
	/// <summary>
	/// Switches from the main shop window to shop4. A stored Snd of 0 plays the click sound.
	/// </summary>
	public void	btnShop1 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		shop1.SetActive(false);
		shop4.SetActive(true);
	}
	
	public void btnShop2 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		shop1.SetActive(false);
		shop2.SetActive(true);
	}

	public void btnShop3 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		shop1.SetActive(false);
		shop3.SetActive(true);
	}
	
	//если в окне шопа нажали RATING
	public void btnRating1 ()
	{
		// All buy buttons follow the same pattern: play the click when Snd is 0, set product,
		// initialise billing again, then request the SKU that ProductSku returns for that number.
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=1;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("rating1"); //добавление в рейтинг
	}
	public void btnRating2 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=2;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("rating2"); //добавление в рейтинг
	}
	public void btnRating3 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=3;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("rating3"); //добавление в рейтинг
	}
	public void btnRating4 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=4;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("rating4"); //добавление в рейтинг
	}
	public void btnRating5 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=5;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("rating5"); //добавление в рейтинг
	}
	public void btnRating6 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=6;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("rating6"); //добавление в рейтинг
	}
	
	//если в окне шопа нажали NOADS
	public void btnAds1 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=7;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("ads1");
	}
	
	public void btnAds2 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=8;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("ads2");
	}
	
	public void btnAds3 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=9;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("ads3");
	}
	
	public void btnAds4 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=10;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("ads4");
	}

	public void btnAds5 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=11;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("ads5");
	}
	
	public void btnAds6 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=12;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("ads6");
	}
	public void btnAds7 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=13;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("ads7");
	}
	public void btnAds8 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=14;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("ads8");
	}

	//если в окне шопа нажали GOLD
	public void btnCar1 ()
	{
		// The gold packs use the SKUs car1 to car6 for product numbers 15 to 20.
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=15;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("car1");
	}
	
	public void btnCar2 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=16;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("car2");
	}
	
	public void btnCar3 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=17;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("car3");
	}
	
	public void btnCar4 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=18;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("car4");
	}
	
	public void btnCar5 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=19;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("car5");
	}
	
	public void btnCar6 ()
	{
		if (PlayerPrefs.GetInt("Snd") == 0) GameObject.Find("click5").GetComponent<AudioSource>().Play();
		product=20;
		
		GoogleIAB.init(key);	//инициализация лицензионного ключа
		GoogleIAB.purchaseProduct("car6");
	}


	/// <summary>
	/// Acts as Back while a sub-window is open, and as Close while shop1 is shown.
	/// </summary>
	public void btnClose ()	//кнопка close в окне Back(назад) и закрытие магазина Close
	{
		if (shop2.activeSelf || shop3.activeSelf || shop4.activeSelf) //если в магазине выбрали любое допколичество, то вернуться назад
		{
			// FindGameObjectsWithTag finds only active objects, so only the wnd windows currently
			// shown are hidden.
			foreach(GameObject item in GameObject.FindGameObjectsWithTag("wnd"))
			{
				item.SetActive(false);
			}
			shop1.SetActive(true);
		}
		else
		{
			foreach(GameObject item in GameObject.FindGameObjectsWithTag("wnd"))
			{
				item.SetActive(false);
			}
			// The main menu reopens only when the UI state is main. Otherwise closing leaves no
			// shop window shown.
			if (mtest.ui.disp == UI_shooter.dis.main) mtest.ui.wndMainMenu.SetActive(true);
		}
	}
	
	public void btnCloseWnd01 ()
	{
		wnd01.SetActive(false);
	}
	
	//открытие магазина по кнопке ShowShop
	public void ShowShop()
	{
		// Hides every active wnd window first, so that only the shop is visible.
		foreach(GameObject item in GameObject.FindGameObjectsWithTag("wnd"))
		{
			item.SetActive(false);
		}
		shop1.SetActive(true);
	}
	
	private void ShowThanks(string str) 
	{
		// wnd01 must be activated first, because GameObject.Find does not return objects inside an
		// inactive window.
		wnd01.SetActive(true);
		GameObject.Find("ttl_wnd0").GetComponent<Text>().text = mtest.L.w[PlayerPrefs.GetInt("lang"),49,34]; //спасибо
		// The first text line is blanked so that no earlier message remains. The second line joins
		// the localized prefix at [lang,49,35] with the passed string.
		GameObject.Find("wnd0_txt").GetComponent<Text>().text = string.Empty; 
		GameObject.Find("wnd0_txt2").GetComponent<Text>().text =	mtest.L.w[PlayerPrefs.GetInt("lang"),49,35] //вы активировали
			                                                 + str;   
	}
	
	public void ReloadCars()
	{
	}
}
