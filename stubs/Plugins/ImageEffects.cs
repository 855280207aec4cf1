// Stand-ins for the camera image effects (blur, anti-aliasing, depth of field, the underwater look):
// components that the scripts switch on and off; nothing is drawn.
using UnityEngine;

public class BlurEffect : MonoBehaviour { }
public class AntialiasingAsPostEffect : MonoBehaviour { }
public class DepthOfField : MonoBehaviour { }
public class WaterPostEffect : MonoBehaviour { }
