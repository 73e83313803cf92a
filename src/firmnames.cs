/*
 * Fills cars with eight fixed brand strings in its constructor, while it, cosmetics and water are
 * not assigned here.
 */
using UnityEngine;

public class firmnames : MonoBehaviour {

	public string [] cars;
	public string [] it;
	public string [] cosmetics;
	public string [] water;
	// Use this for initialization
	public firmnames() {
		cars = new string[8];
		cars[0] = "Microsoft";
		cars[1] = "Viewsonic";
		cars[2] = "Bosch";
		cars[3] = "Apple";
		cars[4] = "Samsung";
		cars[5] = "Panasonic";
		cars[6] = "LG";
		cars[7] = "Sony";
		//initialization of car names
	}
}
