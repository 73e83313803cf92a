/*
 * Opens a map window and places icons for the player and for enemies on it. onShow hides every
 * object tagged "wnd", activates the map, positions the player icon, then rebuilds the enemy
 * icons.
 */
using UnityEngine;
using UnityEngine.UI;

public class wndmap : MonoBehaviour
{
    public GameObject wndMap;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void onShow()
    {
        GameObject[] w = GameObject.FindGameObjectsWithTag("wnd");
        foreach (GameObject ww in w)
        {
            ww.SetActive(false);
        }
        wndMap.SetActive(true);
        SetObjectPos(GameObject.Find("diver"), GameObject.Find("img_player"));
        SetEnemyPos();
    }

    public void SetEnemyPos()
    {
        int i = 0;
        // Icons from the previous opening carry the tag "img_car" and are destroyed first, so
        // repeated openings do not pile up copies.
        if (GameObject.FindGameObjectsWithTag("img_car").Length > 0)
        {
            foreach (GameObject g in GameObject.FindGameObjectsWithTag("img_car"))
            {
                Object.DestroyImmediate(g);
            }
        }

        foreach (GameObject go in GameObject.FindGameObjectsWithTag("Enemy"))
        {
            // Only the roles "Enemy" and "Boss" get icons, and every object tagged "Enemy" must
            // have a human_movement component.
            if (go.GetComponent<human_movement>().role == "Enemy" || go.GetComponent<human_movement>().role == "Boss")
            {
                // Clones the img_enemy1 template and adds a running counter to its name.
                GameObject img = (GameObject)Instantiate(GameObject.Find("img_enemy1"));
                img.GetComponent<Image>().enabled = true;
                img.transform.parent = GameObject.Find("img_map").transform;               
                img.name += "" + i;
                i++;
                img.tag = "img_car";
                SetObjectPos(go, img);      
            }
        }
    }

    public void SetObjectPos(GameObject g, GameObject img)
    {
        // World x and z, offset by 105 and divided by 290, give normalized anchors; for example, x
        // = 250 gives (250 - 105) / 290 = 0.5. Each icon spans 0.042 by 0.068 of the map, and it
        // is rotated by 270 minus the object's yaw.
        float x = (g.transform.position.x-105);
        float y = (g.transform.position.z-105);
        img.GetComponent<RectTransform>().anchorMin = new Vector2(x / 290, y / 290);
        img.GetComponent<RectTransform>().anchorMax = new Vector2(0.042f + x / 290, 0.068f + y / 290);
        img.GetComponent<RectTransform>().SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 0);
        img.GetComponent<RectTransform>().offsetMin = new Vector2(0, 0);
        img.GetComponent<RectTransform>().offsetMax = new Vector2(0, 0);       
        img.transform.eulerAngles = new Vector3(0, 0, 270 - g.transform.eulerAngles.y);
    }
}
