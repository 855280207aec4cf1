using UnityEngine;
using System.Collections;

/// <summary>
/// Posts the career to the hall of fame on the game's server, beside MenuGUI's version check:
/// the player's name, money, reputation and play time, the flag that Pause passes ("Y" on the way
/// back to the menu, "N" on quit), the version and the hash.
/// </summary>
[System.Serializable]
public class HighScore : MonoBehaviour
{
	private string securityCode = "YOUR_SECURITY_CODE";
	private string urlHighScore = "http://www.game-updates.example/thegoodlife/highscore.php";

	public virtual void postScore(string flag)
	{
		WWWForm form = new WWWForm();
		form.AddField("name", StartGame._playerName);
		form.AddField("money", Simulation._player_money);
		form.AddField("reputation", Simulation._player_reputation.ToString());
		form.AddField("playtime", ((int)Simulation._play_time).ToString());
		form.AddField("flag", flag);
		form.AddField("version", StartGame._version);
		form.AddField("hash", securityCode);
		StartCoroutine(WaitForRequest(new WWW(urlHighScore, form)));
	}

	public virtual IEnumerator WaitForRequest(WWW www)
	{
		yield return www;
		if (www.error == null)
			Debug.Log("High score posted: " + www.text);
		else
			Debug.Log("WWW Error: " + www.error);
	}
}
