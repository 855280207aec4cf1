// Stands in for Unity's Input: keys and mouse buttons by KeyCode or by Unity's key names, the virtual axes
// and buttons of the project's input settings, the mouse position, movement and scroll wheel. Nothing is
// read from a device: the player sets the state (SetKey, SetMouseButton, SetMousePosition, SetScroll,
// DefineAxis) and the engine calls NextFrame at the start of each frame, which turns the changes since the
// last frame into this frame's Down/Up edges and moves the axes.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public static class Input
	{
		// A virtual axis or button from the input settings. A button is an axis with only positive keys.
		class Axis
		{
			public string Name;
			public KeyCode[] Negative;
			public KeyCode[] Positive;
			public float Gravity;
			public float Sensitivity;
			public bool Snap;
			public float Value;

			public float Raw
			{
				get { return (Positive.Any(IsHeld) ? 1f : 0f) - (Negative.Any(IsHeld) ? 1f : 0f); }
			}

			public IEnumerable<KeyCode> Keys { get { return Negative.Concat(Positive); } }
		}

		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> released = new HashSet<KeyCode>();
		static HashSet<KeyCode> downThisFrame = new HashSet<KeyCode>();
		static HashSet<KeyCode> upThisFrame = new HashSet<KeyCode>();
		static readonly List<Axis> axes = new List<Axis>();
		static readonly StringBuilder typed = new StringBuilder();
		static string typedThisFrame = "";
		static Vector3 mouse;
		static Vector3 mouseLastFrame;
		static Vector2 mouseMove;
		static float scroll;
		static float scrollThisFrame;
		static Dictionary<string, KeyCode> keyNames;

		const string MouseX = "Mouse X";
		const string MouseY = "Mouse Y";
		const string ScrollWheel = "Mouse ScrollWheel";

		// ---- Keys ----

		public static bool GetKey(KeyCode key) { return held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return downThisFrame.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return upThisFrame.Contains(key); }
		public static bool GetKey(string name) { return GetKey(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return GetKeyDown(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return GetKeyUp(KeyFromName(name)); }

		public static bool anyKey { get { return held.Count > 0; } }
		public static bool anyKeyDown { get { return downThisFrame.Count > 0; } }

		/// <summary>The characters typed this frame.</summary>
		public static string inputString { get { return typedThisFrame; } }

		// ---- Mouse ----

		static bool IsHeld(KeyCode key) { return held.Contains(key); }

		static KeyCode MouseKey(int button)
		{
			if (button < 0 || button > 6)
				throw new ArgumentException("Invalid mouse button index " + button + ".");
			return KeyCode.Mouse0 + button;
		}

		public static bool GetMouseButton(int button) { return GetKey(MouseKey(button)); }
		public static bool GetMouseButtonDown(int button) { return GetKeyDown(MouseKey(button)); }
		public static bool GetMouseButtonUp(int button) { return GetKeyUp(MouseKey(button)); }

		/// <summary>The mouse in pixels, y up from the bottom of the screen.</summary>
		public static Vector3 mousePosition { get { return mouse; } }

		public static Vector2 mouseScrollDelta { get { return new Vector2(0, scrollThisFrame); } }

		// ---- Axes and buttons ----

		static List<Axis> Named(string axisName)
		{
			return axes.Where(a => a.Name == axisName).ToList();
		}

		static bool IsMouseAxis(string axisName)
		{
			return axisName == MouseX || axisName == MouseY || axisName == ScrollWheel;
		}

		// The mouse's own axes: movement this frame at Unity's default sensitivity of 0.1, and the wheel.
		static float MouseAxis(string axisName)
		{
			if (axisName == MouseX)
				return mouseMove.x * 0.1f;
			if (axisName == MouseY)
				return mouseMove.y * 0.1f;
			return scrollThisFrame * 0.1f;
		}

		static float Largest(IEnumerable<float> values)
		{
			float best = 0;
			foreach (float v in values)
				if (Math.Abs(v) > Math.Abs(best))
					best = v;
			return best;
		}

		/// <summary>The smoothed value of an axis; of several axes with that name, the one furthest from 0.</summary>
		public static float GetAxis(string axisName)
		{
			List<Axis> found = Named(axisName);
			if (IsMouseAxis(axisName))
				return Largest(found.Select(a => a.Value).Concat(new[] { MouseAxis(axisName) }));
			if (found.Count == 0)
				throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Project Settings -> Input");
			return Largest(found.Select(a => a.Value));
		}

		/// <summary>-1, 0 or 1 from the keys held, with no smoothing.</summary>
		public static float GetAxisRaw(string axisName)
		{
			List<Axis> found = Named(axisName);
			if (IsMouseAxis(axisName))
				return Largest(found.Select(a => a.Raw).Concat(new[] { MouseAxis(axisName) }));
			if (found.Count == 0)
				throw new ArgumentException("Input Axis " + axisName + " is not setup.\n To change the input settings use: Edit -> Project Settings -> Input");
			return Largest(found.Select(a => a.Raw));
		}

		static List<Axis> Button(string buttonName)
		{
			List<Axis> found = Named(buttonName);
			if (found.Count == 0 && !IsMouseAxis(buttonName))
				throw new ArgumentException("Input Button " + buttonName + " is not setup.\n To change the input settings use: Edit -> Project Settings -> Input");
			return found;
		}

		/// <summary>Whether any key of the button (or of either direction of the axis) is held.</summary>
		public static bool GetButton(string buttonName)
		{
			return Button(buttonName).Any(a => a.Keys.Any(held.Contains));
		}

		public static bool GetButtonDown(string buttonName)
		{
			return Button(buttonName).Any(a => a.Keys.Any(downThisFrame.Contains));
		}

		public static bool GetButtonUp(string buttonName)
		{
			return Button(buttonName).Any(a => a.Keys.Any(upThisFrame.Contains));
		}

		// ---- Driver: the engine and the player ----

		public static void SetKey(KeyCode key, bool down)
		{
			if (down)
			{
				if (held.Add(key))
					pressed.Add(key);
			}
			else if (held.Remove(key))
				released.Add(key);
		}

		public static void SetMouseButton(int button, bool down)
		{
			SetKey(MouseKey(button), down);
		}

		/// <summary>The mouse in pixels, y up from the bottom of the screen.</summary>
		public static void SetMousePosition(Vector3 p)
		{
			mouse = p;
		}

		/// <summary>Puts the mouse on a point before its button goes down: the jump is no movement this frame.</summary>
		internal static void PlaceMouse(Vector3 p)
		{
			mouseLastFrame += p - mouse;
			mouse = p;
		}

		/// <summary>Turns the wheel by this many notches (positive: away from the user) for the next frame.</summary>
		public static void SetScroll(float delta)
		{
			scroll += delta;
		}

		internal static void AddTyped(char c)
		{
			typed.Append(c);
		}

		/// <summary>
		/// Adds a virtual axis (or button: only positive keys) as the input settings define it. Key names are
		/// Unity's ("left", "a", "space", "right ctrl", "mouse 0", ...); empty names are no key. Several axes may
		/// share a name.
		/// </summary>
		public static void DefineAxis(string name, string negativeButton, string positiveButton, string altNegativeButton,
			string altPositiveButton, float gravity, float sensitivity, bool snap)
		{
			Axis a = new Axis();
			a.Name = name;
			a.Negative = Keys(negativeButton, altNegativeButton);
			a.Positive = Keys(positiveButton, altPositiveButton);
			a.Gravity = gravity;
			a.Sensitivity = sensitivity;
			a.Snap = snap;
			axes.Add(a);
		}

		static KeyCode[] Keys(params string[] names)
		{
			List<KeyCode> keys = new List<KeyCode>();
			foreach (string n in names)
			{
				// Joystick buttons have no device here: such a key is never held.
				if (string.IsNullOrEmpty(n) || n.StartsWith("joystick", StringComparison.OrdinalIgnoreCase))
					continue;
				keys.Add(KeyFromName(n));
			}
			return keys.ToArray();
		}

		public static void ClearAxes()
		{
			axes.Clear();
		}

		/// <summary>
		/// Starts a frame: the key and button changes since the last call become this frame's Down/Up edges,
		/// the GUI takes its queued events (which move the mouse and press its buttons first), the typed text,
		/// wheel and mouse movement become this frame's, and each axis moves toward -1/0/1 from its keys at
		/// sensitivity per second, or back toward 0 at gravity per second (snap: straight to 0 on a reversal).
		/// </summary>
		public static void NextFrame(float deltaTime)
		{
			GUIDriver.BeginFrame();
			downThisFrame = new HashSet<KeyCode>(pressed);
			upThisFrame = new HashSet<KeyCode>(released);
			pressed.Clear();
			released.Clear();
			typedThisFrame = typed.ToString();
			typed.Clear();
			scrollThisFrame = scroll;
			scroll = 0;
			if (scrollThisFrame != 0)
				GUIDriver.AddScroll(scrollThisFrame);
			mouseMove = new Vector2(mouse.x - mouseLastFrame.x, mouse.y - mouseLastFrame.y);
			mouseLastFrame = mouse;
			foreach (Axis a in axes)
			{
				float target = a.Raw;
				if (target != 0)
				{
					if (a.Snap && a.Value != 0 && Math.Sign(a.Value) != Math.Sign(target))
						a.Value = 0;
					a.Value = Mathf.MoveTowards(a.Value, target, a.Sensitivity * deltaTime);
				}
				else
					a.Value = Mathf.MoveTowards(a.Value, 0, a.Gravity * deltaTime);
			}
		}

		/// <summary>The KeyCode for one of Unity's key names ("space", "left ctrl", "up", "f1", "a", "[1]", "mouse 0" ...).</summary>
		public static KeyCode KeyFromName(string name)
		{
			if (keyNames == null)
				keyNames = BuildKeyNames();
			KeyCode key;
			if (name == null || !keyNames.TryGetValue(name, out key))
				throw new ArgumentException("Input Key named: " + name + " is unknown");
			return key;
		}

		static Dictionary<string, KeyCode> BuildKeyNames()
		{
			Dictionary<string, string> names = new Dictionary<string, string>
			{
				{ "backspace", "Backspace" }, { "tab", "Tab" }, { "clear", "Clear" }, { "return", "Return" },
				{ "pause", "Pause" }, { "escape", "Escape" }, { "space", "Space" }, { "delete", "Delete" },
				{ "!", "Exclaim" }, { "\"", "DoubleQuote" }, { "#", "Hash" }, { "$", "Dollar" }, { "&", "Ampersand" },
				{ "'", "Quote" }, { "(", "LeftParen" }, { ")", "RightParen" }, { "*", "Asterisk" }, { "+", "Plus" },
				{ ",", "Comma" }, { "-", "Minus" }, { ".", "Period" }, { "/", "Slash" }, { ":", "Colon" },
				{ ";", "Semicolon" }, { "<", "Less" }, { "=", "Equals" }, { ">", "Greater" }, { "?", "Question" },
				{ "@", "At" }, { "[", "LeftBracket" }, { "\\", "Backslash" }, { "]", "RightBracket" }, { "^", "Caret" },
				{ "_", "Underscore" }, { "`", "BackQuote" },
				{ "[.]", "KeypadPeriod" }, { "[/]", "KeypadDivide" }, { "[*]", "KeypadMultiply" }, { "[-]", "KeypadMinus" },
				{ "[+]", "KeypadPlus" }, { "enter", "KeypadEnter" }, { "equals", "KeypadEquals" },
				{ "up", "UpArrow" }, { "down", "DownArrow" }, { "right", "RightArrow" }, { "left", "LeftArrow" },
				{ "insert", "Insert" }, { "home", "Home" }, { "end", "End" }, { "page up", "PageUp" }, { "page down", "PageDown" },
				{ "numlock", "Numlock" }, { "caps lock", "CapsLock" }, { "scroll lock", "ScrollLock" },
				{ "right shift", "RightShift" }, { "left shift", "LeftShift" }, { "right ctrl", "RightControl" },
				{ "left ctrl", "LeftControl" }, { "right alt", "RightAlt" }, { "left alt", "LeftAlt" },
				{ "right cmd", "RightCommand" }, { "left cmd", "LeftCommand" }, { "left super", "LeftWindows" },
				{ "right super", "RightWindows" }, { "alt gr", "AltGr" }, { "help", "Help" }, { "print screen", "Print" },
				{ "sys req", "SysReq" }, { "break", "Break" }, { "menu", "Menu" },
			};
			for (char c = 'a'; c <= 'z'; c++)
				names[c.ToString()] = char.ToUpperInvariant(c).ToString();
			for (int i = 0; i <= 9; i++)
			{
				names[i.ToString()] = "Alpha" + i;
				names["[" + i + "]"] = "Keypad" + i;
			}
			for (int i = 1; i <= 15; i++)
				names["f" + i] = "F" + i;
			for (int i = 0; i <= 6; i++)
				names["mouse " + i] = "Mouse" + i;

			// Only the names whose key the KeyCode enum has.
			Dictionary<string, KeyCode> map = new Dictionary<string, KeyCode>(StringComparer.OrdinalIgnoreCase);
			foreach (KeyValuePair<string, string> pair in names)
			{
				KeyCode key;
				if (Enum.TryParse(pair.Value, false, out key))
					map[pair.Key] = key;
			}
			return map;
		}
	}
}
