// Stands in for Unity's immediate-mode GUI: GUI, GUILayout, GUIUtility, GUIStyle, GUISkin, GUIContent,
// Event and Screen. Nothing is rendered. During the Repaint event each control drawn is recorded with its
// rect in screen coordinates (after GUI.matrix and the group offsets; y down from the top, as in Unity),
// its text, style name and image name. Buttons, toggles, sliders and text fields answer the mouse and key
// events that GUIDriver raises for the player. Only the members that src/ uses, plus the ones they rest on.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace UnityEngine
{
	public enum EventType
	{
		MouseDown = 0,
		MouseUp = 1,
		MouseMove = 2,
		MouseDrag = 3,
		KeyDown = 4,
		KeyUp = 5,
		ScrollWheel = 6,
		Repaint = 7,
		Layout = 8,
		DragUpdated = 9,
		DragPerform = 10,
		Ignore = 11,
		Used = 12,
		ValidateCommand = 13,
		ExecuteCommand = 14,
		DragExited = 15,
		ContextClick = 16
	}

	[Flags]
	public enum EventModifiers
	{
		None = 0,
		Shift = 1,
		Control = 2,
		Alt = 4,
		Command = 8,
		Numeric = 16,
		CapsLock = 32,
		FunctionKey = 64
	}

	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public enum ImagePosition
	{
		ImageLeft = 0,
		ImageAbove = 1,
		ImageOnly = 2,
		TextOnly = 3
	}

	public enum ScaleMode
	{
		StretchToFill = 0,
		ScaleAndCrop = 1,
		ScaleToFit = 2
	}

	public enum TextClipping
	{
		Overflow = 0,
		Clip = 1
	}

	public enum FocusType
	{
		Native = 0,
		Keyboard = 1,
		Passive = 2
	}

	[Serializable]
	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;

		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}

		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }

		public Rect Add(Rect rect)
		{
			return new Rect(rect.x - left, rect.y - top, rect.width + left + right, rect.height + top + bottom);
		}

		public Rect Remove(Rect rect)
		{
			return new Rect(rect.x + left, rect.y + top, rect.width - left - right, rect.height - top - bottom);
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "RectOffset (l:{0} r:{1} t:{2} b:{3})", left, right, top, bottom);
		}
	}

	[Serializable]
	public class GUIContent
	{
		public string text;
		public Texture image;
		public string tooltip;

		public static GUIContent none = new GUIContent("");

		public GUIContent() : this("", null, "")
		{
		}

		public GUIContent(string text) : this(text, null, "")
		{
		}

		public GUIContent(Texture image) : this("", image, "")
		{
		}

		public GUIContent(string text, Texture image) : this(text, image, "")
		{
		}

		public GUIContent(string text, string tooltip) : this(text, null, tooltip)
		{
		}

		public GUIContent(Texture image, string tooltip) : this("", image, tooltip)
		{
		}

		public GUIContent(string text, Texture image, string tooltip)
		{
			this.text = text;
			this.image = image;
			this.tooltip = tooltip;
		}

		public GUIContent(GUIContent src)
		{
			text = src.text;
			image = src.image;
			tooltip = src.tooltip;
		}
	}

	[Serializable]
	public class GUIStyleState
	{
		public Texture2D background;
		public Color textColor = Color.black;
	}

	[Serializable]
	public class GUIStyle
	{
		public string name = "";
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
		public GUIStyleState active = new GUIStyleState();
		public GUIStyleState focused = new GUIStyleState();
		public GUIStyleState onNormal = new GUIStyleState();
		public GUIStyleState onHover = new GUIStyleState();
		public GUIStyleState onActive = new GUIStyleState();
		public GUIStyleState onFocused = new GUIStyleState();
		public RectOffset border = new RectOffset();
		public RectOffset margin = new RectOffset();
		public RectOffset padding = new RectOffset();
		public RectOffset overflow = new RectOffset();
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public TextAnchor alignment;
		public bool wordWrap;
		public bool richText = true;
		public TextClipping clipping;
		public ImagePosition imagePosition;
		public Vector2 contentOffset;
		public float fixedWidth;
		public float fixedHeight;
		public bool stretchWidth = true;
		public bool stretchHeight;

		public static GUIStyle none = new GUIStyle();

		public GUIStyle()
		{
		}

		public GUIStyle(GUIStyle other)
		{
			name = other.name;
			normal = CopyState(other.normal);
			hover = CopyState(other.hover);
			active = CopyState(other.active);
			focused = CopyState(other.focused);
			onNormal = CopyState(other.onNormal);
			onHover = CopyState(other.onHover);
			onActive = CopyState(other.onActive);
			onFocused = CopyState(other.onFocused);
			border = CopyOffset(other.border);
			margin = CopyOffset(other.margin);
			padding = CopyOffset(other.padding);
			overflow = CopyOffset(other.overflow);
			font = other.font;
			fontSize = other.fontSize;
			fontStyle = other.fontStyle;
			alignment = other.alignment;
			wordWrap = other.wordWrap;
			richText = other.richText;
			clipping = other.clipping;
			imagePosition = other.imagePosition;
			contentOffset = other.contentOffset;
			fixedWidth = other.fixedWidth;
			fixedHeight = other.fixedHeight;
			stretchWidth = other.stretchWidth;
			stretchHeight = other.stretchHeight;
		}

		static GUIStyleState CopyState(GUIStyleState s)
		{
			GUIStyleState copy = new GUIStyleState();
			if (s != null)
			{
				copy.background = s.background;
				copy.textColor = s.textColor;
			}
			return copy;
		}

		static RectOffset CopyOffset(RectOffset o)
		{
			return o == null ? new RectOffset() : new RectOffset(o.left, o.right, o.top, o.bottom);
		}

		/// <summary>A style named in a string is looked up in the current skin.</summary>
		public static implicit operator GUIStyle(string str)
		{
			return GUI.skin.StyleOrPlaceholder(str);
		}

		float CharSize { get { return fontSize > 0 ? fontSize : 13f; } }

		public float lineHeight { get { return Mathf.Round(CharSize * 1.2f); } }

		public bool isHeightDependantOnWidth { get { return fixedHeight == 0 && wordWrap && imagePosition != ImagePosition.ImageOnly; } }

		/// <summary>A size estimated from the character count: the stand-in has no font metrics.</summary>
		public Vector2 CalcSize(GUIContent content)
		{
			string text = content == null || imagePosition == ImagePosition.ImageOnly ? "" : content.text ?? "";
			Texture image = content == null || imagePosition == ImagePosition.TextOnly ? null : content.image;
			float w = 0, h = 0;
			if (text.Length > 0)
			{
				string[] lines = text.Split('\n');
				w = lines.Max(l => l.Length) * CharSize * 0.55f;
				h = lines.Length * lineHeight;
			}
			if (image != null)
			{
				if (imagePosition == ImagePosition.ImageAbove)
				{
					w = Math.Max(w, image.width);
					h += image.height;
				}
				else
				{
					w += image.width;
					h = Math.Max(h, image.height);
				}
			}
			w += padding.horizontal;
			h += padding.vertical;
			if (fixedWidth > 0)
				w = fixedWidth;
			if (fixedHeight > 0)
				h = fixedHeight;
			return new Vector2(w, h);
		}

		public float CalcHeight(GUIContent content, float width)
		{
			if (fixedHeight > 0)
				return fixedHeight;
			if (!wordWrap || content == null || string.IsNullOrEmpty(content.text))
				return CalcSize(content).y;
			int perLine = Math.Max(1, (int)((width - padding.horizontal) / (CharSize * 0.55f)));
			int lines = 0;
			foreach (string line in content.text.Split('\n'))
				lines += Math.Max(1, (line.Length + perLine - 1) / perLine);
			float h = lines * lineHeight;
			if (content.image != null)
				h = Math.Max(h, content.image.height);
			return h + padding.vertical;
		}

		public void CalcMinMaxWidth(GUIContent content, out float minWidth, out float maxWidth)
		{
			minWidth = maxWidth = CalcSize(content).x;
		}

		public override string ToString()
		{
			return "GUIStyle '" + name + "'";
		}
	}

	[Serializable]
	public class GUISettings
	{
		public bool doubleClickSelectsWord = true;
		public bool tripleClickSelectsLine = true;
		public Color cursorColor = Color.white;
		public float cursorFlashSpeed = -1f;
		public Color selectionColor = new Color(0.5f, 0.5f, 1f, 1f);
	}

	/// <summary>A skin: the built-in styles plus customStyles, looked up by name (case-insensitive, as Unity).</summary>
	public class GUISkin : Object
	{
		public Font font;
		public GUIStyle box;
		public GUIStyle button;
		public GUIStyle toggle;
		public GUIStyle label;
		public GUIStyle textField;
		public GUIStyle textArea;
		public GUIStyle window;
		public GUIStyle horizontalSlider;
		public GUIStyle horizontalSliderThumb;
		public GUIStyle verticalSlider;
		public GUIStyle verticalSliderThumb;
		public GUIStyle horizontalScrollbar;
		public GUIStyle horizontalScrollbarThumb;
		public GUIStyle horizontalScrollbarLeftButton;
		public GUIStyle horizontalScrollbarRightButton;
		public GUIStyle verticalScrollbar;
		public GUIStyle verticalScrollbarThumb;
		public GUIStyle verticalScrollbarUpButton;
		public GUIStyle verticalScrollbarDownButton;
		public GUIStyle scrollView;
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUISettings settings = new GUISettings();

		// Styles asked for by name that the skin lacks: one placeholder each, so that the record keeps the name.
		Dictionary<string, GUIStyle> placeholders = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

		public GUISkin()
		{
			box = Builtin("box", 4, 4, 4, 4);
			button = Builtin("button", 4, 4, 3, 3);
			toggle = Builtin("toggle", 4, 4, 4, 4);
			label = Builtin("label", 4, 4, 2, 2);
			textField = Builtin("textfield", 4, 4, 3, 3);
			textArea = Builtin("textarea", 4, 4, 3, 3);
			window = Builtin("window", 0, 0, 0, 0);
			horizontalSlider = Builtin("horizontalslider", 4, 4, 4, 4);
			horizontalSliderThumb = Builtin("horizontalsliderthumb", 0, 0, 0, 0);
			verticalSlider = Builtin("verticalslider", 4, 4, 4, 4);
			verticalSliderThumb = Builtin("verticalsliderthumb", 0, 0, 0, 0);
			horizontalScrollbar = Builtin("horizontalscrollbar", 4, 4, 1, 4);
			horizontalScrollbarThumb = Builtin("horizontalscrollbarthumb", 0, 0, 0, 0);
			horizontalScrollbarLeftButton = Builtin("horizontalscrollbarleftbutton", 0, 0, 0, 0);
			horizontalScrollbarRightButton = Builtin("horizontalscrollbarrightbutton", 0, 0, 0, 0);
			verticalScrollbar = Builtin("verticalscrollbar", 1, 4, 4, 4);
			verticalScrollbarThumb = Builtin("verticalscrollbarthumb", 0, 0, 0, 0);
			verticalScrollbarUpButton = Builtin("verticalscrollbarupbutton", 0, 0, 0, 0);
			verticalScrollbarDownButton = Builtin("verticalscrollbardownbutton", 0, 0, 0, 0);
			scrollView = Builtin("scrollview", 0, 0, 0, 0);
			label.wordWrap = true;
			label.normal.textColor = Color.white;
			button.alignment = TextAnchor.MiddleCenter;
		}

		static GUIStyle Builtin(string styleName, int l, int r, int t, int b)
		{
			GUIStyle style = new GUIStyle();
			style.name = styleName;
			style.margin = new RectOffset(l, r, t, b);
			style.padding = new RectOffset(2, 2, 1, 2);
			return style;
		}

		IEnumerable<GUIStyle> AllStyles()
		{
			yield return box;
			yield return button;
			yield return toggle;
			yield return label;
			yield return textField;
			yield return textArea;
			yield return window;
			yield return horizontalSlider;
			yield return horizontalSliderThumb;
			yield return verticalSlider;
			yield return verticalSliderThumb;
			yield return horizontalScrollbar;
			yield return horizontalScrollbarThumb;
			yield return horizontalScrollbarLeftButton;
			yield return horizontalScrollbarRightButton;
			yield return verticalScrollbar;
			yield return verticalScrollbarThumb;
			yield return verticalScrollbarUpButton;
			yield return verticalScrollbarDownButton;
			yield return scrollView;
			if (customStyles != null)
				foreach (GUIStyle style in customStyles)
					yield return style;
		}

		/// <summary>The style with this name, or null.</summary>
		public GUIStyle FindStyle(string styleName)
		{
			if (styleName == null)
				return null;
			foreach (GUIStyle style in AllStyles())
				if (style != null && string.Equals(style.name, styleName, StringComparison.OrdinalIgnoreCase))
					return style;
			return null;
		}

		/// <summary>The style with this name; Unity logs an error when it is missing and so does this.</summary>
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle style = FindStyle(styleName);
			if (style == null)
			{
				Debug.LogError("Unable to find style '" + styleName + "' in skin '" + name + "'");
				style = StyleOrPlaceholder(styleName);
			}
			return style;
		}

		// What a style name in a GUI call resolves to: the skin's style, else a blank placeholder of that name
		// (the stand-in's skins are placeholders too, so a missing style is not worth a message).
		internal GUIStyle StyleOrPlaceholder(string styleName)
		{
			if (styleName == null)
				return GUIStyle.none;
			GUIStyle style = FindStyle(styleName);
			if (style != null)
				return style;
			if (!placeholders.TryGetValue(styleName, out style))
			{
				style = new GUIStyle();
				style.name = styleName;
				placeholders[styleName] = style;
			}
			return style;
		}
	}

	public sealed class GUILayoutOption
	{
		internal enum Type { Width, Height, MinWidth, MaxWidth, MinHeight, MaxHeight, ExpandWidth, ExpandHeight }

		internal readonly Type type;
		internal readonly float value;

		internal GUILayoutOption(Type type, float value)
		{
			this.type = type;
			this.value = value;
		}
	}

	public class Event
	{
		public EventType type;
		public int button;
		public EventModifiers modifiers;
		public int clickCount;
		public char character;
		public KeyCode keyCode;
		public Vector2 delta;
		public string commandName = "";

		EventType original;
		// The mouse point in screen GUI coordinates; mousePosition maps it into the current group.
		internal Vector2 screenMouse;

		public Event()
		{
			type = original = EventType.Layout;
		}

		public Event(Event other)
		{
			type = other.type;
			original = other.original;
			button = other.button;
			modifiers = other.modifiers;
			clickCount = other.clickCount;
			character = other.character;
			keyCode = other.keyCode;
			delta = other.delta;
			commandName = other.commandName;
			screenMouse = other.screenMouse;
		}

		internal Event(EventType type, Vector2 screenMouse)
		{
			this.type = original = type;
			this.screenMouse = screenMouse;
		}

		public static Event current { get; set; }

		public EventType rawType { get { return original; } }

		public Vector2 mousePosition
		{
			get { return GUIDriver.ScreenToLocal(screenMouse); }
			set { screenMouse = GUIDriver.LocalToScreen(value); }
		}

		public bool shift { get { return (modifiers & EventModifiers.Shift) != 0; } }
		public bool control { get { return (modifiers & EventModifiers.Control) != 0; } }
		public bool alt { get { return (modifiers & EventModifiers.Alt) != 0; } }
		public bool command { get { return (modifiers & EventModifiers.Command) != 0; } }
		public bool capsLock { get { return (modifiers & EventModifiers.CapsLock) != 0; } }
		public bool numeric { get { return (modifiers & EventModifiers.Numeric) != 0; } }
		public bool functionKey { get { return (modifiers & EventModifiers.FunctionKey) != 0; } }

		public bool isKey { get { return original == EventType.KeyDown || original == EventType.KeyUp; } }

		public bool isMouse
		{
			get
			{
				return original == EventType.MouseDown || original == EventType.MouseUp || original == EventType.MouseMove
					|| original == EventType.MouseDrag;
			}
		}

		public EventType GetTypeForControl(int controlID)
		{
			return type;
		}

		/// <summary>Marks the event handled: later controls see EventType.Used.</summary>
		public void Use()
		{
			type = EventType.Used;
		}

		internal void Restore()
		{
			type = original;
		}

		public override string ToString()
		{
			if (isKey)
				return "Event:" + type + " Character:" + (int)character + " Modifiers:" + modifiers + " KeyCode:" + keyCode;
			if (isMouse)
				return "Event:" + type + " Position:" + mousePosition + " Modifiers:" + modifiers;
			return "Event:" + type;
		}
	}

	public struct Resolution
	{
		public int width { get; set; }
		public int height { get; set; }
		public int refreshRate { get; set; }

		public override string ToString()
		{
			return width + " x " + height + " @ " + refreshRate + "Hz";
		}
	}

	/// <summary>The screen: 1024x768 unless the player sets another size.</summary>
	public static class Screen
	{
		public static int width { get; set; } = 1024;
		public static int height { get; set; } = 768;
		public static bool fullScreen { get; set; }
		public static bool showCursor { get; set; } = true;
		public static bool lockCursor { get; set; }
		public static float dpi { get { return 96f; } }

		public static Resolution currentResolution
		{
			get
			{
				Resolution r = new Resolution();
				r.width = width;
				r.height = height;
				r.refreshRate = 60;
				return r;
			}
		}

		/// <summary>The one resolution the stand-in's display offers: the current size.</summary>
		public static Resolution[] resolutions { get { return new Resolution[] { currentResolution }; } }

		public static void SetResolution(int width, int height, bool fullscreen)
		{
			Screen.width = width;
			Screen.height = height;
			fullScreen = fullscreen;
		}

		public static void SetResolution(int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			SetResolution(width, height, fullscreen);
		}
	}

	/// <summary>A control drawn in the last frame's Repaint event.</summary>
	public class GUIRecord
	{
		public string Kind;
		public string Text;
		public string Style;
		public string Image;
		public Rect Rect;
		public bool Enabled;

		public override string ToString()
		{
			return string.Format(CultureInfo.InvariantCulture, "{0} \"{1}\" style={2} image={3} rect=({4},{5},{6},{7}){8}",
				Kind, Text, Style, Image, Rect.x, Rect.y, Rect.width, Rect.height, Enabled ? "" : " disabled");
		}
	}

	/// <summary>
	/// Runs the GUI for the engine and the player: raises each frame's events (Layout, the queued input,
	/// Repaint) through the OnGUI callbacks and keeps what the Repaint drew.
	/// </summary>
	public static class GUIDriver
	{
		// A group, scroll view, area or window: its clip rect and the origin of its coordinates, both in
		// GUI space (before GUI.matrix).
		internal struct Clip
		{
			public Rect Rect;
			public Vector2 Origin;
			public bool IsArea;
		}

		internal class LayoutGroup
		{
			public bool Horizontal;
			public Rect Rect;
			public float Cursor;
			public float Cross;
		}

		public static List<GUIRecord> LastFrame = new List<GUIRecord>();

		static readonly List<List<Event>> pending = new List<List<Event>>();
		static readonly List<Event> frameEvents = new List<Event>();
		static bool frameBegun;
		static List<GUIRecord> records = new List<GUIRecord>();
		static bool repainting;
		static readonly Dictionary<Action, int> lastDepths = new Dictionary<Action, int>();

		internal static readonly List<Clip> clips = new List<Clip>();
		internal static readonly List<LayoutGroup> layouts = new List<LayoutGroup>();
		internal static Matrix4x4 matrix = Matrix4x4.identity;
		static Matrix4x4 inverse = Matrix4x4.identity;
		static bool inverseValid = true;
		internal static GUISkin skin;
		static GUISkin defaultSkin;
		internal static string nextControlName;
		internal static string focusedControl = "";
		internal static int controlSeq;

		// The mouse state as the GUI events have told it: where each button went down, and whether it is held.
		static readonly Vector2[] downPoint = new Vector2[8];
		static readonly bool[] held = new bool[8];

		static Rect Everywhere { get { return new Rect(-1e6f, -1e6f, 2e6f, 2e6f); } }

		internal static GUISkin DefaultSkin
		{
			get
			{
				if (defaultSkin == null)
				{
					defaultSkin = new GUISkin();
					defaultSkin.name = "GameSkin";
				}
				return defaultSkin;
			}
		}

		/// <summary>A click: MouseDown next frame, MouseUp the frame after, at this point (screen GUI coordinates).</summary>
		public static void QueueClick(Vector2 guiPoint)
		{
			QueueMouseDown(0, guiPoint);
			QueueMouseUp(0, guiPoint);
		}

		public static void QueueMouseDown(int button, Vector2 guiPoint)
		{
			Event e = new Event(EventType.MouseDown, guiPoint);
			e.button = button;
			e.clickCount = 1;
			pending.Add(new List<Event> { e });
		}

		public static void QueueMouseUp(int button, Vector2 guiPoint)
		{
			Event e = new Event(EventType.MouseUp, guiPoint);
			e.button = button;
			e.clickCount = 1;
			pending.Add(new List<Event> { e });
		}

		/// <summary>A KeyDown event next frame (after any mouse event already queued). Input's key state is not touched.</summary>
		public static void QueueKey(KeyCode key, char character)
		{
			Event e = new Event(EventType.KeyDown, Vector2.zero);
			e.keyCode = key;
			e.character = character;
			if (pending.Count == 0)
				pending.Add(new List<Event>());
			pending[pending.Count - 1].Add(e);
		}

		/// <summary>A KeyDown event per character, for the focused text field; \n, \b and \t come as Return, Backspace and Tab.</summary>
		public static void QueueText(string text)
		{
			foreach (char c in text)
			{
				KeyCode key = KeyCode.None;
				if (c == '\n')
					key = KeyCode.Return;
				else if (c == '\b')
					key = KeyCode.Backspace;
				else if (c == '\t')
					key = KeyCode.Tab;
				QueueKey(key, c);
			}
		}

		// Takes the next queued batch as this frame's events and brings Input in line with them (mouse
		// position and buttons, typed characters). Input.NextFrame calls this, so Update sees the same
		// mouse edges as OnGUI.
		internal static void BeginFrame()
		{
			frameBegun = true;
			if (pending.Count == 0)
				return;
			List<Event> batch = pending[0];
			pending.RemoveAt(0);
			foreach (Event e in batch)
			{
				if (e.rawType == EventType.MouseDown || e.rawType == EventType.MouseUp)
				{
					Input.PlaceMouse(new Vector3(e.screenMouse.x, Screen.height - e.screenMouse.y, 0));
					Input.SetMouseButton(e.button, e.rawType == EventType.MouseDown);
				}
				else if (e.rawType == EventType.KeyDown && e.character != '\0')
					Input.AddTyped(e.character);
				frameEvents.Add(e);
			}
		}

		internal static void AddScroll(float notches)
		{
			Event e = new Event(EventType.ScrollWheel, Vector2.zero);
			e.delta = new Vector2(0, -notches * 3f);
			frameEvents.Add(e);
		}

		static Vector2 CurrentMouse()
		{
			Vector3 p = Input.mousePosition;
			return new Vector2(p.x, Screen.height - p.y);
		}

		static EventModifiers CurrentModifiers()
		{
			EventModifiers m = EventModifiers.None;
			if (Input.GetKey(KeyCode.LeftShift) || Input.GetKey(KeyCode.RightShift))
				m |= EventModifiers.Shift;
			if (Input.GetKey(KeyCode.LeftControl) || Input.GetKey(KeyCode.RightControl))
				m |= EventModifiers.Control;
			if (Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt))
				m |= EventModifiers.Alt;
			return m;
		}

		/// <summary>
		/// One frame of GUI, as Unity orders it: Layout and Repaint first, then a Layout and the event for each
		/// queued input event, each through every callback (so Update runs between an input event and its Repaint).
		/// The callbacks run in the order given, sorted by the GUI.depth each set during Layout (lowest depth
		/// first for input, last for Repaint, as the lowest depth is on top).
		/// </summary>
		public static void RunFrame(IList<Action> onGUIs)
		{
			if (!frameBegun)
				BeginFrame();
			frameBegun = false;

			List<Event> events = new List<Event>();
			events.Add(new Event(EventType.Layout, CurrentMouse()));
			events.Add(new Event(EventType.Repaint, CurrentMouse()));
			foreach (Event input in frameEvents)
			{
				events.Add(new Event(EventType.Layout, CurrentMouse()));
				events.Add(input);
			}
			frameEvents.Clear();

			// Each callback keeps the GUI.depth it last set, as a script's GUI layer does in Unity.
			Action[] callbacks = onGUIs.ToArray();
			int[] depths = new int[callbacks.Length];
			for (int i = 0; i < callbacks.Length; i++)
				lastDepths.TryGetValue(callbacks[i], out depths[i]);
			records = new List<GUIRecord>();
			foreach (Event e in events)
			{
				EventType type = e.rawType;
				if (type == EventType.KeyDown || type == EventType.ScrollWheel)
					e.screenMouse = CurrentMouse();
				e.modifiers = CurrentModifiers();
				int[] order = Enumerable.Range(0, callbacks.Length).ToArray();
				if (type == EventType.Repaint)
					order = order.OrderByDescending(i => depths[i]).ToArray();
				else if (type != EventType.Layout)
					order = order.OrderBy(i => depths[i]).ToArray();
				if (type == EventType.MouseDown && e.button >= 0 && e.button < held.Length)
				{
					downPoint[e.button] = e.screenMouse;
					held[e.button] = true;
				}
				repainting = type == EventType.Repaint;
				foreach (int i in order)
				{
					if (type == EventType.Layout || type == EventType.Repaint)
						e.Restore();
					Event.current = e;
					ResetState(depths[i]);
					try
					{
						callbacks[i]();
					}
					catch (Exception ex)
					{
						Debug.LogException(ex);
					}
					if (type == EventType.Layout)
						depths[i] = GUI.depth;
				}
				repainting = false;
				if (type == EventType.MouseUp && e.button >= 0 && e.button < held.Length)
					held[e.button] = false;
			}
			Event.current = null;
			ResetState(0);
			lastDepths.Clear();
			for (int i = 0; i < callbacks.Length; i++)
				lastDepths[callbacks[i]] = depths[i];
			LastFrame = records;
		}

		internal static void ResetState(int depth)
		{
			matrix = Matrix4x4.identity;
			inverse = Matrix4x4.identity;
			inverseValid = true;
			skin = DefaultSkin;
			clips.Clear();
			layouts.Clear();
			nextControlName = null;
			controlSeq = 0;
			GUI.ResetValues(depth);
		}

		internal static void SetMatrix(Matrix4x4 m)
		{
			matrix = m;
			inverseValid = false;
		}

		static Matrix4x4 Inverse
		{
			get
			{
				if (!inverseValid)
				{
					inverse = matrix.inverse;
					inverseValid = true;
				}
				return inverse;
			}
		}

		internal static Clip Top
		{
			get
			{
				if (clips.Count == 0)
					return new Clip { Rect = Everywhere, Origin = Vector2.zero };
				return clips[clips.Count - 1];
			}
		}

		internal static void PushClip(Rect local, Vector2 contentOffset, bool isArea)
		{
			Clip parent = Top;
			Rect r = new Rect(parent.Origin.x + local.x, parent.Origin.y + local.y, local.width, local.height);
			float xMin = Math.Max(r.xMin, parent.Rect.xMin), yMin = Math.Max(r.yMin, parent.Rect.yMin);
			float xMax = Math.Min(r.xMax, parent.Rect.xMax), yMax = Math.Min(r.yMax, parent.Rect.yMax);
			Clip c = new Clip();
			c.Rect = new Rect(xMin, yMin, Math.Max(0, xMax - xMin), Math.Max(0, yMax - yMin));
			c.Origin = new Vector2(r.x + contentOffset.x, r.y + contentOffset.y);
			c.IsArea = isArea;
			clips.Add(c);
		}

		internal static Clip PopClip()
		{
			if (clips.Count == 0)
			{
				Debug.LogError("GUI Error: You are pushing more GUIClips than you are popping. Make sure they are balanced.");
				return new Clip { Rect = Everywhere };
			}
			Clip c = clips[clips.Count - 1];
			clips.RemoveAt(clips.Count - 1);
			return c;
		}

		/// <summary>A screen GUI point in the current group's coordinates.</summary>
		internal static Vector2 ScreenToLocal(Vector2 screen)
		{
			Vector3 g = Inverse.MultiplyPoint(new Vector3(screen.x, screen.y, 0));
			Clip c = Top;
			return new Vector2(g.x - c.Origin.x, g.y - c.Origin.y);
		}

		internal static Vector2 LocalToScreen(Vector2 local)
		{
			Clip c = Top;
			Vector3 s = matrix.MultiplyPoint(new Vector3(local.x + c.Origin.x, local.y + c.Origin.y, 0));
			return new Vector2(s.x, s.y);
		}

		/// <summary>Whether a screen point falls inside a rect of the current group, and inside the group's clip.</summary>
		internal static bool Hit(Rect local, Vector2 screen)
		{
			Vector3 g = Inverse.MultiplyPoint(new Vector3(screen.x, screen.y, 0));
			Clip c = Top;
			Vector2 p = new Vector2(g.x, g.y);
			if (!c.Rect.Contains(p))
				return false;
			return local.Contains(new Vector2(p.x - c.Origin.x, p.y - c.Origin.y));
		}

		/// <summary>Whether the mouse button of this event went down inside the rect (the first half of a click).</summary>
		internal static bool DownInside(Rect local, int button)
		{
			if (button < 0 || button >= downPoint.Length)
				return false;
			return Hit(local, downPoint[button]);
		}

		internal static bool Held(int button)
		{
			return button >= 0 && button < held.Length && held[button];
		}

		internal static bool Repainting { get { return repainting; } }

		internal static string TakeControlName()
		{
			string n = nextControlName;
			nextControlName = null;
			return n;
		}

		internal static int NextControlID()
		{
			return ++controlSeq;
		}

		/// <summary>Records a control during Repaint, unless it lies wholly outside its group's clip.</summary>
		internal static void Record(string kind, Rect local, string text, GUIStyle style, Texture image)
		{
			if (!repainting)
				return;
			Clip c = Top;
			float x = local.x + c.Origin.x, y = local.y + c.Origin.y;
			if (x > c.Rect.xMax || y > c.Rect.yMax || x + local.width < c.Rect.xMin || y + local.height < c.Rect.yMin)
				return;
			float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
			foreach (Vector2 corner in new[] {
				new Vector2(x, y), new Vector2(x + local.width, y),
				new Vector2(x, y + local.height), new Vector2(x + local.width, y + local.height) })
			{
				Vector3 s = matrix.MultiplyPoint(new Vector3(corner.x, corner.y, 0));
				minX = Math.Min(minX, s.x);
				minY = Math.Min(minY, s.y);
				maxX = Math.Max(maxX, s.x);
				maxY = Math.Max(maxY, s.y);
			}
			GUIRecord r = new GUIRecord();
			r.Kind = kind;
			r.Text = text ?? "";
			r.Style = style == null ? "" : style.name ?? "";
			r.Image = image == null ? null : image.name;
			r.Rect = new Rect(minX, minY, maxX - minX, maxY - minY);
			r.Enabled = GUI.enabled;
			records.Add(r);
		}
	}

	public class GUI
	{
		public delegate void WindowFunction(int id);

		static Color color_ = Color.white;
		static Color backgroundColor_ = Color.white;
		static Color contentColor_ = Color.white;
		static bool enabled_ = true;

		public static Color color { get { return color_; } set { color_ = value; } }
		public static Color backgroundColor { get { return backgroundColor_; } set { backgroundColor_ = value; } }
		public static Color contentColor { get { return contentColor_; } set { contentColor_ = value; } }
		public static bool enabled { get { return enabled_; } set { enabled_ = value; } }
		public static bool changed { get; set; }
		public static int depth { get; set; }
		public static string tooltip { get; set; } = "";

		public static Matrix4x4 matrix
		{
			get { return GUIDriver.matrix; }
			set { GUIDriver.SetMatrix(value); }
		}

		public static GUISkin skin
		{
			get { return GUIDriver.skin ?? GUIDriver.DefaultSkin; }
			set { GUIDriver.skin = value ?? GUIDriver.DefaultSkin; }
		}

		internal static void ResetValues(int newDepth)
		{
			color_ = backgroundColor_ = contentColor_ = Color.white;
			enabled_ = true;
			changed = false;
			depth = newDepth;
			tooltip = "";
		}

		static GUIContent Content(string text)
		{
			return new GUIContent(text);
		}

		static GUIContent Content(Texture image)
		{
			return new GUIContent(image);
		}

		static Event Current { get { return Event.current ?? new Event(EventType.Ignore, Vector2.zero); } }

		static void Tooltip(Rect position, GUIContent content)
		{
			if (content != null && !string.IsNullOrEmpty(content.tooltip) && GUIDriver.Hit(position, Current.screenMouse))
				tooltip = content.tooltip;
		}

		// ---- Label, Box, DrawTexture ----

		public static void Label(Rect position, string text) { DoLabel(position, Content(text), skin.label, "Label"); }
		public static void Label(Rect position, Texture image) { DoLabel(position, Content(image), skin.label, "Label"); }
		public static void Label(Rect position, GUIContent content) { DoLabel(position, content, skin.label, "Label"); }
		public static void Label(Rect position, string text, GUIStyle style) { DoLabel(position, Content(text), style, "Label"); }
		public static void Label(Rect position, Texture image, GUIStyle style) { DoLabel(position, Content(image), style, "Label"); }
		public static void Label(Rect position, GUIContent content, GUIStyle style) { DoLabel(position, content, style, "Label"); }

		public static void Box(Rect position, string text) { DoLabel(position, Content(text), skin.box, "Box"); }
		public static void Box(Rect position, Texture image) { DoLabel(position, Content(image), skin.box, "Box"); }
		public static void Box(Rect position, GUIContent content) { DoLabel(position, content, skin.box, "Box"); }
		public static void Box(Rect position, string text, GUIStyle style) { DoLabel(position, Content(text), style, "Box"); }
		public static void Box(Rect position, Texture image, GUIStyle style) { DoLabel(position, Content(image), style, "Box"); }
		public static void Box(Rect position, GUIContent content, GUIStyle style) { DoLabel(position, content, style, "Box"); }

		internal static void DoLabel(Rect position, GUIContent content, GUIStyle style, string kind)
		{
			GUIDriver.TakeControlName();
			Tooltip(position, content);
			GUIDriver.Record(kind, position, content == null ? "" : content.text, style, content == null ? null : content.image);
		}

		public static void DrawTexture(Rect position, Texture image)
		{
			DrawTexture(position, image, ScaleMode.StretchToFill, true, 0f);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode)
		{
			DrawTexture(position, image, scaleMode, true, 0f);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend)
		{
			DrawTexture(position, image, scaleMode, alphaBlend, 0f);
		}

		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode, bool alphaBlend, float imageAspect)
		{
			GUIDriver.Record("DrawTexture", position, "", null, image);
		}

		// ---- Buttons ----

		public static bool Button(Rect position, string text) { return DoButton(position, Content(text), skin.button); }
		public static bool Button(Rect position, Texture image) { return DoButton(position, Content(image), skin.button); }
		public static bool Button(Rect position, GUIContent content) { return DoButton(position, content, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style) { return DoButton(position, Content(text), style); }
		public static bool Button(Rect position, Texture image, GUIStyle style) { return DoButton(position, Content(image), style); }
		public static bool Button(Rect position, GUIContent content, GUIStyle style) { return DoButton(position, content, style); }

		/// <summary>True on the MouseUp of a click that went down and up inside the button.</summary>
		internal static bool DoButton(Rect position, GUIContent content, GUIStyle style)
		{
			GUIDriver.TakeControlName();
			Tooltip(position, content);
			Event e = Current;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && GUIDriver.Hit(position, e.screenMouse))
						e.Use();
					return false;
				case EventType.MouseUp:
					if (enabled && GUIDriver.Hit(position, e.screenMouse) && GUIDriver.DownInside(position, e.button))
					{
						e.Use();
						changed = true;
						return true;
					}
					return false;
				case EventType.Repaint:
					GUIDriver.Record("Button", position, content == null ? "" : content.text, style, content == null ? null : content.image);
					return false;
			}
			return false;
		}

		public static bool RepeatButton(Rect position, string text) { return DoRepeatButton(position, Content(text), skin.button); }
		public static bool RepeatButton(Rect position, Texture image) { return DoRepeatButton(position, Content(image), skin.button); }
		public static bool RepeatButton(Rect position, GUIContent content) { return DoRepeatButton(position, content, skin.button); }
		public static bool RepeatButton(Rect position, string text, GUIStyle style) { return DoRepeatButton(position, Content(text), style); }
		public static bool RepeatButton(Rect position, Texture image, GUIStyle style) { return DoRepeatButton(position, Content(image), style); }
		public static bool RepeatButton(Rect position, GUIContent content, GUIStyle style) { return DoRepeatButton(position, content, style); }

		/// <summary>True in each Repaint while the mouse, pressed inside the button, is held inside it; and on the release inside.</summary>
		internal static bool DoRepeatButton(Rect position, GUIContent content, GUIStyle style)
		{
			GUIDriver.TakeControlName();
			Tooltip(position, content);
			Event e = Current;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && GUIDriver.Hit(position, e.screenMouse))
						e.Use();
					return false;
				case EventType.MouseUp:
					if (enabled && GUIDriver.Hit(position, e.screenMouse) && GUIDriver.DownInside(position, e.button))
					{
						e.Use();
						return true;
					}
					return false;
				case EventType.Repaint:
					GUIDriver.Record("RepeatButton", position, content == null ? "" : content.text, style, content == null ? null : content.image);
					return enabled && GUIDriver.Held(0) && GUIDriver.DownInside(position, 0) && GUIDriver.Hit(position, e.screenMouse);
			}
			return false;
		}

		// ---- Toggle ----

		public static bool Toggle(Rect position, bool value, string text) { return DoToggle(position, value, Content(text), skin.toggle); }
		public static bool Toggle(Rect position, bool value, Texture image) { return DoToggle(position, value, Content(image), skin.toggle); }
		public static bool Toggle(Rect position, bool value, GUIContent content) { return DoToggle(position, value, content, skin.toggle); }
		public static bool Toggle(Rect position, bool value, string text, GUIStyle style) { return DoToggle(position, value, Content(text), style); }
		public static bool Toggle(Rect position, bool value, Texture image, GUIStyle style) { return DoToggle(position, value, Content(image), style); }
		public static bool Toggle(Rect position, bool value, GUIContent content, GUIStyle style) { return DoToggle(position, value, content, style); }

		internal static bool DoToggle(Rect position, bool value, GUIContent content, GUIStyle style)
		{
			GUIDriver.TakeControlName();
			Tooltip(position, content);
			Event e = Current;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && GUIDriver.Hit(position, e.screenMouse))
						e.Use();
					break;
				case EventType.MouseUp:
					if (enabled && GUIDriver.Hit(position, e.screenMouse) && GUIDriver.DownInside(position, e.button))
					{
						e.Use();
						changed = true;
						return !value;
					}
					break;
				case EventType.Repaint:
					GUIDriver.Record("Toggle", position, content == null ? "" : content.text, style, content == null ? null : content.image);
					break;
			}
			return value;
		}

		// ---- Slider ----

		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
		{
			return HorizontalSlider(position, value, leftValue, rightValue, skin.horizontalSlider, skin.horizontalSliderThumb);
		}

		/// <summary>A press on the slider moves it to the pressed point.</summary>
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue, GUIStyle slider, GUIStyle thumb)
		{
			GUIDriver.TakeControlName();
			Event e = Current;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && GUIDriver.Hit(position, e.screenMouse))
					{
						Vector2 p = GUIDriver.ScreenToLocal(e.screenMouse);
						float t = position.width > 0 ? Mathf.Clamp01((p.x - position.x) / position.width) : 0f;
						value = leftValue + (rightValue - leftValue) * t;
						e.Use();
						changed = true;
					}
					break;
				case EventType.Repaint:
					GUIDriver.Record("HorizontalSlider", position, value.ToString(CultureInfo.InvariantCulture), slider, null);
					break;
			}
			return value;
		}

		// ---- Selection grid and toolbar ----

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount)
		{
			return DoGrid(position, selected, Contents(texts), xCount, skin.button, "SelectionGrid");
		}

		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount, GUIStyle style)
		{
			return DoGrid(position, selected, Contents(texts), xCount, style, "SelectionGrid");
		}

		public static int SelectionGrid(Rect position, int selected, GUIContent[] content, int xCount)
		{
			return DoGrid(position, selected, content, xCount, skin.button, "SelectionGrid");
		}

		public static int SelectionGrid(Rect position, int selected, GUIContent[] content, int xCount, GUIStyle style)
		{
			return DoGrid(position, selected, content, xCount, style, "SelectionGrid");
		}

		public static int Toolbar(Rect position, int selected, string[] texts)
		{
			return DoGrid(position, selected, Contents(texts), texts.Length, skin.button, "Toolbar");
		}

		public static int Toolbar(Rect position, int selected, string[] texts, GUIStyle style)
		{
			return DoGrid(position, selected, Contents(texts), texts.Length, style, "Toolbar");
		}

		public static int Toolbar(Rect position, int selected, GUIContent[] content)
		{
			return DoGrid(position, selected, content, content.Length, skin.button, "Toolbar");
		}

		static GUIContent[] Contents(string[] texts)
		{
			return texts.Select(t => new GUIContent(t)).ToArray();
		}

		/// <summary>Cells laid out in rows of xCount; each cell is recorded with its text, and a click on one selects it.</summary>
		static int DoGrid(Rect position, int selected, GUIContent[] items, int xCount, GUIStyle style, string kind)
		{
			GUIDriver.TakeControlName();
			style = style ?? GUIStyle.none;
			int count = items.Length;
			if (count == 0)
				return selected;
			xCount = Math.Max(1, Math.Min(xCount, count));
			int rows = (count + xCount - 1) / xCount;
			float spaceX = Math.Max(style.margin.left, style.margin.right);
			float spaceY = Math.Max(style.margin.top, style.margin.bottom);
			float cellW = (position.width - spaceX * (xCount - 1)) / xCount;
			float cellH = (position.height - spaceY * (rows - 1)) / rows;
			Event e = Current;
			for (int i = 0; i < count; i++)
			{
				Rect cell = new Rect(position.x + (i % xCount) * (cellW + spaceX), position.y + (i / xCount) * (cellH + spaceY), cellW, cellH);
				Tooltip(cell, items[i]);
				switch (e.type)
				{
					case EventType.MouseDown:
						if (enabled && GUIDriver.Hit(cell, e.screenMouse))
							e.Use();
						break;
					case EventType.MouseUp:
						if (enabled && GUIDriver.Hit(cell, e.screenMouse) && GUIDriver.DownInside(cell, e.button))
						{
							e.Use();
							changed = selected != i;
							selected = i;
						}
						break;
					case EventType.Repaint:
						GUIDriver.Record(kind, cell, items[i] == null ? "" : items[i].text, style, items[i] == null ? null : items[i].image);
						break;
				}
			}
			return selected;
		}

		// ---- Text field and focus ----

		public static string TextField(Rect position, string text) { return DoTextField(position, text, -1, skin.textField); }
		public static string TextField(Rect position, string text, int maxLength) { return DoTextField(position, text, maxLength, skin.textField); }
		public static string TextField(Rect position, string text, GUIStyle style) { return DoTextField(position, text, -1, style); }
		public static string TextField(Rect position, string text, int maxLength, GUIStyle style) { return DoTextField(position, text, maxLength, style); }

		/// <summary>
		/// The field focused by a click or by GUI.FocusControl takes each KeyDown's character (Backspace deletes
		/// the last one), up to maxLength (-1: no limit).
		/// </summary>
		internal static string DoTextField(Rect position, string text, int maxLength, GUIStyle style)
		{
			text = text ?? "";
			string controlName = GUIDriver.TakeControlName();
			Vector2 origin = GUIDriver.Top.Origin;
			string key = controlName ?? string.Format(CultureInfo.InvariantCulture, "#TextField@{0},{1}", origin.x + position.x, origin.y + position.y);
			Event e = Current;
			switch (e.type)
			{
				case EventType.MouseDown:
					if (enabled && GUIDriver.Hit(position, e.screenMouse))
					{
						GUIDriver.focusedControl = key;
						e.Use();
					}
					break;
				case EventType.KeyDown:
					if (enabled && GUIDriver.focusedControl == key)
					{
						if (e.keyCode == KeyCode.Backspace || e.character == '\b')
						{
							if (text.Length > 0)
								text = text.Substring(0, text.Length - 1);
							e.Use();
							changed = true;
						}
						else if (e.character >= ' ' && e.character != '\u007f')
						{
							if (maxLength < 0 || text.Length < maxLength)
								text += e.character;
							e.Use();
							changed = true;
						}
					}
					break;
				case EventType.Repaint:
					GUIDriver.Record("TextField", position, text, style, null);
					break;
			}
			return text;
		}

		public static void SetNextControlName(string name)
		{
			GUIDriver.nextControlName = name;
		}

		public static void FocusControl(string name)
		{
			GUIDriver.focusedControl = name ?? "";
		}

		public static string GetNameOfFocusedControl()
		{
			string focused = GUIDriver.focusedControl;
			return focused.StartsWith("#", StringComparison.Ordinal) ? "" : focused;
		}

		// ---- Groups, scroll views and windows ----

		public static void BeginGroup(Rect position) { DoBeginGroup(position, null, null); }
		public static void BeginGroup(Rect position, string text) { DoBeginGroup(position, Content(text), GUIStyle.none); }
		public static void BeginGroup(Rect position, Texture image) { DoBeginGroup(position, Content(image), GUIStyle.none); }
		public static void BeginGroup(Rect position, GUIContent content) { DoBeginGroup(position, content, GUIStyle.none); }
		public static void BeginGroup(Rect position, GUIStyle style) { DoBeginGroup(position, GUIContent.none, style); }
		public static void BeginGroup(Rect position, string text, GUIStyle style) { DoBeginGroup(position, Content(text), style); }
		public static void BeginGroup(Rect position, Texture image, GUIStyle style) { DoBeginGroup(position, Content(image), style); }
		public static void BeginGroup(Rect position, GUIContent content, GUIStyle style) { DoBeginGroup(position, content, style); }

		static void DoBeginGroup(Rect position, GUIContent content, GUIStyle style)
		{
			if (style != null)
				DoLabel(position, content, style, "Group");
			GUIDriver.PushClip(position, Vector2.zero, false);
		}

		public static void EndGroup()
		{
			GUIDriver.PopClip();
		}

		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect)
		{
			return BeginScrollView(position, scrollPosition, viewRect, false, false);
		}

		/// <summary>Clips to position and shows viewRect scrolled by scrollPosition; the scroll wheel over it scrolls it.</summary>
		public static Vector2 BeginScrollView(Rect position, Vector2 scrollPosition, Rect viewRect, bool alwaysShowHorizontal, bool alwaysShowVertical)
		{
			Event e = Current;
			if (e.type == EventType.ScrollWheel && GUIDriver.Hit(position, e.screenMouse))
			{
				float maxX = Math.Max(0, viewRect.width - position.width);
				float maxY = Math.Max(0, viewRect.height - position.height);
				scrollPosition = new Vector2(
					Mathf.Clamp(scrollPosition.x + e.delta.x * 20f, 0, maxX),
					Mathf.Clamp(scrollPosition.y + e.delta.y * 20f, 0, maxY));
				e.Use();
			}
			GUIDriver.PushClip(position, new Vector2(-scrollPosition.x - viewRect.x, -scrollPosition.y - viewRect.y), false);
			return scrollPosition;
		}

		public static void EndScrollView()
		{
			GUIDriver.PopClip();
		}

		public static void EndScrollView(bool handleScrollWheel)
		{
			GUIDriver.PopClip();
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text)
		{
			return DoWindow(id, clientRect, func, Content(text), skin.window);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image)
		{
			return DoWindow(id, clientRect, func, Content(image), skin.window);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent content)
		{
			return DoWindow(id, clientRect, func, content, skin.window);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, string text, GUIStyle style)
		{
			return DoWindow(id, clientRect, func, Content(text), style);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, Texture image, GUIStyle style)
		{
			return DoWindow(id, clientRect, func, Content(image), style);
		}

		public static Rect Window(int id, Rect clientRect, WindowFunction func, GUIContent title, GUIStyle style)
		{
			return DoWindow(id, clientRect, func, title, style);
		}

		/// <summary>
		/// Draws the window and calls its function at once, inside a group at the window's rect. A press inside
		/// the window that none of its controls took is used up by the window, as Unity's window focus does.
		/// </summary>
		static Rect DoWindow(int id, Rect clientRect, WindowFunction func, GUIContent title, GUIStyle style)
		{
			GUIDriver.TakeControlName();
			GUIDriver.Record("Window", clientRect, title == null ? "" : title.text, style, title == null ? null : title.image);
			GUISkin windowSkin = skin;
			Matrix4x4 windowMatrix = matrix;
			int clipDepth = GUIDriver.clips.Count;
			GUIDriver.PushClip(clientRect, Vector2.zero, false);
			try
			{
				if (func != null)
					func(id);
			}
			finally
			{
				while (GUIDriver.clips.Count > clipDepth)
					GUIDriver.PopClip();
				skin = windowSkin;
				matrix = windowMatrix;
			}
			Event e = Current;
			if (e.type == EventType.MouseDown && GUIDriver.Hit(clientRect, e.screenMouse))
				e.Use();
			return clientRect;
		}

		public static void FocusWindow(int windowID)
		{
		}

		public static void BringWindowToFront(int windowID)
		{
		}

		public static void BringWindowToBack(int windowID)
		{
		}

		public static void UnfocusWindow()
		{
		}

		public static void DragWindow()
		{
		}

		public static void DragWindow(Rect position)
		{
		}
	}

	/// <summary>
	/// Automatic layout in one pass: each control is placed below (or, in a horizontal group, beside) the
	/// previous one, at its style's size or the size the options give; in a vertical group a stretching
	/// style takes the group's width.
	/// </summary>
	public class GUILayout
	{
		public static GUILayoutOption Width(float width) { return new GUILayoutOption(GUILayoutOption.Type.Width, width); }
		public static GUILayoutOption Height(float height) { return new GUILayoutOption(GUILayoutOption.Type.Height, height); }
		public static GUILayoutOption MinWidth(float minWidth) { return new GUILayoutOption(GUILayoutOption.Type.MinWidth, minWidth); }
		public static GUILayoutOption MaxWidth(float maxWidth) { return new GUILayoutOption(GUILayoutOption.Type.MaxWidth, maxWidth); }
		public static GUILayoutOption MinHeight(float minHeight) { return new GUILayoutOption(GUILayoutOption.Type.MinHeight, minHeight); }
		public static GUILayoutOption MaxHeight(float maxHeight) { return new GUILayoutOption(GUILayoutOption.Type.MaxHeight, maxHeight); }
		public static GUILayoutOption ExpandWidth(bool expand) { return new GUILayoutOption(GUILayoutOption.Type.ExpandWidth, expand ? 1 : 0); }
		public static GUILayoutOption ExpandHeight(bool expand) { return new GUILayoutOption(GUILayoutOption.Type.ExpandHeight, expand ? 1 : 0); }

		static GUIContent Content(string text) { return new GUIContent(text); }
		static GUIContent Content(Texture image) { return new GUIContent(image); }

		public static void Label(string text, params GUILayoutOption[] options) { Label(Content(text), GUI.skin.label, options); }
		public static void Label(Texture image, params GUILayoutOption[] options) { Label(Content(image), GUI.skin.label, options); }
		public static void Label(GUIContent content, params GUILayoutOption[] options) { Label(content, GUI.skin.label, options); }
		public static void Label(string text, GUIStyle style, params GUILayoutOption[] options) { Label(Content(text), style, options); }
		public static void Label(Texture image, GUIStyle style, params GUILayoutOption[] options) { Label(Content(image), style, options); }

		public static void Label(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.DoLabel(Place(content, style, options), content, style, "Label");
		}

		public static void Box(string text, params GUILayoutOption[] options) { Box(Content(text), GUI.skin.box, options); }
		public static void Box(Texture image, params GUILayoutOption[] options) { Box(Content(image), GUI.skin.box, options); }
		public static void Box(GUIContent content, params GUILayoutOption[] options) { Box(content, GUI.skin.box, options); }
		public static void Box(string text, GUIStyle style, params GUILayoutOption[] options) { Box(Content(text), style, options); }
		public static void Box(Texture image, GUIStyle style, params GUILayoutOption[] options) { Box(Content(image), style, options); }

		public static void Box(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			GUI.DoLabel(Place(content, style, options), content, style, "Box");
		}

		public static bool Button(string text, params GUILayoutOption[] options) { return Button(Content(text), GUI.skin.button, options); }
		public static bool Button(Texture image, params GUILayoutOption[] options) { return Button(Content(image), GUI.skin.button, options); }
		public static bool Button(GUIContent content, params GUILayoutOption[] options) { return Button(content, GUI.skin.button, options); }
		public static bool Button(string text, GUIStyle style, params GUILayoutOption[] options) { return Button(Content(text), style, options); }
		public static bool Button(Texture image, GUIStyle style, params GUILayoutOption[] options) { return Button(Content(image), style, options); }

		public static bool Button(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.DoButton(Place(content, style, options), content, style);
		}

		public static bool RepeatButton(string text, params GUILayoutOption[] options) { return RepeatButton(Content(text), GUI.skin.button, options); }
		public static bool RepeatButton(string text, GUIStyle style, params GUILayoutOption[] options) { return RepeatButton(Content(text), style, options); }

		public static bool RepeatButton(GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.DoRepeatButton(Place(content, style, options), content, style);
		}

		public static bool Toggle(bool value, string text, params GUILayoutOption[] options) { return Toggle(value, Content(text), GUI.skin.toggle, options); }
		public static bool Toggle(bool value, GUIContent content, params GUILayoutOption[] options) { return Toggle(value, content, GUI.skin.toggle, options); }
		public static bool Toggle(bool value, string text, GUIStyle style, params GUILayoutOption[] options) { return Toggle(value, Content(text), style, options); }

		public static bool Toggle(bool value, GUIContent content, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.DoToggle(Place(content, style, options), value, content, style);
		}

		public static string TextField(string text, params GUILayoutOption[] options) { return TextField(text, -1, GUI.skin.textField, options); }
		public static string TextField(string text, int maxLength, params GUILayoutOption[] options) { return TextField(text, maxLength, GUI.skin.textField, options); }
		public static string TextField(string text, GUIStyle style, params GUILayoutOption[] options) { return TextField(text, -1, style, options); }

		public static string TextField(string text, int maxLength, GUIStyle style, params GUILayoutOption[] options)
		{
			return GUI.DoTextField(Place(Content(text ?? ""), style, options), text, maxLength, style);
		}

		public static void Space(float pixels)
		{
			Group().Cursor += pixels;
		}

		public static void FlexibleSpace()
		{
		}

		public static void BeginHorizontal(params GUILayoutOption[] options) { BeginGroup(true, GUIContent.none, GUIStyle.none, options); }
		public static void BeginHorizontal(GUIStyle style, params GUILayoutOption[] options) { BeginGroup(true, GUIContent.none, style, options); }
		public static void BeginHorizontal(string text, GUIStyle style, params GUILayoutOption[] options) { BeginGroup(true, Content(text), style, options); }
		public static void EndHorizontal() { EndGroup(); }

		public static void BeginVertical(params GUILayoutOption[] options) { BeginGroup(false, GUIContent.none, GUIStyle.none, options); }
		public static void BeginVertical(GUIStyle style, params GUILayoutOption[] options) { BeginGroup(false, GUIContent.none, style, options); }
		public static void BeginVertical(string text, GUIStyle style, params GUILayoutOption[] options) { BeginGroup(false, Content(text), style, options); }
		public static void EndVertical() { EndGroup(); }

		public static void BeginArea(Rect screenRect) { DoBeginArea(screenRect, null, null); }
		public static void BeginArea(Rect screenRect, string text) { DoBeginArea(screenRect, Content(text), GUIStyle.none); }
		public static void BeginArea(Rect screenRect, Texture image) { DoBeginArea(screenRect, Content(image), GUIStyle.none); }
		public static void BeginArea(Rect screenRect, GUIContent content) { DoBeginArea(screenRect, content, GUIStyle.none); }
		public static void BeginArea(Rect screenRect, GUIStyle style) { DoBeginArea(screenRect, GUIContent.none, style); }
		public static void BeginArea(Rect screenRect, string text, GUIStyle style) { DoBeginArea(screenRect, Content(text), style); }
		public static void BeginArea(Rect screenRect, Texture image, GUIStyle style) { DoBeginArea(screenRect, Content(image), style); }
		public static void BeginArea(Rect screenRect, GUIContent content, GUIStyle style) { DoBeginArea(screenRect, content, style); }

		/// <summary>A group at the rect (as GUI.BeginGroup) with a fresh vertical layout inside it.</summary>
		static void DoBeginArea(Rect screenRect, GUIContent content, GUIStyle style)
		{
			if (style != null)
				GUI.DoLabel(screenRect, content, style, "Area");
			GUIDriver.PushClip(screenRect, Vector2.zero, true);
			GUIDriver.LayoutGroup g = new GUIDriver.LayoutGroup();
			g.Rect = new Rect(0, 0, screenRect.width, screenRect.height);
			GUIDriver.layouts.Add(g);
		}

		public static void EndArea()
		{
			// Layout groups left open inside the area close with it.
			int areas = GUIDriver.clips.Count(c => c.IsArea);
			if (areas == 0)
			{
				Debug.LogError("You are pushing more GUIClips than you are popping. Make sure they are balanced.");
				return;
			}
			GUIDriver.Clip popped;
			do
				popped = GUIDriver.PopClip();
			while (!popped.IsArea);
			if (GUIDriver.layouts.Count > 0)
				GUIDriver.layouts.RemoveAt(GUIDriver.layouts.Count - 1);
		}

		// The innermost layout group; outside any area, one at the top left of the screen.
		static GUIDriver.LayoutGroup Group()
		{
			if (GUIDriver.layouts.Count == 0)
			{
				GUIDriver.LayoutGroup root = new GUIDriver.LayoutGroup();
				root.Rect = new Rect(0, 0, Screen.width, Screen.height);
				GUIDriver.layouts.Add(root);
			}
			return GUIDriver.layouts[GUIDriver.layouts.Count - 1];
		}

		static void BeginGroup(bool horizontal, GUIContent content, GUIStyle style, GUILayoutOption[] options)
		{
			GUIDriver.LayoutGroup parent = Group();
			GUIDriver.LayoutGroup g = new GUIDriver.LayoutGroup();
			g.Horizontal = horizontal;
			if (parent.Horizontal)
				g.Rect = new Rect(parent.Rect.x + parent.Cursor, parent.Rect.y, parent.Rect.width - parent.Cursor, parent.Rect.height);
			else
				g.Rect = new Rect(parent.Rect.x, parent.Rect.y + parent.Cursor, parent.Rect.width, parent.Rect.height - parent.Cursor);
			foreach (GUILayoutOption o in options ?? new GUILayoutOption[0])
			{
				if (o.type == GUILayoutOption.Type.Width)
					g.Rect = new Rect(g.Rect.x, g.Rect.y, o.value, g.Rect.height);
				else if (o.type == GUILayoutOption.Type.Height)
					g.Rect = new Rect(g.Rect.x, g.Rect.y, g.Rect.width, o.value);
			}
			if (style != GUIStyle.none)
				GUI.DoLabel(g.Rect, content, style, "Box");
			GUIDriver.layouts.Add(g);
		}

		static void EndGroup()
		{
			if (GUIDriver.layouts.Count < 2)
			{
				Debug.LogError("EndLayoutGroup: BeginLayoutGroup must be called first.");
				return;
			}
			GUIDriver.LayoutGroup g = GUIDriver.layouts[GUIDriver.layouts.Count - 1];
			GUIDriver.layouts.RemoveAt(GUIDriver.layouts.Count - 1);
			float w = g.Horizontal ? g.Cursor : g.Cross;
			float h = g.Horizontal ? g.Cross : g.Cursor;
			Advance(Group(), w, h);
		}

		static void Advance(GUIDriver.LayoutGroup g, float w, float h)
		{
			if (g.Horizontal)
			{
				g.Cursor += w;
				g.Cross = Math.Max(g.Cross, h);
			}
			else
			{
				g.Cursor += h;
				g.Cross = Math.Max(g.Cross, w);
			}
		}

		/// <summary>The rect of the next control in the current layout group.</summary>
		static Rect Place(GUIContent content, GUIStyle style, GUILayoutOption[] options)
		{
			GUIDriver.LayoutGroup g = Group();
			style = style ?? GUIStyle.none;
			Vector2 size = style.CalcSize(content);
			float w = size.x, h = size.y;
			bool stretch = style.stretchWidth && style.fixedWidth == 0;
			foreach (GUILayoutOption o in options ?? new GUILayoutOption[0])
			{
				switch (o.type)
				{
					case GUILayoutOption.Type.Width: w = o.value; stretch = false; break;
					case GUILayoutOption.Type.Height: h = o.value; break;
					case GUILayoutOption.Type.MinWidth: w = Math.Max(w, o.value); break;
					case GUILayoutOption.Type.MaxWidth: w = Math.Min(w, o.value); break;
					case GUILayoutOption.Type.MinHeight: h = Math.Max(h, o.value); break;
					case GUILayoutOption.Type.MaxHeight: h = Math.Min(h, o.value); break;
					case GUILayoutOption.Type.ExpandWidth: stretch = o.value != 0; break;
				}
			}
			RectOffset m = style.margin;
			Rect r;
			if (g.Horizontal)
				r = new Rect(g.Rect.x + g.Cursor + m.left, g.Rect.y + m.top, w, h);
			else
			{
				if (stretch)
					w = Math.Max(0, g.Rect.width - m.horizontal);
				r = new Rect(g.Rect.x + m.left, g.Rect.y + g.Cursor + m.top, w, h);
			}
			Advance(g, w + m.horizontal, h + m.vertical);
			return r;
		}
	}

	public class GUIUtility
	{
		public static int hotControl { get; set; }
		public static int keyboardControl { get; set; }

		public static int GetControlID(FocusType focus)
		{
			return GUIDriver.NextControlID();
		}

		public static int GetControlID(int hint, FocusType focus)
		{
			return GUIDriver.NextControlID();
		}

		public static int GetControlID(FocusType focus, Rect position)
		{
			return GUIDriver.NextControlID();
		}

		/// <summary>Rotates the GUI by angle degrees (clockwise on screen) around a point of the current group.</summary>
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector2 p = Unclip(pivotPoint);
			Matrix4x4 about = Matrix4x4.TRS(new Vector3(p.x, p.y, 0), Quaternion.Euler(0, 0, angle), Vector3.one)
				* Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0), Quaternion.identity, Vector3.one);
			GUI.matrix = about * GUI.matrix;
		}

		/// <summary>Scales the GUI around a point of the current group.</summary>
		public static void ScaleAroundPivot(Vector2 scale, Vector2 pivotPoint)
		{
			Vector2 p = Unclip(pivotPoint);
			Matrix4x4 about = Matrix4x4.TRS(new Vector3(p.x, p.y, 0), Quaternion.identity, new Vector3(scale.x, scale.y, 1))
				* Matrix4x4.TRS(new Vector3(-p.x, -p.y, 0), Quaternion.identity, Vector3.one);
			GUI.matrix = about * GUI.matrix;
		}

		// A point of the current group in GUI space (before GUI.matrix).
		static Vector2 Unclip(Vector2 local)
		{
			Vector2 origin = GUIDriver.Top.Origin;
			return new Vector2(local.x + origin.x, local.y + origin.y);
		}

		public static Vector2 GUIToScreenPoint(Vector2 guiPoint)
		{
			return GUIDriver.LocalToScreen(guiPoint);
		}

		public static Vector2 ScreenToGUIPoint(Vector2 screenPoint)
		{
			return GUIDriver.ScreenToLocal(screenPoint);
		}
	}
}
