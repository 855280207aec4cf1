// Stands in for Unity's PlayerPrefs: int, float and string values by key, kept between runs in a plain text
// file that the player names (FilePath; null keeps them in memory only). The file is read on first use and
// written on every change, one line a key: type<TAB>key<TAB>value, with backslash escapes for tabs, line
// breaks and backslashes, and numbers in the invariant culture. A key read as the wrong type gives the
// default, as in Unity.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		class Value
		{
			public string Type;
			public string Text;
		}

		const string IntType = "int";
		const string FloatType = "float";
		const string StringType = "string";

		static readonly Dictionary<string, Value> values = new Dictionary<string, Value>();
		static bool loaded;
		static string filePath;

		/// <summary>The file the values are kept in; setting it drops the values in memory, the file is read on next use.</summary>
		public static string FilePath
		{
			get { return filePath; }
			set
			{
				filePath = value;
				values.Clear();
				loaded = false;
			}
		}

		public static int GetInt(string key)
		{
			return GetInt(key, 0);
		}

		public static int GetInt(string key, int defaultValue)
		{
			Value v = Find(key, IntType);
			return v == null ? defaultValue : int.Parse(v.Text, CultureInfo.InvariantCulture);
		}

		public static float GetFloat(string key)
		{
			return GetFloat(key, 0f);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			Value v = Find(key, FloatType);
			return v == null ? defaultValue : float.Parse(v.Text, CultureInfo.InvariantCulture);
		}

		public static string GetString(string key)
		{
			return GetString(key, "");
		}

		public static string GetString(string key, string defaultValue)
		{
			Value v = Find(key, StringType);
			return v == null ? defaultValue : v.Text;
		}

		public static void SetInt(string key, int value)
		{
			Set(key, IntType, value.ToString(CultureInfo.InvariantCulture));
		}

		public static void SetFloat(string key, float value)
		{
			Set(key, FloatType, value.ToString("R", CultureInfo.InvariantCulture));
		}

		public static void SetString(string key, string value)
		{
			Set(key, StringType, value ?? "");
		}

		public static bool HasKey(string key)
		{
			Load();
			return values.ContainsKey(key);
		}

		public static void DeleteKey(string key)
		{
			Load();
			if (values.Remove(key))
				Flush();
		}

		public static void DeleteAll()
		{
			Load();
			values.Clear();
			Flush();
		}

		public static void Save()
		{
			Flush();
		}

		/// <summary>Writes the values to FilePath (nothing when it is null).</summary>
		public static void Flush()
		{
			if (filePath == null)
				return;
			Load();
			StringBuilder text = new StringBuilder();
			foreach (KeyValuePair<string, Value> pair in values)
				text.Append(pair.Value.Type).Append('\t').Append(Escape(pair.Key)).Append('\t').Append(Escape(pair.Value.Text)).Append('\n');
			string directory = Path.GetDirectoryName(Path.GetFullPath(filePath));
			if (!string.IsNullOrEmpty(directory))
				Directory.CreateDirectory(directory);
			string temp = filePath + ".tmp";
			File.WriteAllText(temp, text.ToString(), new UTF8Encoding(false));
			File.Move(temp, filePath, true);
		}

		/// <summary>Every key with its type and value, sorted by key (the player's `prefs`).</summary>
		public static List<string> Dump()
		{
			Load();
			List<string> lines = new List<string>();
			foreach (KeyValuePair<string, Value> pair in values)
				lines.Add(pair.Key + " = " + pair.Value.Text + " (" + pair.Value.Type + ")");
			lines.Sort(StringComparer.Ordinal);
			return lines;
		}

		/// <summary>Drops the values in memory and reads FilePath again.</summary>
		public static void Reload()
		{
			values.Clear();
			loaded = false;
			Load();
		}

		static Value Find(string key, string type)
		{
			Load();
			Value v;
			if (values.TryGetValue(key, out v) && v.Type == type)
				return v;
			return null;
		}

		static void Set(string key, string type, string text)
		{
			Load();
			Value v = new Value();
			v.Type = type;
			v.Text = text;
			values[key] = v;
			Flush();
		}

		static void Load()
		{
			if (loaded)
				return;
			loaded = true;
			if (filePath == null || !File.Exists(filePath))
				return;
			foreach (string line in File.ReadAllText(filePath).Split('\n'))
			{
				string[] parts = line.TrimEnd('\r').Split('\t');
				if (parts.Length != 3)
					continue;
				string type = parts[0], text = Unescape(parts[2]);
				int i;
				float f;
				if (type == IntType && !int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out i))
					continue;
				if (type == FloatType && !float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
					continue;
				if (type != IntType && type != FloatType && type != StringType)
					continue;
				Value v = new Value();
				v.Type = type;
				v.Text = text;
				values[Unescape(parts[1])] = v;
			}
		}

		static string Escape(string s)
		{
			return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r");
		}

		static string Unescape(string s)
		{
			StringBuilder b = new StringBuilder(s.Length);
			for (int i = 0; i < s.Length; i++)
			{
				char c = s[i];
				if (c != '\\' || i + 1 >= s.Length)
				{
					b.Append(c);
					continue;
				}
				char next = s[++i];
				b.Append(next == 't' ? '\t' : next == 'n' ? '\n' : next == 'r' ? '\r' : next);
			}
			return b.ToString();
		}
	}
}
