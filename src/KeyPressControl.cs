using UnityEngine;

/// <summary>
/// The game's keyboard controller: the space bar opens the top menu (HUD_top's tabs) when
/// Functions.notAllow allows it, in port (the boat tab) or on a treasure hunt at the surface (the
/// treasure tab), and closes it again.
/// </summary>
[System.Serializable]
public class KeyPressControl : MonoBehaviour
{
	public virtual void Update()
	{
		if (!Input.GetKeyDown(KeyCode.Space))
			return;
		if (Simulation._mode_menu)
			hideMenu();
		else if (Simulation._mode_port || (Simulation._mode_treasure && !Simulation._mode_dive) || !Simulation.Functions_inst.notAllow())
		{
			// The menu opens with no tab open; a view shown outside it (the treasure offer) leaves its tab set.
			resetTabs(Simulation.HUDTop_inst);
			Simulation.HUDTop_inst.StartCoroutine(Simulation.HUDTop_inst.showMenuHUD());
		}
	}

	private void resetTabs(HUD_top hud)
	{
		hud.map = hud.forecast = hud.rank = hud.sell = hud.skipper_stat = 1;
		hud.property = hud.boat = hud.treasure = hud.expenses = 1;
	}

	/// <summary>
	/// Closes the open tab and the boat shop and slides the top bar back. The tabs are reset before
	/// closing, since closing the boat tab calls back here.
	/// </summary>
	public virtual void hideMenu()
	{
		if (!Simulation._mode_menu)
			return;
		HUD_top hud = Simulation.HUDTop_inst;
		int map = hud.map, forecast = hud.forecast, rank = hud.rank, sell = hud.sell, skipper_stat = hud.skipper_stat;
		int property = hud.property, boat = hud.boat, treasure = hud.treasure, expenses = hud.expenses;
		resetTabs(hud);
		hud.closeHUD(map, forecast, rank, sell, skipper_stat, property, boat, treasure, expenses);
		Simulation.BIDBoat_inst.gameObject.active = false;
		hud.StopCoroutine("showTopHUD");
		hud.StartCoroutine("showTopHUD");
	}
}
