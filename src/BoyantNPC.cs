/*
 * Floats a rigidbody on the Ocean with one buoyancy force per physics step. Start copies mass and
 * angular drag onto the rigidbody and finds the ocean. FixedUpdate reads the water height under
 * the object's centre and turns the depth into a 0–1 submerged fraction over the box height
 * size.y. It then applies volume × fraction × mag against gravity, at a point shifted toward
 * whichever end of the tilted hull is lower.
 */
using UnityEngine;
[System.Serializable, RequireComponent(typeof(Rigidbody))] public class BoyantNPC : MonoBehaviour {
	public int mass;
	public Vector3 drag;
	public float angularDrag;
	public Vector3 size;
	public int volume;
	public float waveFreq1;
	public float waveXMotion1;
	public float waveYMotion1;
	public float waveFreq2;
	public float waveXMotion2;
	public float waveYMotion2;
	public float waveFreq3;
	public float waveXMotion3;
	public float waveYMotion3;
	public float mag;
	private Transform tr;
	private Ocean waterSurface;
	private float waterLevel;
	private float distanceFromWaterLevel;
	private Vector3 buoyancyPos;
	public float percentUnderWater;
	public BoyantNPC() {
		mass = 3000;
		drag = new Vector3(6f,4f,0.2f);
		angularDrag = 0.8f;
		size = new Vector3(3f,3f,10f);
		volume = 9000;
		waveXMotion1 = 0.08f;
		waveYMotion1 = 0.015f;
		waveFreq2 = 1.3f;
		waveXMotion2 = 0.025f;
		waveYMotion2 = 0.1f;
		waveFreq3 = 0.3f;
		waveXMotion3 = 0.125f;
		waveYMotion3 = 0.03f;
		mag = 1.0f;
	}
	public virtual void Start() {
		rigidbody.interpolation = RigidbodyInterpolation.None;
		rigidbody.mass = mass;
		rigidbody.useGravity = true;
		rigidbody.detectCollisions = true;
		rigidbody.angularDrag = angularDrag;
		tr = transform;
		waterSurface = Simulation._water.GetComponent<Ocean>();
		if (waterSurface == null)  {
			Debug.Log( "Ocean not found!" );
		}
	}
	public virtual void FixedUpdate() {
		waterLevel = waterSurface.GetWaterHeightAtLocation( tr.position.x, tr.position.z );
		distanceFromWaterLevel = tr.position.y - waterLevel;
		// Example: with size.y = 3 and the centre 0.5 above the water, (-0.5 + 1.5) / 3 gives 1/3;
		// at 1.5 or more above the water it gives 0.
		percentUnderWater = Mathf.Clamp01( (-distanceFromWaterLevel + 0.5f * size.y) / size.y );
		buoyancyPos = tr.TransformPoint( -new Vector3(tr.right.y * size.x * 0.5f, 0, tr.forward.y * size.z * 0.5f) );
		rigidbody.AddForceAtPosition( -volume * percentUnderWater * mag * Physics.gravity, buoyancyPos );
	}
}
