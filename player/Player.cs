// The start: the host's part that the engine used to be. It reads the project's settings, builds the
// scenes and prefabs in code (Scenes.cs, Prefabs.cs), steps frames at a fixed rate and carries out typed
// commands, printing what the game logs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;

public class Player
{
	public const float FrameTime = 1f / 30f;
	public const string FirstScene = "Loading";

	public readonly string Root;
	public readonly TextWriter Out;
	public readonly List<string> Styles = new List<string>();

	public Player(string root, string prefsPath, TextWriter output)
	{
		Root = root;
		Out = output;
		Engine.LogHandler = (type, text) => Out.WriteLine(type == LogType.Log ? text : type + ": " + text);
		PlayerPrefs.FilePath = prefsPath;
		Application.dataPath = Path.Combine(root, "player");
		// The game reads its downloads (Functions.GetBaseUrl: "bundles/") relative to the folder it runs in.
		Directory.SetCurrentDirectory(root);
		Application.platform = RuntimePlatform.LinuxPlayer;
		Engine.SceneNames.AddRange(new[] { FirstScene, "_Menu_SCENE", "SplashIntro", "_Mother_SCENE" });
		Engine.SceneBuilder = name => { Out.WriteLine("loading scene " + name); return Scenes.Build(this, name); };
		Engine.ResourceLoader = path => Prefabs.Resource(this, path);
		Engine.BundleLoader = name => Prefabs.Bundle(this, name);
		LoadSettings(Path.Combine(root, "player", "settings.txt"));
	}

	void LoadSettings(string path)
	{
		Input.ClearAxes();
		foreach (string raw in File.ReadAllLines(path))
		{
			string line = raw.Trim();
			if (line.Length == 0 || line.StartsWith("#")) continue;
			int cut = line.IndexOf(' ');
			string kind = line.Substring(0, cut), rest = line.Substring(cut + 1).Trim();
			switch (kind)
			{
				case "axis":
					string[] f = rest.Split('|').Select(x => x.Trim()).ToArray();
					Input.DefineAxis(f[0], f[1], f[2], f[3], f[4], Number(f[5]), Number(f[6]), f[7] == "1");
					break;
				case "layer":
					int space = rest.IndexOf(' ');
					LayerMask.SetLayerName(int.Parse(rest.Substring(0, space)), rest.Substring(space + 1));
					break;
				case "styles":
					Styles.AddRange(rest.Split(' ', StringSplitOptions.RemoveEmptyEntries));
					break;
				case "host":
					string[] h = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
					WWW.HostMap[h[0]] = Environment.GetEnvironmentVariable("GAME_SERVER") ?? h[1];
					break;
			}
		}
	}

	static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

	public bool Quit { get { return Engine.QuitRequested; } }

	public void Start()
	{
		Engine.LoadScene(FirstScene);
		Frames(1);
	}

	public void Frames(int n)
	{
		for (int i = 0; i < n && !Quit; i++)
		{
			Engine.WaitForRequests(5000);
			Engine.Step(FrameTime);
		}
	}

	public void Wait(float seconds)
	{
		float end = Time.realtimeSinceStartup + seconds;
		while (Time.realtimeSinceStartup < end - 1e-4f && !Quit) Frames(1);
	}

	/// <summary>Carries out one typed command; false for an unknown one.</summary>
	public bool Run(string line)
	{
		string[] words = Words(line);
		if (words.Length == 0 || words[0].StartsWith("#")) return true;
		string arg(int i) => i < words.Length ? words[i] : null;
		switch (words[0])
		{
			case "frames": Frames(int.Parse(arg(1) ?? "1")); return true;
			case "wait": Wait(Number(arg(1) ?? "1")); return true;
			case "key": Key(arg(1), Number(arg(2) ?? "0")); return true;
			case "click": Click(arg(1), int.Parse(arg(2) ?? "1")); return true;
			case "clickat": ClickAt(new Vector2(Number(arg(1)), Number(arg(2)))); return true;
			case "drag": Drag(Number(arg(1)), Number(arg(2)), Number(arg(3) ?? "0.5"), Number(arg(4) ?? "0")); return true;
			case "scroll": Input.SetScroll(Number(arg(1))); Frames(1); return true;
			case "type": GUIDriver.QueueText(string.Join(" ", words.Skip(1))); Frames(2); return true;
			case "pick": Pick(arg(1)); return true;
			case "mouse": Input.SetMousePosition(Input.mousePosition + new Vector3(Number(arg(1)), Number(arg(2)), 0)); Frames(1); return true;
			case "send": Send(arg(1), arg(2), string.Join(" ", words.Skip(3))); return true;
			case "add": Add(arg(1), arg(2), words.Skip(3)); return true;
			case "set": Set(arg(1), arg(2)); return true;
			case "get": Get(arg(1)); return true;
			case "load": Application.LoadLevel(arg(1)); Frames(1); return true;
			case "screen": Screen(); return true;
			case "find": FindCommand(arg(1)); return true;
			case "prefs": Prefs(); return true;
			case "quit": Engine.QuitRequested = true; return true;
		}
		Out.WriteLine("unknown command: " + words[0]);
		return false;
	}

	/// <summary>Splits a line into words; "double quotes" keep spaces.</summary>
	static string[] Words(string line)
	{
		var words = new List<string>();
		var current = new System.Text.StringBuilder();
		bool quoted = false, any = false;
		foreach (char c in line.Trim())
		{
			if (c == '"') { quoted = !quoted; any = true; continue; }
			if (c == ' ' && !quoted) { if (any) words.Add(current.ToString()); current.Clear(); any = false; continue; }
			current.Append(c); any = true;
		}
		if (any) words.Add(current.ToString());
		return words.ToArray();
	}

	/// <summary>Holds a key for the given seconds (one frame at least), by KeyCode name or Unity's key name.</summary>
	void Key(string name, float seconds)
	{
		KeyCode code = KeyName(name);
		Input.SetKey(code, true);
		char ch = code >= KeyCode.A && code <= KeyCode.Z ? (char)code : code >= KeyCode.Alpha0 && code <= KeyCode.Alpha9 ? (char)('0' + code - KeyCode.Alpha0) : code == KeyCode.Space ? ' ' : '\0';
		GUIDriver.QueueKey(code, ch);
		Frames(1);
		if (seconds > FrameTime) Wait(seconds - FrameTime);
		Input.SetKey(code, false);
		Frames(1);
	}

	public static KeyCode KeyName(string name)
	{
		if (name.Length == 1 && char.IsDigit(name[0])) return KeyCode.Alpha0 + (name[0] - '0');
		if (Enum.TryParse(name, true, out KeyCode code)) return code;
		return Input.KeyFromName(name);
	}

	/// <summary>Holds the left mouse button while the mouse moves by dx, dy pixels (y up) and the wheel turns
	/// by the given notches, spread evenly over the seconds.</summary>
	void Drag(float dx, float dy, float seconds, float notches)
	{
		int n = Math.Max(1, (int)Math.Round(seconds / FrameTime));
		Input.SetMouseButton(0, true);
		Frames(1);
		for (int i = 0; i < n && !Quit; i++)
		{
			Vector3 p = Input.mousePosition;
			Input.SetMousePosition(new Vector3(p.x + dx / n, p.y + dy / n, 0));
			if (notches != 0) Input.SetScroll(notches / n);
			Frames(1);
		}
		Input.SetMouseButton(0, false);
		Frames(1);
	}

	/// <summary>Clicks the n-th control drawn last frame whose text, style or image is the given one.</summary>
	void Click(string what, int n)
	{
		GUIRecord r = GUIDriver.LastFrame.Where(c => c.Text == what || c.Style == what || c.Image == what).Skip(n - 1).FirstOrDefault();
		if (r == null) { Out.WriteLine("no control: " + what); return; }
		ClickAt(r.Rect.center);
	}

	void ClickAt(Vector2 point)
	{
		GUIDriver.QueueClick(point);
		Frames(3);
	}

	/// <summary>What the engine's mouse picking sends to the object under the mouse: enter, over, down, up, exit.</summary>
	void Pick(string name)
	{
		GameObject go = Lookup(name);
		if (go == null) { Out.WriteLine("no object: " + name); return; }
		foreach (string m in new[] { "OnMouseEnter", "OnMouseOver", "OnMouseDown" }) go.SendMessage(m, SendMessageOptions.DontRequireReceiver);
		Frames(1);
		if (go == null) return;
		foreach (string m in new[] { "OnMouseOver", "OnMouseUp", "OnMouseUpAsButton" }) if (go != null) go.SendMessage(m, SendMessageOptions.DontRequireReceiver);
		Frames(1);
		if (go != null) go.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
		Frames(1);
	}

	void Send(string name, string method, string value)
	{
		GameObject go = Lookup(name);
		if (go == null) { Out.WriteLine("no object: " + name); return; }
		object arg = null;
		if (value.Length > 0)
		{
			if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out int i)) arg = i;
			else if (float.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out float f)) arg = f;
			else arg = value;
		}
		go.SendMessage(method, arg);
		Frames(1);
	}

	/// <summary>Attaches a script with its inspector values (FIELD=VALUE, as `set` takes them) before its first frame.</summary>
	void Add(string name, string component, IEnumerable<string> values)
	{
		GameObject go = Lookup(name);
		if (go == null) { Out.WriteLine("no object: " + name); return; }
		Component c = go.AddComponent(component);
		if (c == null) Out.WriteLine("no component: " + component);
		else foreach (string[] v in values.Select(v => v.Split('=', 2)))
		{
			System.Reflection.FieldInfo f = v.Length < 2 ? null : c.GetType().GetField(v[0]);
			if (f == null) Out.WriteLine("no field: " + v[0]);
			else SetField(f, c, v[1]);
		}
		Frames(1);
	}

	/// <summary>Sets a script's static field (TYPE.FIELD), as the game does before it loads a scene; an
	/// instance field is set on each live component of the type, as the inspector does (a reference by the
	/// object's name, an array as values joined by commas, a Vector3 as three numbers joined by commas).</summary>
	void Set(string name, string value)
	{
		System.Reflection.FieldInfo f = Field(name, out Type type);
		if (f == null) return;
		if (f.IsStatic) { SetField(f, null, value); return; }
		foreach (UnityEngine.Object c in UnityEngine.Object.FindObjectsOfType(type)) SetField(f, c, value);
	}

	/// <summary>Prints a script's static field (TYPE.FIELD), or the field of each live component of the type.</summary>
	void Get(string name)
	{
		System.Reflection.FieldInfo f = Field(name, out Type type);
		if (f == null) return;
		if (f.IsStatic) { Out.WriteLine(name + " = " + Show(f.GetValue(null))); return; }
		foreach (Component c in UnityEngine.Object.FindObjectsOfType(type)) Out.WriteLine(name + " = " + Show(f.GetValue(c)) + " on " + c.gameObject.name);
	}

	/// <summary>The field of TYPE.FIELD and its type; null (and said so) when there is none.</summary>
	System.Reflection.FieldInfo Field(string name, out Type type)
	{
		int dot = name.LastIndexOf('.');
		type = dot < 0 ? null : Engine.FindType(name.Substring(0, dot));
		System.Reflection.FieldInfo f = type?.GetField(name.Substring(dot + 1));
		if (f == null) Out.WriteLine("no field: " + name);
		return f;
	}

	static string Show(object value) { return value is IFormattable v ? v.ToString(null, CultureInfo.InvariantCulture) : value?.ToString() ?? "null"; }

	/// <summary>Gives the field the value as `set` and `add` take it, or says in one line that it can't.</summary>
	void SetField(System.Reflection.FieldInfo f, object target, string value)
	{
		try { f.SetValue(target, Value(f.FieldType, value)); }
		catch (Exception e) when (e is FormatException || e is InvalidCastException || e is OverflowException || e is ArgumentException)
		{ Out.WriteLine("can't take " + value + " for " + f.Name + " (" + f.FieldType.Name + ")"); }
	}

	static object Value(Type type, string value)
	{
		if (type == typeof(Vector3))
		{
			float[] n = value.Split(',').Select(p => float.Parse(p, CultureInfo.InvariantCulture)).ToArray();
			if (n.Length != 3) throw new FormatException();
			return new Vector3(n[0], n[1], n[2]);
		}
		if (type.IsArray)
		{
			string[] parts = value.Split(',', StringSplitOptions.RemoveEmptyEntries);
			Array a = Array.CreateInstance(type.GetElementType(), parts.Length);
			for (int i = 0; i < parts.Length; i++) a.SetValue(Value(type.GetElementType(), parts[i]), i);
			return a;
		}
		if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
		{
			var list = (System.Collections.IList)Activator.CreateInstance(type);
			foreach (string part in value.Split(',', StringSplitOptions.RemoveEmptyEntries)) list.Add(Value(type.GetGenericArguments()[0], part));
			return list;
		}
		if (type == typeof(GameObject)) return Lookup(value);
		if (typeof(Component).IsAssignableFrom(type)) return Lookup(value)?.GetComponent(type);
		return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
	}

	/// <summary>An object by name or path, inactive ones too.</summary>
	public static GameObject Lookup(string name)
	{
		if (name == null) return null;
		if (name.Contains("/"))
		{
			string[] parts = name.Split('/', 2);
			foreach (GameObject root in Engine.LiveObjects().Where(g => g.transform.parent == null && g.name == parts[0]))
			{
				Transform t = root.transform.Find(parts[1]);
				if (t != null) return t.gameObject;
			}
			return null;
		}
		List<GameObject> all = Engine.LiveObjects().Where(g => g.name == name).ToList();
		return all.FirstOrDefault(g => g.activeInHierarchy) ?? all.FirstOrDefault();
	}

	void Screen()
	{
		foreach (GUIRecord r in GUIDriver.LastFrame)
			Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" [{2}]{3} at ({4:0},{5:0},{6:0},{7:0}){8}",
				r.Kind, r.Text, r.Style, r.Image == null ? "" : " image " + r.Image, r.Rect.x, r.Rect.y, r.Rect.width, r.Rect.height, r.Enabled ? "" : " disabled"));
		foreach (GUIText t in UnityEngine.Object.FindObjectsOfType<GUIText>())
			if (t.enabled) Out.WriteLine("GUIText \"" + t.text + "\" on " + t.gameObject.name);
		foreach (GUITexture t in UnityEngine.Object.FindObjectsOfType<GUITexture>())
			if (t.enabled) Out.WriteLine("GUITexture " + (t.texture == null ? "" : t.texture.name) + " on " + t.gameObject.name);
		foreach (TextMesh t in UnityEngine.Object.FindObjectsOfType<TextMesh>())
			if (!string.IsNullOrEmpty(t.text)) Out.WriteLine("TextMesh \"" + t.text + "\" on " + (t.transform.parent == null ? "" : t.transform.parent.name + "/") + t.gameObject.name);
	}

	void FindCommand(string name)
	{
		GameObject go = Lookup(name);
		if (go == null) { Out.WriteLine("no object: " + name); return; }
		Transform t = go.transform;
		Out.WriteLine(string.Format(CultureInfo.InvariantCulture, "{0} active={1} tag={2} layer={3} position={4} rotation={5} parent={6}",
			go.name, go.activeInHierarchy, go.tag, go.layer, t.position.ToString("F2"), t.eulerAngles.ToString("F1"), t.parent == null ? "-" : t.parent.name));
		Out.WriteLine("  components: " + string.Join(", ", go.GetComponents<Component>().Select(c => c.GetType().Name + (c is Behaviour b && !b.enabled ? " (off)" : "") + (c is AudioSource a && a.isPlaying ? " (playing)" : "")
			+ (c is Animation an && an.isPlaying ? " (playing " + string.Join(" ", an.Cast<AnimationState>().Where(st => st.enabled).Select(st => st.name)) + ")" : "") + (c is Camera cam ? " (fov " + cam.fieldOfView.ToString("0.#", CultureInfo.InvariantCulture) + ")" : ""))));
		if (t.childCount > 0) Out.WriteLine("  children: " + string.Join(", ", t.Cast<Transform>().Select(c => c.name)));
	}

	void Prefs()
	{
		foreach (string line in PlayerPrefs.Dump()) Out.WriteLine(line);
	}
}
