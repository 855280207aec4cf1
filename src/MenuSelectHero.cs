/*
 * Loops a hero's stand animation and makes it pickable: clicks and hover captions work only once
 * MenuGUI._warnUser is 2, and a click sets StartGame._player_hero only if no hero is chosen yet,
 * then opens name entry through MenuGUI.ShowInput.
 */
using UnityEngine;

[System.Serializable]
public class MenuSelectHero : MonoBehaviour 
{
	public int hero_ID;
	public TextMesh nameText;
		
	public void Start()
	{
		animation.wrapMode = WrapMode.Loop;
		animation["StandMenuF"].speed = 1.7f;
		animation.Play("StandMenuF");	
	}
		
	public void OnMouseUp()
	{
		if(MenuGUI._warnUser != 2)
			return;
		
		if(StartGame._player_hero == 0)
		{
			StartGame._player_hero = hero_ID;
			nameText.text = string.Empty;
		
			((MenuGUI)GameObject.Find("MenuController").GetComponent("MenuGUI")).ShowInput();
		}
		else
			Debug.Log("@@ StartGame._player_hero is not set to zero!");
	}
	
	public void OnMouseOver()
	{
		if(MenuGUI._warnUser != 2)
			return;
		
		if(hero_ID == 1)
			nameText.text = StartGame.str_Skipper9;
		else
			nameText.text = StartGame.str_Skipper10;
	}
	
	public void OnMouseExit()
	{
		nameText.text = string.Empty;
	}
}
