/*
 * Shows up to three kill lines in wnd, each with two names and a weapon sprite, filled in the
 * order p1, p2, p3. t is set 10 seconds after the latest entry; once it passes, Update hides the
 * rows and the window, and the next ShowStat starts again at p1.
 */
using UnityEngine;
using UnityEngine.UI;

public class kills_stat : MonoBehaviour {
	public GameObject wnd;
	public GameObject p1;
	public GameObject p2;
	public GameObject p3;
	public float t;
	int act_num=0;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(t<Time.time && wnd.gameObject.activeSelf){
		
		HideStat();
		
		}
	}
	public void HideStat(){
		p1.SetActive(false);
		p2.SetActive(false);
		p3.SetActive(false);
		
		wnd.SetActive(false);
	}
	/// <summary>
	/// The checks run in order. An expired feed fills p1 and leaves t in the past, so the later
	/// checks fail in that call. Testing act_num 1 before act_num 0 keeps the p2 write from also
	/// filling p3 in the same call, and a fourth entry in the window fills no row but still extends
	/// t.
	/// </summary>
	public void ShowStat(string n1, string n2, int weap_id){
		
		wnd.SetActive(true);
			
		if(t<=Time.time){
			
			p1.SetActive(true);
			GameObject.Find ("txt_stat11").GetComponent<Text>().text = n1;
			GameObject.Find ("txt_stat12").GetComponent<Text>().text = n2;

			GameObject.Find ("img_stat1").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/gun"+weap_id+"_stat");
			act_num=0;
		}
		if(t>Time.time && act_num==1){
			
			p3.SetActive(true);
			GameObject.Find ("txt_stat31").GetComponent<Text>().text = n1;
			GameObject.Find ("txt_stat32").GetComponent<Text>().text = n2;
			GameObject.Find ("img_stat3").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/gun"+weap_id+"_stat");
			act_num=2;
		}
		if(t>Time.time && act_num==0){
			
			p2.SetActive(true);
			GameObject.Find ("txt_stat21").GetComponent<Text>().text = n1;
			GameObject.Find ("txt_stat22").GetComponent<Text>().text = n2;
			GameObject.Find ("img_stat2").GetComponent<Image>().sprite = Resources.Load<Sprite>("town/gun"+weap_id+"_stat");
			act_num=1;
		}
		t = Time.time+10f;
	}
}
