// Stand-in for the camera effect (not its code) that HUDFPS and options look up by name:
// a plain component that is on or off.
public class DepthOfFieldScatter : UnityEngine.MonoBehaviour { }
