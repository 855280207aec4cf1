// Stand-in for the fly-through camera package's controller: switched on and off by `enabled`.
using UnityEngine;

public class FlythoughController : MonoBehaviour { }
