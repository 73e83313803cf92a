/*
 * An empty MonoBehaviour component type that declares no fields or behaviour.
 */
using UnityEngine;

public class arrow : MonoBehaviour {
}
