/// <summary>The layers the earlier boat controller (pj) compares by number; NPC boats are on layer 20 (PortSensorTest).</summary>
public enum GameLayer
{
	NPC = 20
}
