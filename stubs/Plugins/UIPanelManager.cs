// Stand-in for the GUI panels package's UIPanelManager: its panels are child objects named like the panel;
// BringIn shows one and hides the others, Dismiss hides the current one.
using UnityEngine;

public class UIPanelManager : MonoBehaviour
{
	public string CurrentPanel;

	public void BringIn(string panelName)
	{
		foreach (Transform panel in transform) panel.gameObject.SetActive(panel.name == panelName);
		CurrentPanel = panelName;
	}

	public void Dismiss()
	{
		foreach (Transform panel in transform) if (panel.name == CurrentPanel) panel.gameObject.SetActive(false);
		CurrentPanel = null;
	}
}
