/*
 * Adds the Inter object reference to the levels script.
 */
using UnityEngine;

public partial class levels:MonoBehaviour
{

	public GameObject Inter;


}
