using UnityEngine;

public class levels:MonoBehaviour
{

	public GameObject Inter;


}
