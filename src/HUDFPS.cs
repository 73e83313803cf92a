using UnityEngine;
using UnityEngine.UI;

public class HUDFPS : MonoBehaviour
{
	int lev = 1;
	float deltatime = 3;
	float deltatime0 = 10;
	int interval = 3;

	bool debuggg = false;

	string msg = string.Empty;

	// Attach this to a UI Text to make a frames/second indicator.
	//
	// It calculates frames/second over each updateInterval,
	// so the display does not keep changing wildly.
	//
	// It is also fairly accurate at very low FPS counts (<10).
	// We do this not by simply counting frames per interval, but
	// by accumulating FPS for each frame. This way we end up with
	// correct overall FPS even if the interval renders something like
	// 5.5 frames.

	public float updateInterval = 0.5f;

	private float accum; // FPS accumulated over the interval
	private int frames; // Frames drawn over the interval
	private float timeleft; // Left time for current interval
	private int sumcnt = 0;
	private int cnt = 0;
	private bool GroundDisabled = false;
	private bool isgraf0 = false;
	private int m20 = 0;
	private int m30 = 0;
	private int m50 = 0;
	private int m60 = 0;
	void Start()
	{
		if (PlayerPrefs.GetInt("isgraf0") == 1)
			isgraf0 = true;

		timeleft = updateInterval;
	}
	
	float mm_speed;

	void Update()
	{
		timeleft -= Time.deltaTime;
		accum += Time.timeScale / Time.deltaTime;
		++frames;
		
		// Interval ended - update GUI text and start new interval
		if (timeleft <= 0.0)
		{
			float fps = accum / frames;
			string format = System.String.Format("{0:F2} FPS", fps);
			timeleft = updateInterval;

			if (fps < 10)
				++cnt;
			if (fps > 20)
				++m20;
			if (fps > 30)
				++m30;
			if (fps > 50)
				++m50;
			if (fps > 60)
				++m60;

			++sumcnt;

			if (Time.time > deltatime && !isgraf0)
			{
				isgraf0 = true;

				if ((float)m20 / sumcnt > 0.8f)
				{
					PlayerPrefs.SetInt("Graf1", 1);
					if (GameObject.FindGameObjectsWithTag("graf1").Length == 0)
					{
						Instantiate(Resources.Load("2", typeof(GameObject)));
					}
				}
				if ((float)m30 / sumcnt > 0.8f)
				{
					PlayerPrefs.SetInt("Graf2", 1);
					if (GameObject.FindGameObjectsWithTag("graf2").Length == 0)
						Instantiate(Resources.Load("3", typeof(GameObject)));
				}
				if ((float)m50 / sumcnt > 0.8f)
					GameObject.Find("Terrain").GetComponent<Terrain>().drawTreesAndFoliage = true;

				if ((float)m60 / sumcnt > 0.8f)
				{
					PlayerPrefs.SetInt("Graf3", 1);
					if (GameObject.FindGameObjectsWithTag("graf3").Length == 0)
					{
						Instantiate(Resources.Load("0", typeof(GameObject)));
						Instantiate(Resources.Load("1", typeof(GameObject)));
						Instantiate(Resources.Load("4", typeof(GameObject)));
						Instantiate(Resources.Load("5", typeof(GameObject)));
						Instantiate(Resources.Load("6", typeof(GameObject)));
					}
				}
				PlayerPrefs.SetInt("isgraf0", 1);
			}
			if (Time.time > deltatime)
			{
				if ((float)cnt / sumcnt > 0.4f)
				{
					PlayerPrefs.SetInt("Overload", 1);
					if (GameObject.FindGameObjectsWithTag("graf4").Length > 0)
					{
						MonoBehaviour a = GameObject.Find("Cam1").GetComponent("DepthOfFieldScatter") as MonoBehaviour;
						a.enabled = false;
						Terrain terr = GameObject.Find("Terrain").GetComponent<Terrain>();
						terr.drawTreesAndFoliage = false;

						PlayerPrefs.SetInt("Graf4", 0);
					}
					else
					if (GameObject.FindGameObjectsWithTag("graf3").Length > 0)
					{
						Terrain terr = GameObject.Find("Terrain").GetComponent<Terrain>();
						terr.drawTreesAndFoliage = true;

						foreach (var item in GameObject.FindGameObjectsWithTag("graf3"))
							Destroy(item);
						PlayerPrefs.SetInt("Graf3", 0);

					}
					else
					if (GameObject.FindGameObjectsWithTag("graf2").Length > 0)
					{
						foreach (var item in GameObject.FindGameObjectsWithTag("graf2"))
							Destroy(item);
						PlayerPrefs.SetInt("Graf2", 0);

					}
					else
					if (GameObject.FindGameObjectsWithTag("graf1").Length > 0)
					{
						PlayerPrefs.SetInt("Graf1", 0);
						foreach (var item in GameObject.FindGameObjectsWithTag("graf1"))
							Destroy(item);

					}
					else if (GameObject.Find("Terrain").GetComponent<Terrain>().drawTreesAndFoliage == true)
					{
						GameObject.Find("Terrain").GetComponent<Terrain>().drawTreesAndFoliage = false;
					}

					isgraf0 = true;
					PlayerPrefs.SetInt("isgraf0", 0);
				}
				else
				{
					PlayerPrefs.SetInt("Overload", 0);
				}
				deltatime = Time.time + interval;

				cnt = 0;
				sumcnt = 0;


			}
			if (debuggg)
				GetComponent<Text>().text = msg + "  " + format + " : " + cnt;
			accum = 0.0f;
			frames = 0;
		}
		if (cnt > 10000)
			cnt = 0;

	}
}
