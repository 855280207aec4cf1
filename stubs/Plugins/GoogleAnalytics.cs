// Stand-in for the analytics package: a component that Pause holds; nothing is sent.
using UnityEngine;

public class GoogleAnalytics : MonoBehaviour { }
