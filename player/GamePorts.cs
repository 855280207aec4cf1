// The ports of the game scene: a dock at each of Simulation._portsPosition with what PortSensor, DockingSensor,
// ParkingLabel, AnchorScript and the bollard (Kavos) look up, and the parking zone (tag ParkingZone) that
// PortSensor moves to the dock's berth. The layout round a port is a placeholder: the berth lies where the
// tutorial leaves the boat near port 25 (BerthOffset from the port), the port's sensor is centred on it.
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
	/// <summary>Where a port's berth lies from the port's position.</summary>
	public static readonly Vector3 BerthOffset = new Vector3(-26f, 0f, -125f);

	static void BuildPorts(Player player)
	{
		// the zone waits out of the way until a port's sensor moves it to the berth
		GameObject zone = GameObject.FindWithTag("ParkingZone");
		zone.transform.position = new Vector3(0f, -500f, 0f);
		zone.layer = LayerMask.NameToLayer("Ignore Raycast");
		BoxCollider box = Add<BoxCollider>(zone);
		box.isTrigger = true;
		box.size = new Vector3(12f, 10f, 20f);
		ParkingZone parking = Add<ParkingZone>(zone);
		parking.hudSkin = Skin(player);
		parking.click = Clip("click");

		// the port table is the game's own (Simulation.Awake fills it again)
		Simulation._totalPorts = 52;
		Object.FindObjectOfType<Simulation>().InitConstantArrays();
		Texture2D[] ranks = Enumerable.Range(0, 6).Select(i => Tex("rankTitle" + i)).ToArray();
		for (int no = 0; no < Simulation._totalPorts; no++) BuildPort(no, ranks);
	}

	static GameObject PortPart(string name, Transform dock, Vector3 fromBerth, float trigger = 0f)
	{
		GameObject go = Obj(name, dock);
		go.transform.position = dock.position + BerthOffset + fromBerth;
		if (trigger > 0f)
		{
			BoxCollider box = Add<BoxCollider>(go);
			box.isTrigger = true;
			box.size = new Vector3(trigger, 40f, trigger);
		}
		return go;
	}

	/// <summary>A dock (PortSensor's parent, Simulation._selectedDock): the port's sensor, also the harbour entry
	/// (DockingSensor) with its camera position, the berth, the tourists' spots, the label, the anchor and a bollard.</summary>
	static void BuildPort(int no, Texture2D[] ranks)
	{
		Vector2 at = Simulation._portsPosition[no];
		Transform dock = Obj("Port" + no).transform;
		dock.position = new Vector3(at.x, 0f, at.y);

		GameObject cam = PortPart("CamPosition", dock, new Vector3(-30f, 12f, -10f));
		Add<AudioSource>(cam).playOnAwake = false;
		// the harbour's entry is the port's sensor's box too (one collider a port keeps the physics light)
		GameObject sensor = PortPart("PortSensor", dock, Vector3.zero, 180f);
		DockingSensor entry = Add<DockingSensor>(sensor);
		entry.CamPosition = cam;
		entry.PortLights = Obj("PortLights", dock);
		Add<Light>(entry.PortLights);

		GameObject label = Obj("ParkingLabel", dock);
		Add<ParkingLabel>(label);
		Add<SelfRotateLabel>(label);
		Add<SelfPingPongLabel>(label);
		Add<TextMesh>(Obj("Name", label.transform));
		Add<MeshRenderer>(Obj("PortReputation", label.transform));

		Add<AnchorScript>(PortPart("anchor", dock, new Vector3(0f, 6f, 0f))).myLabel = PortPart("Anchor-Label", dock, new Vector3(0f, 8f, 0f));
		GameObject bollard = PortPart("kavos1", dock, new Vector3(7f, 1f, 0f));
		Add<BoxCollider>(bollard);
		Add<Kavos>(bollard);

		GameObject berth = PortPart("Prop1", dock, Vector3.zero);
		Add<MeshRenderer>(berth);
		// the tourists' spots on the quay (the spot's name picks the pose)
		string[] kinds = { "spawn1", "spawn2", "spawn3", "spawn5", "spawn4", "spawn2", "spawn3" };
		Transform[] spots = kinds.Select((k, i) => PortPart(k, dock, new Vector3(14f + 3f * i, 1f, 4f)).transform).ToArray();
		// the walk's path: the spot's children (HumanPath follows its parent's other children)
		foreach (Vector3 p in new[] { new Vector3(0f, 0f, 8f), new Vector3(-8f, 0f, 8f), new Vector3(-8f, 0f, 0f), Vector3.zero })
			Point("Path", spots[4], spots[4].position + p);

		PortSensor port = Add<PortSensor>(sensor);
		port.portNo = no;
		port.parkingLabel = label;
		port.Props = new[] { berth.transform };
		port.spotsPrefabs = spots;
		port.rankTitles = ranks;
	}
}
