// Stand-ins for the camera's image effects (FastBloom, Crease, MotionBlur, EdgeDetectEffectNormals) and a path editor's iTweenPath: behaviours holding their values; nothing is drawn.
using UnityEngine;

public class FastBloom : MonoBehaviour { }

public class Crease : MonoBehaviour { public float intensity; }

public class MotionBlur : MonoBehaviour { public float blurAmount; }

public class EdgeDetectEffectNormals : MonoBehaviour { public float sensitivityDepth, edgesOnly, sampleDist; }

public class iTweenPath : MonoBehaviour { }
