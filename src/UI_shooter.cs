/*
 * Drives the game's menu windows. Update waits until mtest exposes ml and a language table, copies
 * them into m and L, and sets classch. OnGUI then runs on every GUI event and reads disp to choose
 * what to fill: it relabels the main-menu buttons, shows or hides the MenuPan background and fills
 * the start window or the current how-to page. Windows tagged wnd are hidden once per display
 * change through onWndDisable, which remembers the last display in chdisp. A separate XML
 * component has Load and Save buttons that read and write the Lang table as an XML file under
 * Application.dataPath.
 */
using System;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;
using P31RestKit;


/// <summary>
/// Start stores this instance as mtest.ui, and ShowMsg reaches wnd0 through that static reference
/// rather than through this.
/// </summary>
public class UI_shooter : MonoBehaviour
{
	
	/// <summary>
	/// no (0) marks an empty slot; OnGUI resets nextdisp to no once it equals disp.
	/// </summary>
	public enum dis{no=0,lang,main,multi,single,startgame,help1,dead, endg,howto,congr, startlev}
    public GameObject wndGamePlay;
    public GameObject wndMainMenu;
    public GameObject wndLang;
    public GameObject wndStartGame;
    public GameObject wndEndGame;
    public GameObject wnd0;
    public GameObject wndHelp1;
    public GameObject wndHowto;
    public GameObject wndHowto2;
    public GameObject menuMulti;	
    public GameObject wndWeap;
    public GameObject wndShop;
    public GameObject wndReset;
    public GameObject cam;
    public dis disp;
    public dis nextdisp;
    public dis prevdisp;
    /// <summary>
    /// Holds the display for which onWndDisable last hid the windows, so the hiding happens once
    /// per change and not on every OnGUI event.
    /// </summary>
    public dis chdisp;
    public dis ndisp2;
    public dis last_sound_disp;
    public bool isDead;
    /// <summary>
    /// Set by Update once m and L have been fetched. GameReset clears it, which makes Update fetch
    /// them again.
    /// </summary>
    public bool classch;
    public bool isXMLLoaded;

    public multigame_shooter m;
    private Lang L;
    /// <summary>
    /// Read from the "lang" PlayerPrefs key and used as the first index into L.w. 0 means no
    /// language has been chosen yet, and 1 switches the menu background sprite.
    /// </summary>
    public int lngN;//номер языка
    /// <summary>
    /// Ranges over 0–2. It picks the column of the how-to text table, the image file number
    /// (cpage+1) and which page button is highlighted.
    /// </summary>
    public int cpage=0;//текущая страница
    /// <summary>
    /// Clears the death flag, the pending display and classch. It then resets the diver's movement
    /// and death state and the level, and zeroes deadtime on every active object tagged Enemy.
    /// </summary>
    public void GameReset()
    {
        isDead=false;
		nextdisp=dis.no;
        classch=false;
        GameObject.Find("diver").GetComponent<human_movement>().onReset();
        GameObject.Find("diver").GetComponent<human_movement>().DeathReset();
        mtest.lev.LevelReset();
        foreach(GameObject go in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            go.GetComponent<human_movement>().deadtime=0;
        }
        
    }

    void Start()
    {
        // PlayerPrefs.GetInt returns 0 when the key is absent, so a first run reads 0 and the
        // language picker is shown.
        lngN = PlayerPrefs.GetInt("lang");
        if (lngN == 1)
        {
            GameObject.Find("MenuPan").GetComponent<Image>().sprite=Resources.Load<Sprite>("preloader_ru");
        }


        coords.Start();
        // Must come before the next line, which reaches the gameplay window through mtest.ui.
        mtest.ui=this;
        mtest.ui.wndGamePlay.SetActive(false);
        if(PlayerPrefs.GetInt("lang")==0)
        {
            wndLang.SetActive(true);
        }
        else
        {
            GameReset();
            disp=dis.main;
            wndMainMenu.SetActive(true);
        }
    }
    /// <summary>
    /// Unity can call OnGUI several times per frame, once per GUI event, so everything here repeats
    /// per event. Window hiding is guarded by chdisp in onWndDisable.
    /// </summary>
    void OnGUI()
    {
        if(nextdisp==disp)nextdisp=dis.no;

        if(disp==dis.main && wndMainMenu.activeSelf && classch)
        {
            int c=0;
            // FindGameObjectsWithTag gives no fixed order, so the buttons are sorted by name. The
            // first by name gets L.w[lngN,32,0], the second gets [lngN,32,1], and so on.
            foreach(GameObject go in GameObject.FindGameObjectsWithTag("menu1").OrderBy(go=>go.name).ToArray())
            {
                go.GetComponentInChildren<Text>().text=L.w[lngN,32,c];
                c++;
            }



        }

        // The background shows only on the main menu or while the language picker is open. The
        // enabled check avoids setting it again on every event.
        if(disp==dis.main || wndLang.activeSelf)
        {
            if(!GameObject.Find("MenuPan").GetComponent<Image>().enabled)
            {
                GameObject.Find("MenuPan").GetComponent<Image>().enabled=true;
            }          
        }
        else
        {
            GameObject.Find("MenuPan").GetComponent<Image>().enabled=false;
        }


        if(disp==dis.startgame)
        {
            onWndDisable(disp);
            wnd0.SetActive(true);
            // Title comes from group 1 and body from group 2 of the current language. wnd0_txt2 is
            // blanked so earlier text doesn't linger.
            GameObject.Find("ttl_wnd0").GetComponent<Text>().text=L.w[lngN,1,0];
            GameObject.Find("wnd0_txt2").GetComponent<Text>().text=String.Empty;
            GameObject.Find("wnd0_txt").GetComponent<Text>().text=L.w[lngN,2,0];                             
        }

        if(disp==dis.howto)
        {
            onWndDisable(disp);
            wndHowto.SetActive(true);
            GameObject.Find("ttl_help1").GetComponent<Text>().text=L.w[lngN,32,1];
			// Indexed [row, page]; only rows 0–7 of pages 0–2 are filled. Page 0 takes group 17
			// items 0–7, page 1 takes group 17 items 8–9 and then group 18 items 0–5, and page 2
			// takes group 18 items 6–13.
			string[,] txt=new string[10,10];
			//страница 1
			txt[0,0]=L.w[lngN,17,0];
			txt[1,0]=L.w[lngN,17,1];
			txt[2,0]=L.w[lngN,17,2];
			txt[3,0]=L.w[lngN,17,3];
			txt[4,0]=L.w[lngN,17,4];
			txt[5,0]=L.w[lngN,17,5];
            txt[6,0]=L.w[lngN,17,6];
            txt[7,0]=L.w[lngN,17,7];
         
         	//страница2

			txt[0,1]=L.w[lngN,17,8];
			txt[1,1]=L.w[lngN,17,9];
			txt[2,1]=L.w[lngN,18,0];
			txt[3,1]=L.w[lngN,18,1];
			txt[4,1]=L.w[lngN,18,2];
			txt[5,1]=L.w[lngN,18,3];
			txt[6,1]=L.w[lngN,18,4];
			txt[7,1]=L.w[lngN,18,5];

		//страница 3
			txt[0,2]=L.w[lngN,18,6];
			txt[1,2]=L.w[lngN,18,7];
			txt[2,2]=L.w[lngN,18,8];
			txt[3,2]=L.w[lngN,18,9];
			txt[4,2]=L.w[lngN,18,10];
			txt[5,2]=L.w[lngN,18,11];
			txt[6,2]=L.w[lngN,18,12];
			txt[7,2]=L.w[lngN,18,13];


            int c=0;
            // The c-th howto text by name gets row c of page cpage. For example, with cpage=1 the
            // third text gets txt[2,1], which is L.w[lngN,18,0]. Rows 8–9 are null.
            foreach(GameObject go in GameObject.FindGameObjectsWithTag("howto").OrderBy(go=>go.name).ToArray())
            {
                go.GetComponent<Text>().text=txt[c,cpage];
                c++;
            }

			
            c=0;
            foreach(GameObject go in GameObject.FindGameObjectsWithTag("howto_img").OrderBy(go=>go.name).ToArray())
            {
                // The path is built from page and position: with cpage=2 the second image loads
                // "img/howto/ico_howto3-2". Resources.Load returns null if no such sprite exists.
                go.GetComponent<Image>().sprite=Resources.Load<Sprite>("img/howto/ico_howto"+(cpage+1).ToString()+"-"+(c+1).ToString());
                c++;
            }



            // Exactly one of the three page buttons gets the highlighted btn_howtoH sprite, namely
            // the one matching cpage.
            if(cpage==0)GameObject.Find("btn_howto1").GetComponent<Image>().sprite=Resources.Load<Sprite>("img/btn_howtoH");
            else GameObject.Find("btn_howto1").GetComponent<Image>().sprite=Resources.Load<Sprite>("img/btn_howto");

             if(cpage==1)GameObject.Find("btn_howto2").GetComponent<Image>().sprite=Resources.Load<Sprite>("img/btn_howtoH");
            else GameObject.Find("btn_howto2").GetComponent<Image>().sprite=Resources.Load<Sprite>("img/btn_howto");

            if(cpage==2)GameObject.Find("btn_howto3").GetComponent<Image>().sprite=Resources.Load<Sprite>("img/btn_howtoH");
            else GameObject.Find("btn_howto3").GetComponent<Image>().sprite=Resources.Load<Sprite>("img/btn_howto");


        }



        if(Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape clears the current display and resets the level through GameReset before
            // choosing, by the display it cleared, between the main menu and quitting.
            dis was=disp;
            disp=dis.no;
            GameReset();            
            bool b=false;
            if(was==dis.single)
            {
                disp=dis.main;
                b=true;
            }

            if(was==dis.multi)
            {
                disp=dis.main;
                b=true;
            }


            // Application.Quit has no effect when running inside the Unity editor.
            if(!b)Application.Quit();
            else
            {
                // Back to the main menu as the back button goes there, leaving a multiplayer room.
                if(mtest.ml.f!=multigame_shooter.fase.no)
                {
                    mtest.ml.f=multigame_shooter.fase.no;
                    GPGMultiplayer.leaveRoom();
                }
                onWndDisable(disp);
                wndMainMenu.SetActive(true);
                wndGamePlay.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Opens wnd0 with a title, body text in wnd0_txt3 and an image loaded from Resources under
    /// town/missions/. The image and its border stay enabled until onWndDisable hides wnd0 on the
    /// next display change.
    /// </summary>
    public void ShowMsg(string ttl, string txt,string img)
    {
        mtest.ui.wnd0.SetActive(true);
        GameObject.Find("img_wnd0").GetComponent<Image>().sprite=Resources.Load<Sprite>("town/missions/"+img);
        GameObject.Find("ttl_wnd0").GetComponent<Text>().text=ttl;
        GameObject.Find("img_wnd0").GetComponent<Image>().enabled=true;
        GameObject.Find("img_wnd0_border").GetComponent<Image>().enabled=true;
        GameObject.Find("wnd0_txt3").GetComponent<Text>().text=txt;
    }

    public bool isWndActive()
    {
        // Returns true when any active object tagged wnd is found, and false when there are none.
        bool b=false;
        foreach(GameObject o in GameObject.FindGameObjectsWithTag("wnd"))
        {
            if(o.activeSelf)b=true;
        }

        return b;
    }

    void Update()
    {
        // Polls every frame until both mtest.ml and the language table exist, so L is null until
        // then.
        if(!classch)
        {
            
            if(mtest.ml!=null && mtest.L.w != null)
            {
                m=mtest.ml;
                L=mtest.L;                
                classch=true;
            }
        }



    }


    public void onWndDisable(dis d)
    {
        // d is only compared with chdisp. The first call for a new display hides every wnd window
        // and records d, and later calls for the same display do nothing.
        if(chdisp!=d)
        {
            GameObject[] go=GameObject.FindGameObjectsWithTag("wnd");
            foreach(GameObject g in go)
            {
                // wnd0's image and border are disabled before the window is hidden, so wnd0 opened
                // later without ShowMsg shows no stale mission image.
                if(g.name=="wnd0" && g.activeSelf && GameObject.Find("img_wnd0").GetComponent<Image>().enabled)
                {
                    GameObject.Find("img_wnd0").GetComponent<Image>().enabled=false;
                    GameObject.Find("img_wnd0_border").GetComponent<Image>().enabled=false;
                }
                g.SetActive(false);
            }
            chdisp=d;
        }        
    }
}


/// <summary>
/// Debug component: Load reads eng.xml into _data and deserializes it into L, and Save serializes L
/// and overwrites the file.
/// </summary>
public class XML : MonoBehaviour
{
    private Rect _Save;
    private Rect _Load;
    private Rect _SaveMSG;
    private Rect _LoadMSG;
    private bool _ShouldSave;
    private bool _ShouldLoad;
    private bool _SwitchSave;
    private bool _SwitchLoad;
    private string _FileLocation;
    private string _FileName;
    public GameObject _Player;
    private UserData myData;
    private Lang L;
	private string _PlayerName;
	private string _data;
    private Vector3 VPosition;
    

    void Start()
    {
        _FileLocation = Application.dataPath;
        _FileName = "eng.xml";
		_PlayerName = "Joe Schmoe";
        myData = new UserData();
        L = default(Lang);
    }

    void Update()
    {
    }

    void OnGUI()
    {
		//Does user want to load a saved .xml file?
		if(GUI.Button(new Rect(0, 5, 100, 50), "Load"))
        {
            GUI.Label(_LoadMSG, "Loading from: " + _FileLocation);
            LoadXML();
            // An empty file skips deserialization, which leaves L unchanged.
            if (_data != String.Empty)
            {
                
                // DeserializeObject returns object, so the result is cast back to Lang here.
                L=(Lang)DeserializeObject(_data);
            }
        }
		//Does user want to create a new .xml file?
        if (GUI.Button(new Rect(0, 60, 100, 50), "Save"))
        {
            GUI.Label(_SaveMSG, "Saving to: " + _FileLocation);                    
            _data = SerializeObject(L);
            CreateXML();            
        }
    }

    #region UTF8 Test

    // UTF8 conversion. Dunno if we need it. Probably...
    private string UTF8ByteArrayToString(Byte[] characters)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        string constructedString = encoding.GetString(characters);
        return (constructedString);
    }

    //UTF8 conversion. Dunno if we need it. Probably...
    private Byte[] StringToUTF8ByteArray(String pXmlString)
    {
        UTF8Encoding encoding = new UTF8Encoding();
        Byte[] byteArray = encoding.GetBytes(pXmlString);
        return byteArray;
    }

    //Serialize the object to XML and return as a string.
    private string SerializeObject(object pObject)
    {
        string XmlizedString = null;
        MemoryStream memoryStream = new MemoryStream();
        // The serializer is built for Lang whatever pObject's type is. Passing any other type
        // makes Serialize throw InvalidOperationException.
        XmlSerializer xs = new XmlSerializer(typeof(Lang));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        xs.Serialize(xmlTextWriter, pObject);
        memoryStream = (MemoryStream)xmlTextWriter.BaseStream;
        // The UTF-8 bytes written to the memory stream are decoded back into a string, which
        // CreateXML then writes to disk.
        XmlizedString = UTF8ByteArrayToString(memoryStream.ToArray());
        return XmlizedString;
    }

    //return object as a Lang class.
    private object DeserializeObject(string pXmlizedString)
    {
        XmlSerializer xs = new XmlSerializer(typeof(Lang));
        // The string is re-encoded to UTF-8 bytes so that XmlReader can read it from a stream.
        MemoryStream memoryStream = new MemoryStream(StringToUTF8ByteArray(pXmlizedString));
        XmlTextWriter xmlTextWriter = new XmlTextWriter(memoryStream, Encoding.UTF8);
        XmlReaderSettings settings = new XmlReaderSettings();
        // DTD processing is ignored and no resolver is set, so DOCTYPE content is skipped and no
        // external resources are fetched while parsing.
        settings.DtdProcessing = DtdProcessing.Ignore;
        settings.XmlResolver = null;
        XmlReader xmlReader = XmlReader.Create(memoryStream, settings);
        return xs.Deserialize(xmlReader);
    }
    #endregion




    //Create XML and write down values.
    private void CreateXML()
    {
        StreamWriter sw;
        FileInfo t = new FileInfo(_FileLocation + "\\" + _FileName);
        // Any existing file is deleted and recreated, so afterwards it holds only _data.
        // CreateText writes UTF-8.
        if (!t.Exists)
        {
           sw = t.CreateText();
        }
        else
        {
            t.Delete();
            sw = t.CreateText();
        }		
        sw.Write(_data);
        sw.Close();
        Debug.Log("File written.");
    }
    //Load XML file.
    private void LoadXML()
    {
        // File.OpenText throws FileNotFoundException if eng.xml is missing, and the exception
        // propagates out of the Load button handler in OnGUI.
        StreamReader r = File.OpenText(_FileLocation + "\\" + _FileName);
        string _info = r.ReadToEnd();
        r.Close();
        _data=_info;
        Debug.Log("File Read");
    }
}
