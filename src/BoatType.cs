/// <summary>Boat types of BoatValues.boatType as the earlier boat controller (pj) names them: 1 has no motor sound and takes the wind's boost.</summary>
public enum BoatType
{
	E_BOAT = 1
}
