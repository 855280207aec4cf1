// Stand-in for Unity 4's built-in components and assets: renderers, particles, lights, cameras, GUI
// elements, audio, legacy animation, rigidbodies, colliders and physics queries, meshes, terrain and the
// render, lightmap and quality settings. Nothing is drawn or heard; most of them keep state only.
// Physics.Step (called by Engine after each FixedUpdate pass) moves rigidbodies by their velocity and
// forces, lifts a moving body onto terrain it sinks into, and sends OnTriggerEnter/Stay/Exit (for solid
// pairs OnCollisionEnter/Stay/Exit) for overlapping collider bounds; raycasts test bounds and the terrain's
// ground. After LateUpdate, a renderer is visible while an enabled camera sees its bounds.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	// ---------------------------------------------------------------- enums

	public enum WrapMode { Once = 1, Loop = 2, PingPong = 4, Default = 0, ClampForever = 8, Clamp = 1 }
	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }
	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }
	public enum AnimationBlendMode { Blend = 0, Additive = 1 }
	public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
	public enum RigidbodyInterpolation { None = 0, Interpolate = 1, Extrapolate = 2 }
	[Flags]
	public enum RigidbodyConstraints
	{
		None = 0,
		FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8,
		FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64,
		FreezePosition = 14, FreezeRotation = 112, FreezeAll = 126
	}
	public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
	public enum LightShadows { None = 0, Hard = 1, Soft = 2 }
	public enum CameraClearFlags { Skybox = 1, Color = 2, SolidColor = 2, Depth = 3, Nothing = 4 }
	public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }
	public enum FogMode { Linear = 1, Exponential = 2, ExponentialSquared = 3 }
	public enum LightmapsMode { Single = 0, Dual = 1, Directional = 2 }
	public enum QualityLevel { Fastest = 0, Fast = 1, Simple = 2, Good = 3, Beautiful = 4, Fantastic = 5 }
	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	// ---------------------------------------------------------------- layers

	public struct LayerMask
	{
		private int m_Mask;

		// Layer names as in the project's settings; the player fills in the user layers.
		private static readonly string[] s_Names = NewNames();

		private static string[] NewNames()
		{
			string[] n = new string[32];
			n[0] = "Default"; n[1] = "TransparentFX"; n[2] = "Ignore Raycast"; n[4] = "Water";
			return n;
		}

		public int value { get { return m_Mask; } set { m_Mask = value; } }

		public static implicit operator int(LayerMask mask) { return mask.m_Mask; }
		public static implicit operator LayerMask(int intVal) { LayerMask m; m.m_Mask = intVal; return m; }

		public static string LayerToName(int layer)
		{
			if (layer < 0 || layer >= 32) return "";
			return s_Names[layer] ?? "";
		}

		public static int NameToLayer(string layerName)
		{
			for (int i = 0; i < 32; i++)
				if (s_Names[i] != null && s_Names[i] == layerName) return i;
			return -1;
		}

		// Not Unity API: the player names the project's user layers (8 to 31) from its settings file.
		public static void SetLayerName(int layer, string layerName) { s_Names[layer] = layerName; }
	}

	// ---------------------------------------------------------------- renderers

	public class Renderer : Component
	{
		private bool m_Enabled = true;
		private Material[] m_Materials = new Material[0];

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool castShadows = true;
		public bool receiveShadows = true;
		public int lightmapIndex = -1;

		private Material[] Own()
		{
			if (m_Materials == null) m_Materials = new Material[0];
			return m_Materials;
		}

		public Material material
		{
			get {
				Material[] m = Own();
				if (m.Length == 0) { m_Materials = m = new Material[] { new Material((Shader)null) }; }
				if (m[0] == null) m[0] = new Material((Shader)null);
				return m[0];
			}
			set { SetFirst(value); }
		}

		public Material sharedMaterial
		{
			get { Material[] m = Own(); return m.Length > 0 ? m[0] : null; }
			set { SetFirst(value); }
		}

		private void SetFirst(Material value)
		{
			Material[] m = Own();
			if (m.Length == 0) m_Materials = new Material[] { value };
			else m[0] = value;
		}

		public Material[] materials
		{
			get { return (Material[])Own().Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		public Material[] sharedMaterials
		{
			get { return (Material[])Own().Clone(); }
			set { m_Materials = value == null ? new Material[0] : (Material[])value.Clone(); }
		}

		// Set after LateUpdate (UpdateVisibility): seen by a camera in the last frame.
		private bool m_Visible;
		public bool isVisible { get { return m_Visible; } }

		// As the cameras cull, after LateUpdate: an enabled renderer on an active object is visible while its
		// bounds reach into the view of an enabled camera whose cullingMask holds its layer; the scripts on its
		// object hear OnBecameVisible / OnBecameInvisible when that changes.
		internal static void UpdateVisibility()
		{
			Camera[] cameras = Camera.allCameras;
			foreach (GameObject go in Engine.LiveObjects())
				foreach (Component c in go.m_Components.ToArray()) {
					Renderer r = c as Renderer;
					if (r == null || r.m_Destroyed || go.m_IsAsset) continue;
					bool seen = false;
					if (r.m_Enabled && go.activeInHierarchy) {
						Bounds box = r.bounds;
						foreach (Camera cam in cameras) if (seen = cam.Sees(box, go.layer)) break;
					}
					if (seen == r.m_Visible) continue;
					r.m_Visible = seen;
					Engine.Send(go, seen ? "OnBecameVisible" : "OnBecameInvisible", null);
				}
		}

		// World box of the mesh (MeshFilter or skinned mesh) or else of a unit cube at the transform.
		public Bounds bounds
		{
			get {
				Mesh mesh = LocalMesh();
				Bounds local = mesh != null ? mesh.bounds : new Bounds(Vector3.zero, Vector3.one);
				return PhysicsShapes.WorldBox(transform, local.center, local.size);
			}
		}

		internal virtual Mesh LocalMesh()
		{
			MeshFilter f = GetComponent<MeshFilter>();
			return f != null ? f.sharedMesh : null;
		}
	}

	public class MeshRenderer : Renderer { }

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh;
		public bool updateWhenOffscreen;
		internal override Mesh LocalMesh() { return sharedMesh; }
	}

	public class LineRenderer : Renderer
	{
		private Vector3[] m_Positions = new Vector3[0];
		public bool useWorldSpace = true;
		public float startWidth = 1f, endWidth = 1f;
		public Color startColor = Color.white, endColor = Color.white;

		private Vector3[] Own()
		{
			if (m_Positions == null) m_Positions = new Vector3[0];
			return m_Positions;
		}

		public void SetVertexCount(int count)
		{
			Vector3[] old = Own();
			Vector3[] n = new Vector3[Math.Max(0, count)];
			Array.Copy(old, n, Math.Min(old.Length, n.Length));
			m_Positions = n;
		}

		public void SetPosition(int index, Vector3 position)
		{
			Vector3[] p = Own();
			if (index < 0 || index >= p.Length) {
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}
			p[index] = position;
		}

		public void SetWidth(float start, float end) { startWidth = start; endWidth = end; }
		public void SetColors(Color start, Color end) { startColor = start; endColor = end; }

		// Not Unity 4 API; lets the player and tests read the line back.
		public int positionCount { get { return Own().Length; } }
		public Vector3 GetPosition(int index) { return Own()[index]; }
	}

	public class ParticleRenderer : Renderer
	{
		public float maxParticleSize = 0.25f;
	}

	// ---------------------------------------------------------------- legacy particles

	// Keeps a particle count only: Emit adds, ClearParticles empties.
	public class ParticleEmitter : Component
	{
		private bool m_Enabled = true;
		private int m_Count;

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }
		public bool emit = true;
		public float minSize = 0.1f, maxSize = 0.1f;
		public float minEnergy = 3f, maxEnergy = 3f;
		public float minEmission = 50f, maxEmission = 50f;
		public Vector3 worldVelocity, localVelocity, rndVelocity;
		public bool useWorldSpace = true;

		public int particleCount { get { return m_Count; } }

		public void Emit() { m_Count += (int)Mathf.Round((minEmission + maxEmission) * 0.5f); }
		public void Emit(int count) { m_Count += Math.Max(0, count); }
		public void ClearParticles() { m_Count = 0; }
	}

	// Shuriken particle system: play state kept; a non-looping system stops after duration plus
	// startLifetime.
	public class ParticleSystem : Component
	{
		private bool m_Playing;
		private bool m_Paused;
		private float m_Time;
		private float m_Stamp;
		private int m_Count;

		public bool enableEmission = true;
		public float emissionRate = 10f;
		public float startSize = 1f;
		public float startSpeed = 5f;
		public float startLifetime = 5f;
		public float startDelay;
		public float startRotation;
		public Color startColor = Color.white;
		public float gravityModifier;
		public float playbackSpeed = 1f;
		public bool loop = true;
		public bool playOnAwake = true;
		public int maxParticles = 1000;
		public float duration = 5f;

		// Awake here and in AudioSource and Animation acts only if the engine wakes built-in components.
		private void Awake() { if (playOnAwake) Play(false); }

		private float Elapsed()
		{
			if (!m_Playing || m_Paused) return m_Time;
			return m_Time + (Time.time - m_Stamp) * playbackSpeed;
		}

		private void Settle()
		{
			if (m_Playing && !m_Paused && !loop && Elapsed() >= duration + startLifetime) {
				m_Playing = false;
				m_Time = 0f;
				m_Count = 0;
			}
		}

		public bool isPlaying { get { Settle(); return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Playing && m_Paused; } }
		public bool isStopped { get { Settle(); return !m_Playing; } }
		public bool IsAlive() { return IsAlive(true); }
		public bool IsAlive(bool withChildren) { Settle(); return m_Playing || m_Count > 0; }

		public float time
		{
			get { Settle(); return loop ? Elapsed() % Math.Max(duration, 1e-6f) : Math.Min(Elapsed(), duration); }
			set { m_Time = value; m_Stamp = Time.time; }
		}

		public int particleCount { get { Settle(); return m_Count; } }

		private List<ParticleSystem> Family(bool withChildren)
		{
			List<ParticleSystem> list = new List<ParticleSystem>();
			list.Add(this);
			if (withChildren && gameObject != null) {
				foreach (ParticleSystem p in gameObject.GetComponentsInChildren<ParticleSystem>())
					if (p != this) list.Add(p);
			}
			return list;
		}

		public void Play() { Play(true); }
		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in Family(withChildren)) p.PlayOne();
		}
		private void PlayOne()
		{
			Settle();
			if (m_Playing && !m_Paused) return;
			if (!m_Paused) m_Time = 0f;
			m_Playing = true;
			m_Paused = false;
			m_Stamp = Time.time;
		}

		public void Stop() { Stop(true); }
		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in Family(withChildren)) { p.m_Playing = false; p.m_Paused = false; p.m_Time = 0f; }
		}

		public void Pause() { Pause(true); }
		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem p in Family(withChildren)) {
				if (p.m_Playing && !p.m_Paused) { p.m_Time = p.Elapsed(); p.m_Paused = true; }
			}
		}

		public void Clear() { Clear(true); }
		public void Clear(bool withChildren)
		{
			foreach (ParticleSystem p in Family(withChildren)) p.m_Count = 0;
		}

		public void Emit(int count) { m_Count = Math.Min(maxParticles, m_Count + Math.Max(0, count)); }
	}

	// ---------------------------------------------------------------- light, camera, GUI layer

	public class Light : Behaviour
	{
		public LightType type = LightType.Point;
		public Color color = Color.white;
		public float intensity = 1f;
		public float range = 10f;
		public float spotAngle = 30f;
		public LightShadows shadows = LightShadows.None;
		public float shadowStrength = 1f;
		public float shadowBias = 0.05f;
		public int cullingMask = -1;
		public Texture cookie;
	}

	// A pinhole camera: the view looks along the transform's forward, with fieldOfView the vertical
	// angle, aspect the pixel rect's width over height, and screen pixels from the bottom left.
	public class Camera : Behaviour
	{
		private float m_Aspect = -1f;

		public float fieldOfView = 60f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000f;
		public float depth;
		public int cullingMask = -1;
		public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
		public Color backgroundColor = new Color(0.19215f, 0.30196f, 0.47451f, 0.01961f);
		public Rect rect = new Rect(0f, 0f, 1f, 1f);
		public bool orthographic;
		public float orthographicSize = 5f;
		public RenderTexture targetTexture;
		public RenderingPath renderingPath = RenderingPath.UsePlayerSettings;
		public bool hdr;

		public static Camera current;

		// The first enabled camera on an active object tagged MainCamera.
		public static Camera main
		{
			get {
				foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera")) {
					if (go == null || !go.activeInHierarchy) continue;
					foreach (Camera c in go.GetComponents<Camera>())
						if (c != null && c.enabled) return c;
				}
				return null;
			}
		}

		public static Camera[] allCameras
		{
			get {
				List<Camera> list = new List<Camera>();
				foreach (Object o in Object.FindObjectsOfType(typeof(Camera))) {
					Camera c = o as Camera;
					if (c != null && c.enabled && c.gameObject.activeInHierarchy) list.Add(c);
				}
				return list.ToArray();
			}
		}

		public Rect pixelRect
		{
			get {
				Rect r = rect;
				float x0 = Mathf.Clamp01(r.xMin), y0 = Mathf.Clamp01(r.yMin);
				float x1 = Mathf.Clamp01(r.xMax), y1 = Mathf.Clamp01(r.yMax);
				float w = ScreenW(), h = ScreenH();
				return new Rect(x0 * w, y0 * h, (x1 - x0) * w, (y1 - y0) * h);
			}
			set {
				float w = ScreenW(), h = ScreenH();
				rect = new Rect(value.x / w, value.y / h, value.width / w, value.height / h);
			}
		}

		public float pixelWidth { get { return pixelRect.width; } }
		public float pixelHeight { get { return pixelRect.height; } }

		public float aspect
		{
			get {
				if (m_Aspect > 0f) return m_Aspect;
				Rect p = pixelRect;
				return p.height > 0f ? p.width / p.height : 1f;
			}
			set { m_Aspect = value; }
		}

		public void ResetAspect() { m_Aspect = -1f; }

		private static float ScreenW() { return Math.Max(1, Screen.width); }
		private static float ScreenH() { return Math.Max(1, Screen.height); }

		// Half extents of the view at distance 1 (perspective) or absolute (orthographic).
		private Vector2 HalfView()
		{
			if (orthographic) return new Vector2(orthographicSize * aspect, orthographicSize);
			float t = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
			return new Vector2(t * aspect, t);
		}

		// The box is culled when all its corners lie beyond one of the view's six planes.
		internal bool Sees(Bounds box, int layer)
		{
			if ((cullingMask & (1 << layer)) == 0) return false;
			Vector2 half = HalfView();
			Quaternion toLocal = Quaternion.Inverse(transform.rotation);
			Vector3 eye = transform.position;
			int[] outside = new int[6];
			for (int i = 0; i < 8; i++) {
				Vector3 corner = box.center + PhysicsShapes.Corner(box.extents, i);
				Vector3 p = toLocal * (corner - eye);
				float w = orthographic ? 1f : p.z;
				if (p.z < nearClipPlane) outside[0]++;
				if (p.z > farClipPlane) outside[1]++;
				if (p.x > half.x * w) outside[2]++;
				if (p.x < -half.x * w) outside[3]++;
				if (p.y > half.y * w) outside[4]++;
				if (p.y < -half.y * w) outside[5]++;
			}
			return Array.IndexOf(outside, 8) < 0;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			Vector2 half = HalfView();
			float sx = local.x / half.x, sy = local.y / half.y;
			if (!orthographic) {
				if (local.z == 0f) return new Vector3(0.5f, 0.5f, 0f);
				sx /= local.z;
				sy /= local.z;
			}
			return new Vector3(0.5f + 0.5f * sx, 0.5f + 0.5f * sy, local.z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			Vector2 half = HalfView();
			float sx = (position.x - 0.5f) * 2f * half.x, sy = (position.y - 0.5f) * 2f * half.y;
			if (!orthographic) { sx *= position.z; sy *= position.z; }
			return transform.position + transform.rotation * new Vector3(sx, sy, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect p = pixelRect;
			return new Vector3(p.x + position.x * p.width, p.y + position.y * p.height, position.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect p = pixelRect;
			float w = p.width > 0f ? p.width : 1f, h = p.height > 0f ? p.height : 1f;
			return new Vector3((position.x - p.x) / w, (position.y - p.y) / h, position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position) { return ViewportToScreenPoint(WorldToViewportPoint(position)); }
		public Vector3 ScreenToWorldPoint(Vector3 position) { return ViewportToWorldPoint(ScreenToViewportPoint(position)); }

		// The ray starts on the near plane and runs away from the eye (perspective) or along forward.
		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 near = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			if (orthographic) return new Ray(near, transform.forward);
			Vector3 far = ViewportToWorldPoint(new Vector3(position.x, position.y, 1f));
			return new Ray(near, far - transform.position);
		}

		public Ray ScreenPointToRay(Vector3 position) { return ViewportPointToRay(ScreenToViewportPoint(position)); }
	}

	public class FlareLayer : Behaviour { }

	public class Skybox : Behaviour { public Material material; }

	public class Projector : Behaviour
	{
		public float nearClipPlane = 0.1f;
		public float farClipPlane = 100f;
		public float fieldOfView = 60f;
		public float aspectRatio = 1f;
		public bool orthographic;
		public float orthographicSize = 10f;
		public Material material;
	}

	public class GUILayer : Behaviour
	{
		// The GUIText or GUITexture under the point that is nearest the viewer (largest z), or null.
		public GUIElement HitTest(Vector3 screenPosition)
		{
			Camera cam = GetComponent<Camera>();
			GUIElement best = null;
			float bestZ = float.NegativeInfinity;
			foreach (Object o in Object.FindObjectsOfType(typeof(GUIElement))) {
				GUIElement e = o as GUIElement;
				if (e == null || !e.enabled || !e.gameObject.activeInHierarchy) continue;
				if (!e.HitTest(screenPosition, cam)) continue;
				float z = e.transform.position.z;
				if (best == null || z > bestZ) { best = e; bestZ = z; }
			}
			return best;
		}
	}

	// ---------------------------------------------------------------- audio

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;
		public static bool pause;
	}

	// A blank clip. Its length (seconds) is settable so the player can give a placeholder a duration.
	public class AudioClip : Object
	{
		private float m_Length = 1f;
		public int channels = 2;
		public int frequency = 44100;
		public bool isReadyToPlay = true;

		public float length { get { return m_Length; } set { m_Length = value; } }
		public int samples { get { return (int)(m_Length * frequency); } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
		{
			AudioClip c = new AudioClip();
			c.name = name;
			c.channels = channels;
			c.frequency = frequency;
			c.m_Length = frequency > 0 ? (float)lengthSamples / frequency : 0f;
			return c;
		}
	}

	// Play state only. Time is the scaled game time, divided by |pitch| for the clip's run.
	public class AudioSource : Behaviour
	{
		private bool m_Playing;
		private bool m_Paused;
		private float m_Start;        // Time.time at which the clip (re)started at m_Offset
		private float m_Offset;       // clip seconds already played at m_Start
		private float m_OneShotEnd = float.NegativeInfinity;

		public AudioClip clip;
		public float volume = 1f;
		public float pitch = 1f;
		public bool loop;
		public bool mute;
		public bool playOnAwake = true;
		public bool ignoreListenerVolume;
		public bool ignoreListenerPause;
		public float minDistance = 1f;
		public float maxDistance = 500f;
		public int priority = 128;
		public float spread;
		public float dopplerLevel = 1f;
		public float panLevel = 1f;
		public float pan;
		public AudioRolloffMode rolloffMode = AudioRolloffMode.Logarithmic;

		private void Awake() { if (playOnAwake) Play(); }

		private float Rate() { float p = Math.Abs(pitch); return p > 0f ? p : 1e-6f; }

		private float ClipElapsed()
		{
			if (!m_Playing) return 0f;
			if (m_Paused) return m_Offset;
			return m_Offset + Math.Max(0f, Time.time - m_Start) * Rate();
		}

		private bool MainPlaying()
		{
			if (!m_Playing) return false;
			if (m_Paused) return false;
			if (clip == null) { m_Playing = false; return false; }
			if (!loop && ClipElapsed() >= clip.length) { m_Playing = false; m_Offset = 0f; return false; }
			return true;
		}

		public bool isPlaying { get { return MainPlaying() || Time.time < m_OneShotEnd; } }

		public float time
		{
			get {
				if (!MainPlaying() && !m_Paused) return 0f;
				float t = ClipElapsed();
				return clip != null && clip.length > 0f ? t % clip.length : t;
			}
			set {
				m_Offset = Math.Max(0f, value);
				m_Start = Time.time;
			}
		}

		public int timeSamples
		{
			get { return clip != null ? (int)(time * clip.frequency) : 0; }
			set { if (clip != null && clip.frequency > 0) time = (float)value / clip.frequency; }
		}

		public void Play() { Play(0UL); }
		public void Play(ulong delay)
		{
			if (clip == null) return;
			if (m_Paused) { m_Paused = false; m_Start = Time.time; return; }
			m_Playing = true;
			m_Offset = 0f;
			m_Start = Time.time + (clip.frequency > 0 ? (float)delay / clip.frequency : 0f);
		}

		public void PlayDelayed(float delay)
		{
			if (clip == null) return;
			m_Playing = true;
			m_Paused = false;
			m_Offset = 0f;
			m_Start = Time.time + Math.Max(0f, delay);
		}

		public void Stop()
		{
			m_Playing = false;
			m_Paused = false;
			m_Offset = 0f;
			m_OneShotEnd = float.NegativeInfinity;
		}

		public void Pause()
		{
			if (!MainPlaying()) return;
			m_Offset = ClipElapsed();
			m_Paused = true;
		}

		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1f); }
		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (clip == null) return;
			m_OneShotEnd = Math.Max(m_OneShotEnd, Time.time + clip.length / Rate());
		}

		// Unity makes a temporary "One shot audio" object; nothing is heard here, so nothing is made.
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { PlayClipAtPoint(clip, position, 1f); }
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
	}

	// ---------------------------------------------------------------- legacy animation

	public class AnimationClip : Object
	{
		private float m_Length = 1f;
		public float frameRate = 30f;
		public WrapMode wrapMode = WrapMode.Default;

		// Settable so the player can give a placeholder clip a duration.
		public float length { get { return m_Length; } set { m_Length = value; } }
	}

	// One clip's play state in an Animation. Time runs with the scaled game time times speed; a Once
	// (or Default) clip stops and rewinds when its length has passed.
	public class AnimationState
	{
		private bool m_Enabled;
		private float m_Time;
		private float m_Stamp;
		private float m_Speed = 1f;

		public string name;
		public AnimationClip clip;
		public float weight;
		public int layer;
		public AnimationBlendMode blendMode = AnimationBlendMode.Blend;
		public WrapMode wrapMode = WrapMode.Default;

		internal AnimationState Copy() { return (AnimationState)MemberwiseClone(); }

		private WrapMode EffectiveWrap()
		{
			WrapMode w = wrapMode;
			if (w == WrapMode.Default && clip != null) w = clip.wrapMode;
			return w;
		}

		private float Raw()
		{
			if (!m_Enabled) return m_Time;
			return m_Time + (Time.time - m_Stamp) * m_Speed;
		}

		// Ends a Once clip whose time has run past its end (or before 0 when playing backwards).
		internal void Settle()
		{
			if (!m_Enabled) return;
			WrapMode w = EffectiveWrap();
			if (w == WrapMode.Loop || w == WrapMode.PingPong || w == WrapMode.ClampForever) return;
			float t = Raw();
			if ((m_Speed >= 0f && t >= length) || (m_Speed < 0f && t <= 0f)) {
				m_Enabled = false;
				m_Time = 0f;
				weight = 0f;
			}
		}

		internal bool Playing { get { Settle(); return m_Enabled; } }

		public bool enabled
		{
			get { Settle(); return m_Enabled; }
			set {
				Settle();
				if (value == m_Enabled) return;
				if (value) { m_Stamp = Time.time; m_Enabled = true; }
				else { m_Time = Raw(); m_Enabled = false; }
			}
		}

		public float speed
		{
			get { return m_Speed; }
			set { m_Time = Raw(); m_Stamp = Time.time; m_Speed = value; }
		}

		public float length { get { return clip != null ? clip.length : 0f; } }

		public float time
		{
			get { Settle(); return Raw(); }
			set { m_Time = value; m_Stamp = Time.time; }
		}

		public float normalizedTime
		{
			get { float l = length; return l > 0f ? time / l : 0f; }
			set { time = value * length; }
		}

		public void AddMixingTransform(Transform mix) { }
		public void AddMixingTransform(Transform mix, bool recursive) { }

		internal void Start(float targetWeight, bool rewind)
		{
			Settle();
			if (rewind || !m_Enabled) { m_Time = m_Speed < 0f ? length : 0f; }
			else m_Time = Raw();
			m_Stamp = Time.time;
			m_Enabled = true;
			weight = targetWeight;
		}

		internal void Halt()
		{
			m_Enabled = false;
			m_Time = 0f;
			weight = 0f;
		}
	}

	// Legacy Animation: a named set of states. A state exists for each clip added with AddClip (or
	// set as the default clip); playing an unknown name does nothing and returns false.
	public class Animation : Behaviour, IEnumerable
	{
		private List<AnimationState> m_States = new List<AnimationState>();
		private int m_OwnerId;
		private AnimationClip m_Clip;
		private WrapMode m_WrapMode = WrapMode.Default;

		public bool playAutomatically = true;

		// The states are this component's own: a clone made by Instantiate copies the list but
		// shares the states until first use, which copies them (the owner's id tells the two apart).
		private List<AnimationState> States()
		{
			if (m_OwnerId != GetInstanceID()) {
				List<AnimationState> copy = new List<AnimationState>();
				if (m_States != null)
					foreach (AnimationState s in m_States) copy.Add(s.Copy());
				m_States = copy;
				m_OwnerId = GetInstanceID();
			}
			return m_States;
		}

		private void Awake()
		{
			if (playAutomatically && m_Clip != null) Play();
		}

		public AnimationClip clip
		{
			get { return m_Clip; }
			set {
				m_Clip = value;
				if (value != null && Find(value.name) == null) AddClip(value, value.name);
			}
		}

		public WrapMode wrapMode
		{
			get { return m_WrapMode; }
			set {
				m_WrapMode = value;
				foreach (AnimationState s in States()) s.wrapMode = value;
			}
		}

		private AnimationState Find(string name)
		{
			if (name == null) return null;
			foreach (AnimationState s in States())
				if (s.name == name) return s;
			return null;
		}

		public AnimationState this[string name] { get { return Find(name); } }

		public IEnumerator GetEnumerator() { return States().ToArray().GetEnumerator(); }

		public int GetClipCount() { return States().Count; }

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip == null) clip = new AnimationClip();
			AnimationState s = Find(newName);
			if (s == null) {
				s = new AnimationState();
				s.name = newName;
				s.wrapMode = m_WrapMode;
				States().Add(s);
			}
			s.clip = clip;
		}

		public void RemoveClip(string clipName)
		{
			States().RemoveAll(s => s.name == clipName);
		}

		public void RemoveClip(AnimationClip clip)
		{
			States().RemoveAll(s => s.clip == clip);
		}

		public bool isPlaying
		{
			get {
				foreach (AnimationState s in States())
					if (s.Playing) return true;
				return false;
			}
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = Find(name);
			return s != null && s.Playing;
		}

		private void StopOthers(AnimationState keep, PlayMode mode)
		{
			foreach (AnimationState s in States()) {
				if (s == keep) continue;
				if (mode == PlayMode.StopAll || s.layer == keep.layer) s.Halt();
			}
		}

		public bool Play() { return Play(PlayMode.StopSameLayer); }
		public bool Play(PlayMode mode)
		{
			if (m_Clip == null) return false;
			return Play(m_Clip.name, mode);
		}
		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = Find(animation);
			if (s == null) return false;
			StopOthers(s, mode);
			s.Start(1f, false);
			return true;
		}

		// The others stop at once rather than fading out.
		public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength, PlayMode mode) { Play(animation, mode); }

		public void Blend(string animation) { Blend(animation, 1f, 0.3f); }
		public void Blend(string animation, float targetWeight) { Blend(animation, targetWeight, 0.3f); }
		public void Blend(string animation, float targetWeight, float fadeLength)
		{
			AnimationState s = Find(animation);
			if (s != null) s.Start(targetWeight, false);
		}

		public void Stop()
		{
			foreach (AnimationState s in States()) s.Halt();
		}

		public void Stop(string name)
		{
			AnimationState s = Find(name);
			if (s != null) s.Halt();
		}

		public void Rewind()
		{
			foreach (AnimationState s in States()) s.time = 0f;
		}

		public void Rewind(string name)
		{
			AnimationState s = Find(name);
			if (s != null) s.time = 0f;
		}

		public void Sample() { }
	}

	// ---------------------------------------------------------------- text, mesh, terrain

	public class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle = FontStyle.Normal;
		public TextAlignment alignment = TextAlignment.Left;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public float characterSize = 1f;
		public float lineSpacing = 1f;
		public float tabSize = 4f;
		public bool richText = true;
		public Color color = Color.white;
	}

	// A mesh keeps its arrays; bounds come from the vertices (RecalculateBounds) or are set directly.
	public class Mesh : Object
	{
		private Vector3[] m_Vertices = new Vector3[0];
		private Bounds m_Bounds;

		public Vector3[] normals = new Vector3[0];
		public Vector2[] uv = new Vector2[0];
		public Color[] colors = new Color[0];
		public int[] triangles = new int[0];

		public Vector3[] vertices
		{
			get { return (Vector3[])m_Vertices.Clone(); }
			set {
				m_Vertices = value == null ? new Vector3[0] : (Vector3[])value.Clone();
				RecalculateBounds();
			}
		}

		public int vertexCount { get { return m_Vertices.Length; } }

		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0) { m_Bounds = new Bounds(Vector3.zero, Vector3.zero); return; }
			Vector3 lo = m_Vertices[0], hi = m_Vertices[0];
			foreach (Vector3 v in m_Vertices) { lo = Vector3.Min(lo, v); hi = Vector3.Max(hi, v); }
			Bounds b = new Bounds();
			b.SetMinMax(lo, hi);
			m_Bounds = b;
		}

		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < triangles.Length; i += 3) {
				int a = triangles[i], b = triangles[i + 1], c = triangles[i + 2];
				if (a >= n.Length || b >= n.Length || c >= n.Length) continue;
				Vector3 f = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += f; n[b] += f; n[c] += f;
			}
			for (int i = 0; i < n.Length; i++) n[i] = n[i].normalized;
			normals = n;
		}

		public void Clear() { Clear(true); }
		public void Clear(bool keepVertexLayout)
		{
			m_Vertices = new Vector3[0];
			normals = new Vector3[0];
			uv = new Vector2[0];
			colors = new Color[0];
			triangles = new int[0];
			m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
		}
	}

	public class MeshFilter : Component
	{
		private Mesh m_Mesh;
		private bool m_Instanced;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; m_Instanced = false; }
		}

		// Like Unity, the first read of mesh gives this filter a copy of the shared mesh.
		public Mesh mesh
		{
			get {
				if (m_Mesh == null) { m_Mesh = new Mesh(); m_Instanced = true; }
				else if (!m_Instanced) { m_Mesh = CopyMesh(m_Mesh); m_Instanced = true; }
				return m_Mesh;
			}
			set { m_Mesh = value; m_Instanced = true; }
		}

		private static Mesh CopyMesh(Mesh src)
		{
			Mesh m = new Mesh();
			m.name = src.name + " Instance";
			m.vertices = src.vertices;
			m.normals = src.normals;
			m.uv = src.uv;
			m.colors = src.colors;
			m.triangles = src.triangles;
			m.bounds = src.bounds;
			return m;
		}
	}

	public class TerrainData : Object
	{
		public Vector3 size = new Vector3(2000f, 600f, 2000f);
		public int heightmapResolution = 513;
		private float[,] m_Heights = new float[1, 1];

		// Heights from 0 to 1 of size.y, [row along z, column along x]; the grid spans the whole terrain.
		public void SetHeights(int xBase, int yBase, float[,] heights) { m_Heights = (float[,])heights.Clone(); }

		// The height at a point given from 0 to 1 across the terrain, between the grid's four nearest heights.
		public float GetInterpolatedHeight(float x, float y)
		{
			int rows = m_Heights.GetLength(0) - 1, cols = m_Heights.GetLength(1) - 1;
			float fx = Mathf.Clamp01(x) * cols, fy = Mathf.Clamp01(y) * rows;
			int x0 = Math.Min((int)fx, Math.Max(cols - 1, 0)), y0 = Math.Min((int)fy, Math.Max(rows - 1, 0));
			int x1 = Math.Min(x0 + 1, cols), y1 = Math.Min(y0 + 1, rows);
			float near = Mathf.Lerp(m_Heights[y0, x0], m_Heights[y0, x1], fx - x0), far = Mathf.Lerp(m_Heights[y1, x0], m_Heights[y1, x1], fx - x0);
			return Mathf.Lerp(near, far, fy - y0) * size.y;
		}
	}

	public class Terrain : Behaviour
	{
		public TerrainData terrainData;
		public float treeDistance = 5000f;
		public float treeBillboardDistance = 50f;
		public float treeCrossFadeLength = 5f;
		public int treeMaximumFullLODCount = 50;
		public float detailObjectDistance = 80f;
		public float detailObjectDensity = 1f;
		public float heightmapPixelError = 5f;
		public int heightmapMaximumLOD;
		public float basemapDistance = 1000f;
		public int lightmapIndex = -1;
		public bool castShadows = true;

		internal Terrain m_Left, m_Top, m_Right, m_Bottom;

		// The first enabled terrain on an active object.
		public static Terrain activeTerrain
		{
			get {
				Terrain[] all = activeTerrains;
				return all.Length > 0 ? all[0] : null;
			}
		}

		public static Terrain[] activeTerrains
		{
			get {
				List<Terrain> list = new List<Terrain>();
				foreach (Object o in Object.FindObjectsOfType(typeof(Terrain))) {
					Terrain t = o as Terrain;
					if (t != null && t.enabled && t.gameObject.activeInHierarchy) list.Add(t);
				}
				return list.ToArray();
			}
		}

		// A flat terrain: the height above its own position is 0.
		public float SampleHeight(Vector3 worldPosition) { return 0f; }

		public Vector3 GetPosition() { return transform.position; }
		public void Flush() { }
		public void SetNeighbors(Terrain left, Terrain top, Terrain right, Terrain bottom)
		{
			m_Left = left; m_Top = top; m_Right = right; m_Bottom = bottom;
		}
	}

	// ---------------------------------------------------------------- settings

	public sealed class LightmapData
	{
		public Texture2D lightmapFar;
		public Texture2D lightmapNear;
		public Texture2D lightmap { get { return lightmapFar; } set { lightmapFar = value; } }
	}

	public sealed class LightmapSettings
	{
		private static LightmapData[] s_Lightmaps = new LightmapData[0];
		public static LightmapsMode lightmapsMode = LightmapsMode.Single;

		public static LightmapData[] lightmaps
		{
			get { return (LightmapData[])s_Lightmaps.Clone(); }
			set { s_Lightmaps = value == null ? new LightmapData[0] : (LightmapData[])value.Clone(); }
		}
	}

	public sealed class RenderSettings
	{
		public static bool fog;
		public static FogMode fogMode = FogMode.ExponentialSquared;
		public static Color fogColor = new Color(0.5f, 0.5f, 0.5f, 1f);
		public static float fogDensity = 0.01f;
		public static float fogStartDistance;
		public static float fogEndDistance = 300f;
		public static Color ambientLight = new Color(0.2f, 0.2f, 0.2f, 1f);
		public static float haloStrength = 0.5f;
		public static float flareStrength = 1f;
		public static Material skybox;
	}

	public sealed class QualitySettings
	{
		private static int s_Level = 3;

		public static string[] names { get { return new string[] { "Fastest", "Fast", "Simple", "Good", "Beautiful", "Fantastic" }; } }

		public static int GetQualityLevel() { return s_Level; }
		public static void SetQualityLevel(int index) { SetQualityLevel(index, true); }
		public static void SetQualityLevel(int index, bool applyExpensiveChanges)
		{
			s_Level = Mathf.Clamp(index, 0, names.Length - 1);
		}

		public static QualityLevel currentLevel
		{
			get { return (QualityLevel)s_Level; }
			set { SetQualityLevel((int)value, true); }
		}

		public static int pixelLightCount = 2;
		public static float shadowDistance = 40f;
		public static int antiAliasing;
		public static int vSyncCount = 1;
	}

	// The machine as the scripts see it: a mid-range card whose fill rate is unknown (-1), as Unity 4
	// reports on most desktops. Settable so the player can choose another machine.
	public sealed class SystemInfo
	{
		public static int graphicsShaderLevel = 30;
		public static int graphicsPixelFillrate = -1;
		public static int graphicsMemorySize = 1024;
		public static int processorCount = 4;
		public static int systemMemorySize = 4096;
		public static string graphicsDeviceName = "Stand-in Graphics";
		public static string operatingSystem = "Linux";
		public static bool supportsImageEffects = true;
		public static bool supportsRenderTextures = true;
	}

	public class RenderTexture : Texture
	{
		public int depth;
		public static RenderTexture active;

		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }

		public bool Create() { return true; }
		public void Release() { }
		public bool IsCreated() { return true; }
	}

	// Play state only; isPlaying lasts until Stop or until duration seconds (scaled game time) pass.
	// duration is settable so the player can give a placeholder movie a length.
	public class MovieTexture : Texture
	{
		private bool m_Playing;
		private bool m_Paused;
		private float m_Start;
		private float m_Offset;

		public AudioClip audioClip;
		public bool loop;
		public bool isReadyToPlay = true;
		public float duration = 1f;

		private float Elapsed()
		{
			if (m_Paused) return m_Offset;
			return m_Offset + Math.Max(0f, Time.time - m_Start);
		}

		public bool isPlaying
		{
			get {
				if (!m_Playing || m_Paused) return false;
				if (!loop && Elapsed() >= duration) { m_Playing = false; m_Offset = 0f; return false; }
				return true;
			}
		}

		public void Play()
		{
			if (isPlaying) return;
			if (!m_Paused) m_Offset = 0f;
			m_Paused = false;
			m_Playing = true;
			m_Start = Time.time;
		}

		public void Stop() { m_Playing = false; m_Paused = false; m_Offset = 0f; }

		public void Pause()
		{
			if (!isPlaying) return;
			m_Offset = Elapsed();
			m_Paused = true;
		}
	}

	public static class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawRay(Ray r) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
	}

	// ---------------------------------------------------------------- rigidbody

	// Kinematic integration in Physics.Step: forces and gravity change the velocity, drag slows it,
	// and the velocity moves the transform. No collision response.
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public float mass = 1f;
		public float drag;
		public float angularDrag = 0.05f;
		public bool useGravity = true;
		public bool isKinematic;
		public bool detectCollisions = true;
		public RigidbodyInterpolation interpolation = RigidbodyInterpolation.None;
		public RigidbodyConstraints constraints = RigidbodyConstraints.None;
		public float maxAngularVelocity = 7f;

		private Vector3 m_CenterOfMass;
		private bool m_CenterSet;
		private Vector3 m_Inertia;
		private bool m_InertiaSet;
		private bool m_Sleeping;

		// Forces gathered since the last step: velocity change per second (Force, Acceleration)
		// and immediate velocity change (Impulse, VelocityChange), world space.
		private Vector3 m_Accel, m_DeltaV, m_AngAccel, m_DeltaW;
		private bool m_HasMove, m_HasTurn;
		private Vector3 m_MoveTo;
		private Quaternion m_TurnTo;

		public bool freezeRotation
		{
			get { return (constraints & RigidbodyConstraints.FreezeRotation) == RigidbodyConstraints.FreezeRotation; }
			set {
				if (value) constraints |= RigidbodyConstraints.FreezeRotation;
				else constraints &= ~RigidbodyConstraints.FreezeRotation;
			}
		}

		public Vector3 position
		{
			get { return transform.position; }
			set { transform.position = value; }
		}

		public Quaternion rotation
		{
			get { return transform.rotation; }
			set { transform.rotation = value; }
		}

		// Local centre of mass: the attached collider's centre unless set.
		public Vector3 centerOfMass
		{
			get {
				if (m_CenterSet) return m_CenterOfMass;
				Collider c = GetComponent<Collider>();
				return c != null ? c.LocalShape().center : Vector3.zero;
			}
			set { m_CenterOfMass = value; m_CenterSet = true; }
		}

		public Vector3 worldCenterOfMass { get { return transform.TransformPoint(centerOfMass); } }

		// Diagonal inertia of a solid box the size of the attached collider (a unit cube if none).
		public Vector3 inertiaTensor
		{
			get {
				if (m_InertiaSet) return m_Inertia;
				Vector3 s = Vector3.one;
				Collider c = GetComponent<Collider>();
				if (c != null) s = Vector3.Scale(c.LocalShape().size, PhysicsShapes.Abs(transform.lossyScale));
				float k = mass / 12f;
				Vector3 i = new Vector3(k * (s.y * s.y + s.z * s.z), k * (s.x * s.x + s.z * s.z), k * (s.x * s.x + s.y * s.y));
				if (i.x <= 0f) i.x = mass / 6f;
				if (i.y <= 0f) i.y = mass / 6f;
				if (i.z <= 0f) i.z = mass / 6f;
				return i;
			}
			set { m_Inertia = value; m_InertiaSet = true; }
		}

		public void AddForce(Vector3 force) { AddForce(force, ForceMode.Force); }
		public void AddForce(float x, float y, float z) { AddForce(new Vector3(x, y, z), ForceMode.Force); }
		public void AddForce(float x, float y, float z, ForceMode mode) { AddForce(new Vector3(x, y, z), mode); }
		public void AddForce(Vector3 force, ForceMode mode)
		{
			float m = mass > 0f ? mass : 1f;
			switch (mode) {
				case ForceMode.Force: m_Accel += force / m; break;
				case ForceMode.Acceleration: m_Accel += force; break;
				case ForceMode.Impulse: m_DeltaV += force / m; break;
				case ForceMode.VelocityChange: m_DeltaV += force; break;
			}
			m_Sleeping = false;
		}

		public void AddRelativeForce(Vector3 force) { AddForce(transform.TransformDirection(force), ForceMode.Force); }
		public void AddRelativeForce(Vector3 force, ForceMode mode) { AddForce(transform.TransformDirection(force), mode); }
		public void AddRelativeForce(float x, float y, float z) { AddRelativeForce(new Vector3(x, y, z)); }
		public void AddRelativeForce(float x, float y, float z, ForceMode mode) { AddRelativeForce(new Vector3(x, y, z), mode); }

		public void AddTorque(Vector3 torque) { AddTorque(torque, ForceMode.Force); }
		public void AddTorque(float x, float y, float z) { AddTorque(new Vector3(x, y, z), ForceMode.Force); }
		public void AddTorque(float x, float y, float z, ForceMode mode) { AddTorque(new Vector3(x, y, z), mode); }
		public void AddTorque(Vector3 torque, ForceMode mode)
		{
			Vector3 w;
			if (mode == ForceMode.Force || mode == ForceMode.Impulse) {
				// Divide by the inertia about the body's axes.
				Quaternion r = transform.rotation;
				Vector3 local = Quaternion.Inverse(r) * torque;
				Vector3 i = inertiaTensor;
				w = r * new Vector3(local.x / i.x, local.y / i.y, local.z / i.z);
			}
			else w = torque;
			if (mode == ForceMode.Force || mode == ForceMode.Acceleration) m_AngAccel += w;
			else m_DeltaW += w;
			m_Sleeping = false;
		}

		public void AddRelativeTorque(Vector3 torque) { AddTorque(transform.TransformDirection(torque), ForceMode.Force); }
		public void AddRelativeTorque(Vector3 torque, ForceMode mode) { AddTorque(transform.TransformDirection(torque), mode); }
		public void AddRelativeTorque(float x, float y, float z) { AddRelativeTorque(new Vector3(x, y, z)); }
		public void AddRelativeTorque(float x, float y, float z, ForceMode mode) { AddRelativeTorque(new Vector3(x, y, z), mode); }

		public void AddForceAtPosition(Vector3 force, Vector3 position) { AddForceAtPosition(force, position, ForceMode.Force); }
		public void AddForceAtPosition(Vector3 force, Vector3 position, ForceMode mode)
		{
			AddForce(force, mode);
			AddTorque(Vector3.Cross(position - worldCenterOfMass, force), mode);
		}

		public Vector3 GetPointVelocity(Vector3 worldPoint)
		{
			return velocity + Vector3.Cross(angularVelocity, worldPoint - worldCenterOfMass);
		}

		public Vector3 GetRelativePointVelocity(Vector3 relativePoint) { return GetPointVelocity(transform.TransformPoint(relativePoint)); }

		public void MovePosition(Vector3 position) { m_MoveTo = position; m_HasMove = true; }
		public void MoveRotation(Quaternion rot) { m_TurnTo = rot; m_HasTurn = true; }

		public void Sleep() { m_Sleeping = true; velocity = Vector3.zero; angularVelocity = Vector3.zero; }
		public void WakeUp() { m_Sleeping = false; }
		public bool IsSleeping() { return m_Sleeping; }

		public Vector3 ClosestPointOnBounds(Vector3 position)
		{
			Collider c = GetComponent<Collider>();
			return c != null ? c.ClosestPointOnBounds(position) : transform.position;
		}

		// One fixed step for this body.
		internal void Integrate(float dt)
		{
			Transform t = transform;
			if (m_HasMove) { t.position = m_MoveTo; m_HasMove = false; }
			if (m_HasTurn) { t.rotation = m_TurnTo; m_HasTurn = false; }

			ConstantForce cf = GetComponent<ConstantForce>();
			if (cf != null && cf.enabled && !isKinematic) {
				AddForce(cf.force);
				AddRelativeForce(cf.relativeForce);
				AddTorque(cf.torque);
				AddRelativeTorque(cf.relativeTorque);
			}

			if (isKinematic) {
				// A kinematic body is at rest when it turns dynamic again.
				m_Accel = m_DeltaV = m_AngAccel = m_DeltaW = velocity = angularVelocity = Vector3.zero;
				return;
			}

			Vector3 accel = m_Accel;
			if (useGravity) accel += Physics.gravity;
			velocity += accel * dt + m_DeltaV;
			angularVelocity += m_AngAccel * dt + m_DeltaW;
			m_Accel = m_DeltaV = m_AngAccel = m_DeltaW = Vector3.zero;

			velocity *= Mathf.Clamp01(1f - drag * dt);
			angularVelocity *= Mathf.Clamp01(1f - angularDrag * dt);
			if (angularVelocity.magnitude > maxAngularVelocity) angularVelocity = angularVelocity.normalized * maxAngularVelocity;

			RigidbodyConstraints k = constraints;
			Vector3 v = velocity, w = angularVelocity;
			if ((k & RigidbodyConstraints.FreezePositionX) != 0) v.x = 0f;
			if ((k & RigidbodyConstraints.FreezePositionY) != 0) v.y = 0f;
			if ((k & RigidbodyConstraints.FreezePositionZ) != 0) v.z = 0f;
			if ((k & RigidbodyConstraints.FreezeRotationX) != 0) w.x = 0f;
			if ((k & RigidbodyConstraints.FreezeRotationY) != 0) w.y = 0f;
			if ((k & RigidbodyConstraints.FreezeRotationZ) != 0) w.z = 0f;
			velocity = v;
			angularVelocity = w;

			if (m_Sleeping) return;
			if (v != Vector3.zero) t.position = t.position + v * dt;
			float speed = w.magnitude;
			if (speed > 0f) {
				// Turn about the centre of mass.
				Vector3 pivot = worldCenterOfMass;
				Quaternion q = Quaternion.AngleAxis(speed * dt * Mathf.Rad2Deg, w / speed);
				t.rotation = q * t.rotation;
				t.position = pivot + q * (t.position - pivot);
			}
		}
	}

	public class ConstantForce : Behaviour
	{
		public Vector3 force;
		public Vector3 relativeForce;
		public Vector3 torque;
		public Vector3 relativeTorque;
	}

	public class PhysicMaterial : Object
	{
		public float dynamicFriction = 0.6f;
		public float staticFriction = 0.6f;
		public float bounciness;
		public PhysicMaterial() { }
		public PhysicMaterial(string name) { this.name = name; }
	}

	// ---------------------------------------------------------------- colliders

	public class Collider : Component
	{
		private bool m_Enabled = true;
		public bool isTrigger;
		public PhysicMaterial material;
		public PhysicMaterial sharedMaterial { get { return material; } set { material = value; } }

		public bool enabled { get { return m_Enabled; } set { m_Enabled = value; } }

		// The rigidbody on this object or the nearest parent.
		public Rigidbody attachedRigidbody
		{
			get {
				for (Transform t = transform; t != null; t = t.parent) {
					Rigidbody r = t.GetComponent<Rigidbody>();
					if (r != null) return r;
				}
				return null;
			}
		}

		// The world axis-aligned box around the collider's shape.
		public Bounds bounds { get { return WorldBounds(); } }

		internal virtual Bounds WorldBounds()
		{
			Bounds local = LocalShape();
			return PhysicsShapes.WorldBox(transform, local.center, local.size);
		}

		// The shape as a box in local space; a bare Collider has none.
		internal virtual Bounds LocalShape() { return new Bounds(Vector3.zero, Vector3.zero); }

		internal bool Live { get { return this != null && m_Enabled && gameObject != null && gameObject.activeInHierarchy; } }

		public Vector3 ClosestPointOnBounds(Vector3 position) { return bounds.ClosestPoint(position); }

		public bool Raycast(Ray ray, out RaycastHit hitInfo, float distance)
		{
			return PhysicsShapes.RayTest(this, ray, distance, 0f, out hitInfo);
		}
	}

	public class BoxCollider : Collider
	{
		public Vector3 center;
		public Vector3 size = Vector3.one;
		public Vector3 extents { get { return size * 0.5f; } set { size = value * 2f; } }
		internal override Bounds LocalShape() { return new Bounds(center, size); }
	}

	public class SphereCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		internal override Bounds LocalShape() { return new Bounds(center, Vector3.one * (2f * radius)); }

		// A sphere stays a sphere: its radius grows with the largest scale axis.
		internal override Bounds WorldBounds()
		{
			Vector3 s = PhysicsShapes.Abs(transform.lossyScale);
			float r = radius * Math.Max(s.x, Math.Max(s.y, s.z));
			return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
		}
	}

	public class CapsuleCollider : Collider
	{
		public Vector3 center;
		public float radius = 0.5f;
		public float height = 2f;
		public int direction = 1;
		internal override Bounds LocalShape()
		{
			Vector3 size = Vector3.one * (2f * radius);
			size[direction] = Math.Max(height, 2f * radius);
			return new Bounds(center, size);
		}
	}

	public class MeshCollider : Collider
	{
		public Mesh sharedMesh;
		public bool convex;

		internal override Bounds LocalShape()
		{
			Mesh m = sharedMesh;
			if (m == null) {
				MeshFilter f = GetComponent<MeshFilter>();
				if (f != null) m = f.sharedMesh;
			}
			return m != null ? m.bounds : new Bounds(Vector3.zero, Vector3.zero);
		}
	}

	// Ground shaped by its terrain data, from the object's position (a corner) across the data's size.
	public class TerrainCollider : Collider
	{
		public TerrainData terrainData;
		internal override Bounds LocalShape() { return terrainData == null ? new Bounds() : new Bounds(terrainData.size * 0.5f, terrainData.size); }

		// The ground's world height under a point, or -infinity beside the terrain.
		internal float Ground(Vector3 point)
		{
			Vector3 local = point - transform.position, size = terrainData.size;
			if (local.x < 0f || local.z < 0f || local.x > size.x || local.z > size.z) return float.NegativeInfinity;
			return transform.position.y + terrainData.GetInterpolatedHeight(local.x / size.x, local.z / size.z);
		}

		// How deep the lowest corner of the collider's box is under the ground (negative: its clearance).
		internal float Sunk(Collider c)
		{
			Bounds shape = c.LocalShape();
			float sunk = float.NegativeInfinity;
			for (int i = 0; i < 8; i++) {
				Vector3 corner = c.transform.TransformPoint(shape.center + PhysicsShapes.Corner(shape.extents, i));
				sunk = Math.Max(sunk, Ground(corner) - corner.y);
			}
			return sunk;
		}
	}

	// ---------------------------------------------------------------- collision records

	public struct ContactPoint
	{
		public Vector3 point;
		public Vector3 normal;
		public Collider thisCollider;
		public Collider otherCollider;
	}

	public class Collision
	{
		public Vector3 relativeVelocity { get; set; }
		public Rigidbody rigidbody { get; set; }
		public Collider collider { get; set; }
		public ContactPoint[] contacts { get; set; }
		public Transform transform { get { return rigidbody != null ? rigidbody.transform : (collider != null ? collider.transform : null); } }
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : (collider != null ? collider.gameObject : null); } }
		public Collision() { contacts = new ContactPoint[0]; }
		public IEnumerator GetEnumerator() { return contacts.GetEnumerator(); }
	}

	public struct RaycastHit
	{
		private Vector3 m_Point;
		private Vector3 m_Normal;
		private float m_Distance;
		private Collider m_Collider;

		public Vector3 point { get { return m_Point; } set { m_Point = value; } }
		public Vector3 normal { get { return m_Normal; } set { m_Normal = value; } }
		public float distance { get { return m_Distance; } set { m_Distance = value; } }
		public Collider collider { get { return m_Collider; } internal set { m_Collider = value; } }
		public Transform transform { get { return m_Collider != null ? m_Collider.transform : null; } }
		public Rigidbody rigidbody { get { return m_Collider != null ? m_Collider.attachedRigidbody : null; } }
	}

	// ---------------------------------------------------------------- physics

	internal static class PhysicsShapes
	{
		internal static Vector3 Abs(Vector3 v) { return new Vector3(Math.Abs(v.x), Math.Abs(v.y), Math.Abs(v.z)); }

		// The i-th (0 to 7) of the eight corners of a box with these half sizes, from its centre.
		internal static Vector3 Corner(Vector3 extents, int i)
		{
			return new Vector3((i & 1) != 0 ? extents.x : -extents.x, (i & 2) != 0 ? extents.y : -extents.y, (i & 4) != 0 ? extents.z : -extents.z);
		}

		// The world axis-aligned box around a local box carried by the transform (all eight corners).
		internal static Bounds WorldBox(Transform t, Vector3 center, Vector3 size)
		{
			Vector3 h = size * 0.5f;
			Vector3 first = t.TransformPoint(center - h);
			Vector3 lo = first, hi = first;
			for (int i = 1; i < 8; i++) {
				Vector3 p = t.TransformPoint(center + Corner(h, i));
				lo = Vector3.Min(lo, p);
				hi = Vector3.Max(hi, p);
			}
			Bounds b = new Bounds();
			b.SetMinMax(lo, hi);
			return b;
		}

		// A ray against a box grown by radius (a swept sphere when radius > 0). Rays that start
		// inside the box do not hit it, as in Unity.
		internal static bool RayBox(Bounds b, Ray ray, float maxDistance, float radius, out float distance, out Vector3 normal)
		{
			normal = Vector3.zero;
			if (radius > 0f) b.Expand(radius * 2f);
			if (!b.IntersectRay(ray, out distance)) return false;
			if (distance < 0f || distance > maxDistance) return false;
			Vector3 p = ray.GetPoint(distance) - b.center;
			Vector3 e = b.extents;
			int axis = 0;
			float best = -1f;
			for (int i = 0; i < 3; i++) {
				float f = e[i] > 0f ? Math.Abs(p[i]) / e[i] : float.PositiveInfinity;
				if (f > best) { best = f; axis = i; }
			}
			Vector3 n = Vector3.zero;
			n[axis] = p[axis] >= 0f ? 1f : -1f;
			normal = n;
			return true;
		}

		// A ray against terrain: it walks in steps of 0.1 across the terrain's box to the first point at or
		// under the ground; a ray that starts under the ground does not hit it.
		static bool RayGround(TerrainCollider c, Ray ray, float maxDistance, ref RaycastHit hit)
		{
			Bounds b = c.bounds;
			float start = 0f;
			if (ray.origin.y <= c.Ground(ray.origin) || !b.Contains(ray.origin) && !b.IntersectRay(ray, out start)) return false;
			for (float d = Math.Max(start, 0f); d <= maxDistance && d <= start + b.size.magnitude; d += 0.1f) {
				Vector3 p = ray.GetPoint(d);
				if (p.y > c.Ground(p)) continue;
				hit.collider = c;
				hit.distance = d;
				hit.point = p;
				hit.normal = Vector3.up;
				return true;
			}
			return false;
		}

		internal static bool RayTest(Collider c, Ray ray, float maxDistance, float radius, out RaycastHit hit)
		{
			hit = new RaycastHit();
			if (!c.Live) return false;
			if (c is TerrainCollider) return RayGround((TerrainCollider)c, ray, maxDistance, ref hit);
			Bounds b = c.bounds;
			float d;
			Vector3 n;
			if (!RayBox(b, ray, maxDistance, radius, out d, out n)) return false;
			hit.collider = c;
			hit.distance = d;
			hit.normal = n;
			Vector3 at = ray.GetPoint(d);
			hit.point = radius > 0f ? b.ClosestPoint(at) : at;
			return true;
		}
	}

	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4;
		public const int DefaultRaycastLayers = -5;
		public const int AllLayers = -1;

		public static Vector3 gravity = new Vector3(0f, -9.81f, 0f);

		private static readonly bool[,] s_IgnoreLayers = new bool[32, 32];
		private static readonly List<KeyValuePair<Collider, Collider>> s_Ignored = new List<KeyValuePair<Collider, Collider>>();
		private static List<KeyValuePair<Collider, Collider>> s_Touching = new List<KeyValuePair<Collider, Collider>>();

		// ---- queries

		private static List<Collider> LiveColliders()
		{
			List<Collider> list = new List<Collider>();
			foreach (Object o in Object.FindObjectsOfType(typeof(Collider))) {
				Collider c = o as Collider;
				if (c != null && c.Live) list.Add(c);
			}
			return list;
		}

		private static bool InMask(Collider c, int layerMask)
		{
			int layer = c.gameObject.layer;
			return layer >= 0 && layer < 32 && (layerMask & (1 << layer)) != 0;
		}

		private static RaycastHit[] Cast(Ray ray, float radius, float distance, int layerMask, Rigidbody skip)
		{
			List<RaycastHit> hits = new List<RaycastHit>();
			if (ray.direction == Vector3.zero) return hits.ToArray();
			foreach (Collider c in LiveColliders()) {
				if (!InMask(c, layerMask)) continue;
				if (skip != null && c.attachedRigidbody == skip) continue;
				RaycastHit h;
				if (PhysicsShapes.RayTest(c, ray, distance, radius, out h)) hits.Add(h);
			}
			hits.Sort((a, b) => a.distance.CompareTo(b.distance));
			return hits.ToArray();
		}

		private static bool First(Ray ray, float radius, float distance, int layerMask, out RaycastHit hitInfo)
		{
			RaycastHit[] hits = Cast(ray, radius, distance, layerMask, null);
			hitInfo = hits.Length > 0 ? hits[0] : new RaycastHit();
			return hits.Length > 0;
		}

		public static bool Raycast(Vector3 origin, Vector3 direction) { return Raycast(origin, direction, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance) { return Raycast(origin, direction, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			RaycastHit h;
			return First(new Ray(origin, direction), 0f, distance, layerMask, out h);
		}

		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo) { return Raycast(origin, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance) { return Raycast(origin, direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return First(new Ray(origin, direction), 0f, distance, layerMask, out hitInfo);
		}

		public static bool Raycast(Ray ray) { return Raycast(ray.origin, ray.direction, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance) { return Raycast(ray.origin, ray.direction, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, distance, layerMask); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray.origin, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float distance, int layerMask) { return Raycast(ray.origin, ray.direction, out hitInfo, distance, layerMask); }

		public static RaycastHit[] RaycastAll(Ray ray) { return RaycastAll(ray.origin, ray.direction, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance) { return RaycastAll(ray.origin, ray.direction, distance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Ray ray, float distance, int layerMask) { return RaycastAll(ray.origin, ray.direction, distance, layerMask); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction) { return RaycastAll(origin, direction, Mathf.Infinity, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance) { return RaycastAll(origin, direction, distance, DefaultRaycastLayers); }
		public static RaycastHit[] RaycastAll(Vector3 origin, Vector3 direction, float distance, int layerMask)
		{
			return Cast(new Ray(origin, direction), 0f, distance, layerMask, null);
		}

		public static bool Linecast(Vector3 start, Vector3 end) { return Linecast(start, end, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
		{
			RaycastHit h;
			return Linecast(start, end, out h, layerMask);
		}
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo) { return Linecast(start, end, out hitInfo, DefaultRaycastLayers); }
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask)
		{
			Vector3 d = end - start;
			return First(new Ray(start, d), 0f, d.magnitude, layerMask, out hitInfo);
		}

		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo) { return SphereCast(origin, radius, direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance) { return SphereCast(origin, radius, direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hitInfo, float distance, int layerMask)
		{
			return First(new Ray(origin, direction), Math.Max(0f, radius), distance, layerMask, out hitInfo);
		}
		public static bool SphereCast(Ray ray, float radius) { RaycastHit h; return SphereCast(ray.origin, radius, ray.direction, out h, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool SphereCast(Ray ray, float radius, float distance) { RaycastHit h; return SphereCast(ray.origin, radius, ray.direction, out h, distance, DefaultRaycastLayers); }
		public static bool SphereCast(Ray ray, float radius, float distance, int layerMask) { RaycastHit h; return SphereCast(ray.origin, radius, ray.direction, out h, distance, layerMask); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo) { return SphereCast(ray.origin, radius, ray.direction, out hitInfo, Mathf.Infinity, DefaultRaycastLayers); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance) { return SphereCast(ray.origin, radius, ray.direction, out hitInfo, distance, DefaultRaycastLayers); }
		public static bool SphereCast(Ray ray, float radius, out RaycastHit hitInfo, float distance, int layerMask) { return SphereCast(ray.origin, radius, ray.direction, out hitInfo, distance, layerMask); }

		public static Collider[] OverlapSphere(Vector3 position, float radius) { return OverlapSphere(position, radius, AllLayers); }
		public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
		{
			List<Collider> list = new List<Collider>();
			foreach (Collider c in LiveColliders())
				if (InMask(c, layerMask) && c.bounds.SqrDistance(position) <= radius * radius) list.Add(c);
			return list.ToArray();
		}

		public static bool CheckSphere(Vector3 position, float radius) { return CheckSphere(position, radius, DefaultRaycastLayers); }
		public static bool CheckSphere(Vector3 position, float radius, int layerMask) { return OverlapSphere(position, radius, layerMask).Length > 0; }

		// ---- ignoring

		public static void IgnoreCollision(Collider collider1, Collider collider2) { IgnoreCollision(collider1, collider2, true); }
		public static void IgnoreCollision(Collider collider1, Collider collider2, bool ignore)
		{
			s_Ignored.RemoveAll(p => (p.Key == collider1 && p.Value == collider2) || (p.Key == collider2 && p.Value == collider1));
			if (ignore) s_Ignored.Add(new KeyValuePair<Collider, Collider>(collider1, collider2));
		}

		public static void IgnoreLayerCollision(int layer1, int layer2) { IgnoreLayerCollision(layer1, layer2, true); }
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
		{
			s_IgnoreLayers[layer1, layer2] = ignore;
			s_IgnoreLayers[layer2, layer1] = ignore;
		}

		public static bool GetIgnoreLayerCollision(int layer1, int layer2) { return s_IgnoreLayers[layer1, layer2]; }

		private static bool Ignored(Collider a, Collider b)
		{
			int la = a.gameObject.layer, lb = b.gameObject.layer;
			if (la >= 0 && la < 32 && lb >= 0 && lb < 32 && s_IgnoreLayers[la, lb]) return true;
			foreach (KeyValuePair<Collider, Collider> p in s_Ignored)
				if ((p.Key == a && p.Value == b) || (p.Key == b && p.Value == a)) return true;
			return false;
		}

		// ---- the fixed step

		private static bool Same(KeyValuePair<Collider, Collider> p, Collider a, Collider b)
		{
			return (object)p.Key == a && (object)p.Value == b || (object)p.Key == b && (object)p.Value == a;
		}

		// Called by the engine once after every FixedUpdate pass: moves rigidbodies, then sends
		// OnTriggerEnter/Stay/Exit to both objects of each pair of overlapping colliders where at
		// least one is a trigger (OnCollisionEnter/Stay/Exit for solid pairs, see Moving). Colliders
		// of one object or of one rigidbody don't meet.
		public static void Step()
		{
			float dt = Time.fixedDeltaTime;
			foreach (Object o in Object.FindObjectsOfType(typeof(Rigidbody))) {
				Rigidbody r = o as Rigidbody;
				if (r != null && r.gameObject.activeInHierarchy) r.Integrate(dt);
			}
			// An ignored pair is dropped once one of its colliders is destroyed.
			s_Ignored.RemoveAll(p => p.Key == null || p.Value == null);

			List<Collider> live = LiveColliders();
			// A moving body rests on terrain: its solid collider with a corner sunk into the ground is lifted onto
			// it and stops falling and turning.
			foreach (Collider g in live) {
				if (!(g is TerrainCollider)) continue;
				foreach (Collider c in live) {
					if (c.isTrigger || !Moving(c)) continue;
					float lift = ((TerrainCollider)g).Sunk(c);
					if (lift <= 0f) continue;
					Rigidbody r = c.attachedRigidbody;
					r.transform.position += Vector3.up * lift;
					if (r.velocity.y < 0f) r.velocity = new Vector3(r.velocity.x, 0f, r.velocity.z);
					r.angularVelocity = Vector3.zero;
				}
			}
			Bounds[] boxes = new Bounds[live.Count];
			for (int i = 0; i < live.Count; i++) boxes[i] = live[i].bounds;

			List<KeyValuePair<Collider, Collider>> now = new List<KeyValuePair<Collider, Collider>>();
			for (int i = 0; i < live.Count; i++) {
				for (int j = i + 1; j < live.Count; j++) {
					Collider a = live[i], b = live[j];
					if (!a.isTrigger && !b.isTrigger && !Moving(a) && !Moving(b)) continue;
					if (a.gameObject == b.gameObject) continue;
					if (!boxes[i].Intersects(boxes[j])) continue;
					if (OverGround(a, b) || OverGround(b, a)) continue;
					if (Ignored(a, b)) continue;
					Rigidbody ra = a.attachedRigidbody;
					if (ra != null && ra == b.attachedRigidbody) continue;
					// Keep the order the pair was first seen in.
					KeyValuePair<Collider, Collider> pair = new KeyValuePair<Collider, Collider>(a, b);
					foreach (KeyValuePair<Collider, Collider> p in s_Touching)
						if (Same(p, a, b)) { pair = p; break; }
					now.Add(pair);
				}
			}

			List<KeyValuePair<Collider, Collider>> before = s_Touching;
			s_Touching = now;

			foreach (KeyValuePair<Collider, Collider> p in before) {
				bool still = false;
				foreach (KeyValuePair<Collider, Collider> q in now)
					if (Same(q, p.Key, p.Value)) { still = true; break; }
				if (still) continue;
				// A destroyed, disabled or deactivated collider is forgotten without a message.
				if (!p.Key.Live || !p.Value.Live) continue;
				Send(p.Key, p.Value, Kind(p) + "Exit");
			}

			foreach (KeyValuePair<Collider, Collider> p in now) {
				bool was = false;
				foreach (KeyValuePair<Collider, Collider> q in before)
					if (Same(q, p.Key, p.Value)) { was = true; break; }
				Send(p.Key, p.Value, Kind(p) + (was ? "Stay" : "Enter"));
			}
		}

		private static void Send(Collider a, Collider b, string message)
		{
			bool hit = message.StartsWith("OnCollision");
			if (a.Live && b.Live) a.gameObject.SendMessage(message, hit ? (object)Hit(a, b) : b, SendMessageOptions.DontRequireReceiver);
			if (a.Live && b.Live) b.gameObject.SendMessage(message, hit ? (object)Hit(b, a) : a, SendMessageOptions.DontRequireReceiver);
		}

		// Solid colliders meet when one of them has a rigidbody that is not kinematic; such a pair
		// gets OnCollisionEnter/Stay/Exit (with a Collision) instead of the trigger messages.
		private static bool Moving(Collider c) { return c.attachedRigidbody != null && !c.attachedRigidbody.isKinematic; }
		private static bool OverGround(Collider g, Collider c) { return g is TerrainCollider && ((TerrainCollider)g).Sunk(c) < -0.1f; }
		private static string Kind(KeyValuePair<Collider, Collider> p) { return p.Key.isTrigger || p.Value.isTrigger ? "OnTrigger" : "OnCollision"; }
		private static Vector3 Velocity(Collider c) { return Moving(c) ? c.attachedRigidbody.velocity : Vector3.zero; }

		// What self is told about other: other's collider and rigidbody, the speed between them and
		// one contact at other's bounds nearest to self.
		private static Collision Hit(Collider self, Collider other)
		{
			ContactPoint contact = new ContactPoint { point = other.ClosestPointOnBounds(self.bounds.center), thisCollider = self, otherCollider = other };
			contact.normal = (self.bounds.center - contact.point).normalized;
			return new Collision { collider = other, rigidbody = other.attachedRigidbody, relativeVelocity = Velocity(self) - Velocity(other), contacts = new[] { contact } };
		}

		// Not Unity API: forget the overlapping pairs (the player calls it when a scene is loaded).
		public static void Reset() { s_Touching.Clear(); s_Ignored.Clear(); }
	}
}
