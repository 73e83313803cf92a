/*
 * Builds button GUIStyles for the immediate-mode GUI: InitStyle copies the skin's button style
 * into slots 0 to 2 and gives each one a texture loaded from Resources.
 */
using UnityEngine;

public class style : MonoBehaviour {

	public GUIStyle[] btn_clr;
	private Texture2D img;
	
	public void InitStyle()
	{
		this.btn_clr = new GUIStyle[9];
		
		this.btn_clr[0] = new GUIStyle(GUI.skin.button);
		img = Resources.Load("1gr") as Texture2D;
		// A missing texture leaves the copied default background; normal and hover share one
		// texture, so hovering shows no change.
		if(img != null)
		{
			this.btn_clr[0].normal.background = img;
			this.btn_clr[0].hover.background = img;
		}
		
		this.btn_clr[1] = new GUIStyle(GUI.skin.button);
		img = Resources.Load("1bl") as Texture2D;
		if(img != null)
		{
			this.btn_clr[1].normal.background = img;
			this.btn_clr[1].hover.background = img;
		}
		
		this.btn_clr[2] = new GUIStyle(GUI.skin.button);
		img = Resources.Load("c") as Texture2D;
		if(img != null)
		{
			this.btn_clr[2].normal.background = img;
			this.btn_clr[2].hover.background = img;
		}
	}
}
