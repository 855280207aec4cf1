using UnityEngine;
using System.Collections;

/// <summary>
/// Morphs one sail mesh by blending the vertices of two neighbouring key meshes, picked from a
/// fractional time index.
/// </summary>
[System.Serializable]
[RequireComponent(typeof(MeshFilter))]
/// <summary>
/// Sails morpher.
/// </summary>
public class SailsMorpher : MonoBehaviour{
	/// <summary>
	/// The m_ meshes.
	/// </summary>
	public Mesh[] m_Meshes;
	/// <summary>
	/// The m_ one loop length.
	/// </summary>
	public float m_OneLoopLength = 1;
	/// <summary>
	/// The m_anim complete.
	/// </summary>
	public bool m_animComplete;
	/// <summary>
	/// The m_ running.
	/// </summary>
	public string m_Running;
	
	private float m_AutomaticTime = 0;
	// The inspector's loop length, which Sails goes back to after the one-shot animations set their own.
	private float m_SailsLoopLength;
	private int m_SrcMesh = -1;
	private int m_DstMesh = -1;
	private float m_Weight = -1;
	
	private Mesh m_Mesh;
	/// <summary>
	/// Sets the complex morph.
	/// </summary>
	/// <param name="srcIndex">Source index.</param>
	/// <param name="dstIndex">Dst index.</param>
	/// <param name="t">T.</param>
	public void SetComplexMorph(int srcIndex,int dstIndex, float t){
		// Skipping identical requests avoids rebuilding the vertex array and bounds on frames
		// where nothing changes.
		if ( m_SrcMesh == srcIndex && m_DstMesh == dstIndex && Mathf.Approximately(m_Weight , t) )
			return;
		
		// The vertices property returns a fresh array copy on each read, so both arrays are read
		// once, outside the loop.
		Vector3[] src = m_Meshes[srcIndex].vertices;
		Vector3[] dst = m_Meshes[dstIndex].vertices;

		// All key meshes must share the vertex count of the live mesh, or the indexing below goes
		// out of range.
		Vector3[] vertices = new Vector3[m_Mesh.vertexCount];
		
		for( int i = 0 ; i < vertices.Length ; i++ )
			vertices[i] = Vector3.Lerp( src[i], dst[i], t );
				
		m_Mesh.vertices = vertices;
		
		// Bounds must follow the new vertices, or culling can hide a sail that has billowed past
		// its old box.
		m_Mesh.RecalculateBounds ();
	}
	/// <summary>
	/// Sets the morph.
	/// </summary>
	/// <param name="t">T.</param>
	public void SetMorph(float t){
		// The integer part picks the key pair and the fraction blends them: t = 3.25 blends meshes
		// 3 and 4 at weight 0.25.
		int src = (int)t;
		
		src = Mathf.Clamp( src , 0 , m_Meshes.Length - 2 );
		
		float weight = t - src;
		weight = Mathf.Clamp( t - src , 0 , 1 );
		SetComplexMorph( src , src + 1 , weight );
	}
	/// <summary>
	/// Sets the morph once.
	/// </summary>
	/// <param name="t">T.</param>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	public void SetMorphOnce(float t, int start, int end){
		int src = (int)t;
		
		// The clamp keeps src + 1 inside the range, so with end 14 the last pair is 12 and 13,
		// never 13 and 14.
		src = Mathf.Clamp( src , start , end - 2 );
		
		float weight = t - src;
		weight = Mathf.Clamp( t - src , 0 , 1 );
		
		SetComplexMorph( src , src + 1 , weight );
		
		// Completion fires only once the clamped weight reaches exactly 1, which ends the
		// SailsDown and SailsUp loops.
		if(weight == 1)
			m_animComplete = true;
	}
	/// <summary>
	/// Sets the morph ping pong.
	/// </summary>
	/// <param name="t">T.</param>
	/// <param name="start">Start.</param>
	/// <param name="end">End.</param>
	public void SetMorphPingPong(float t, int start, int end){
		int src = (int)t;
		
		src = Mathf.Clamp( src , start , end - 2 );
		
		float weight = t - src;
		weight = Mathf.Clamp( t - src , 0 , 1 );
		SetComplexMorph( src , src + 1 , weight );
	}
	/// <summary>
	/// Awake this instance.
	/// </summary>
	public void Awake(){
		m_SailsLoopLength = m_OneLoopLength;
		MeshFilter morphingMesh = (MeshFilter) GetComponent( typeof(MeshFilter) );
		
		for ( int i = 0 ; i < m_Meshes.Length ; i++ )
			if ( m_Meshes[i] == null )
			{
				Debug.Log ( "MeshMorpher mesh  " + i + " has not been setup correctly" );
				return;
			}
		
		if ( m_Meshes.Length < 2 )
			Debug.Log ( "The mesh morpher needs at least 2 source meshes" );
		else
		{
			// The first key mesh becomes the base; reading .mesh then gives this renderer its own
			// copy, so morphing leaves the shared key assets unchanged.
			morphingMesh.sharedMesh = m_Meshes[0];
			
			m_Mesh = morphingMesh.mesh;
			
			int vertexCount = m_Mesh.vertexCount;
			
			for( int i = 0 ; i < m_Meshes.Length ; i++ )
				if ( m_Meshes[i].vertexCount != vertexCount )
				{
					Debug.Log ( "Mesh " + i + " doesn't have the same number of vertices as the first mesh" );
					break;
				}
		}
	}
	/// <summary>
	/// Animate the specified func.
	/// </summary>
	/// <param name="func">Func.</param>
	public IEnumerator Animate(string func){
		// Coroutines are stopped by name, which works only because they were also started by name
		// below.
		if(m_Running != null)
			StopCoroutine(m_Running);
			
		// Waiting one frame lets the stopped coroutine leave before the flag reset and the new
		// start.
		yield return null;
			
		m_animComplete = false;	
		m_Running = func;			
		StartCoroutine (m_Running, 0.0f);
	}
	/// <summary>
	/// Sails this instance.
	/// </summary>
	/// <returns>The sails.</returns>
	public IEnumerator Sails(){
		m_AutomaticTime = 0;
		m_OneLoopLength = m_SailsLoopLength;
		
		while( true ){
			yield return null;
			// Speed scales with the key count, so one loop over all meshes takes m_OneLoopLength
			// seconds.
			float deltaTime = Time.deltaTime * ( m_Meshes.Length - 1 ) / m_OneLoopLength;
			m_AutomaticTime += deltaTime;
			float time;    int sailStart = 0;    int sailEnd = 8;
			time = Mathf.PingPong( m_AutomaticTime , sailEnd - sailStart ) + sailStart ;
			SetMorphPingPong( time , sailStart, sailEnd  );
		}
	}
	/// <summary>
	/// Ins the irons.
	/// </summary>
	/// <returns>The irons.</returns>
	public IEnumerator InIronsB(){
		m_AutomaticTime = 0;
		m_OneLoopLength = 3;
		while( true ){
			yield return null;
			float deltaTime = Time.deltaTime * (m_Meshes.Length - 1) / m_OneLoopLength;
			m_AutomaticTime += deltaTime;
			float time;  int sailStart = 20;    int sailEnd = 23;
			time = Mathf.PingPong(m_AutomaticTime , sailEnd - sailStart) + sailStart;

			SetMorphPingPong(time, sailStart, sailEnd);
		}
	}
	public IEnumerator InIronsF(){
		m_AutomaticTime = 0;
		m_OneLoopLength = 6;
		while( true ){
			yield return null;
			float deltaTime = Time.deltaTime * (m_Meshes.Length - 1) / m_OneLoopLength;
			m_AutomaticTime += deltaTime;
			float time;  int sailStart = 20;    int sailEnd = 28;
			// Repeat, unlike PingPong, jumps from the last key back to the first each cycle.
			time = Mathf.Repeat(m_AutomaticTime , sailEnd - sailStart) + sailStart;

			SetMorphPingPong(time, sailStart, sailEnd);
		}
	}
	/// <summary>
	/// Ballons the wind.
	/// </summary>
	/// <returns>The wind.</returns>
	public IEnumerator BaloonWind(){
		m_AutomaticTime = 0;
		
		while( true ){
			yield return null;
			float deltaTime = Time.deltaTime * ( m_Meshes.Length - 1 ) / m_OneLoopLength;
			m_AutomaticTime += deltaTime;
			float time;    int sailStart = 9;    int sailEnd = 14;
			time = Mathf.PingPong( m_AutomaticTime , sailEnd - sailStart ) + sailStart;

			SetMorphPingPong(time , sailStart, sailEnd);
		}
	}
	/// <summary>
	/// Sails the down.
	/// </summary>
	/// <returns>The down.</returns>
	public IEnumerator SailsDown(){
		m_AutomaticTime = 0;
		m_OneLoopLength = 14;
		
		while( ! m_animComplete ){
			yield return null;
			float deltaTime = Time.deltaTime * ( m_Meshes.Length - 1 ) / m_OneLoopLength;
			m_AutomaticTime += deltaTime;
			float time;    int sailStart = 9;    int sailEnd = 14;
			// Time clamps at the last key, so the weight settles at 1 and the loop exits.
			time = Mathf.Clamp( m_AutomaticTime , 0 , sailEnd - sailStart ) + sailStart ;

			SetMorphOnce(time, sailStart, sailEnd);
		}
		yield return new WaitForSeconds(0.2f);
		// Resetting the animation to 0 lets adjust_sails move on to the in-irons shape after the
		// sails settle.
		Navigate._boat_animation = 0;
	}
	/// <summary>
	/// Sails the up.
	/// </summary>
	/// <returns>The up.</returns>
	public IEnumerator SailsUp(){
		m_AutomaticTime = 0;
		m_OneLoopLength = 12;
		
		while( ! m_animComplete ){
			yield return null;
			float deltaTime = Time.deltaTime * ( m_Meshes.Length - 1 ) / m_OneLoopLength;
			m_AutomaticTime += deltaTime;
			float time;   int sailStart = 15;    int sailEnd = 19;
			time = Mathf.Clamp( m_AutomaticTime , 0 , sailEnd - sailStart ) + sailStart ;

			SetMorphOnce( time , sailStart, sailEnd);
		}
		yield return new WaitForSeconds(0.2f);
		Navigate._boat_animation = 0;
	}
}
