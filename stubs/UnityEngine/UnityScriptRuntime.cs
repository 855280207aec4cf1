// Stands in for the UnityScript/Boo runtime (Boo.Lang.dll and UnityScript.Lang.dll) that scripts
// converted from UnityScript call: late-bound operators and member access, the dynamic Array and
// the parseInt/parseFloat builtins. Only the members that src/ uses.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace Boo.Lang
{
	/// <summary>Boo's builtins. Nothing in it is called; it keeps `using Boo.Lang;` valid.</summary>
	public static class Builtins
	{
	}
}

namespace Boo.Lang.Runtime
{
	/// <summary>Late-bound operators and member access on object operands.</summary>
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(string lhs, object rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static string op_Addition(object lhs, string rhs)
		{
			return string.Concat(lhs, rhs);
		}

		/// <summary>Concatenates when either side is a string, else adds numbers with int, long,
		/// float or double as the wider operand decides.</summary>
		public static object op_Addition(object lhs, object rhs)
		{
			if (lhs is string || rhs is string)
				return string.Concat(lhs, rhs);
			if (IsNumber(lhs) && IsNumber(rhs))
			{
				if (lhs is double || rhs is double || lhs is decimal || rhs is decimal)
					return Convert.ToDouble(lhs) + Convert.ToDouble(rhs);
				if (lhs is float || rhs is float)
					return Convert.ToSingle(lhs) + Convert.ToSingle(rhs);
				if (lhs is long || rhs is long || lhs is ulong || rhs is ulong || lhs is uint || rhs is uint)
					return Convert.ToInt64(lhs) + Convert.ToInt64(rhs);
				return Convert.ToInt32(lhs) + Convert.ToInt32(rhs);
			}
			throw new InvalidOperationException("Operator '+' cannot be used with " + TypeName(lhs) + " and " + TypeName(rhs) + ".");
		}

		/// <summary>Numbers compare by value across types; otherwise Equals, asked of the non-null
		/// side so that an engine object's own notion of null is kept.</summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (ReferenceEquals(lhs, rhs))
				return true;
			if (lhs == null)
				return rhs.Equals(null);
			if (rhs == null)
				return lhs.Equals(null);
			if (IsNumber(lhs) && IsNumber(rhs))
				return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		/// <summary>Sets a public or private property or field by name, converting numbers to its
		/// type. Returns the value.</summary>
		public static object SetProperty(object target, string name, object value)
		{
			const BindingFlags flags = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
			Type type = target.GetType();
			PropertyInfo property = type.GetProperty(name, flags);
			if (property != null && property.CanWrite)
			{
				property.SetValue(target, Coerce(value, property.PropertyType));
				return value;
			}
			FieldInfo field = type.GetField(name, flags);
			if (field != null)
			{
				field.SetValue(target, Coerce(value, field.FieldType));
				return value;
			}
			throw new MissingMemberException(type.FullName, name);
		}

		internal static bool IsNumber(object value)
		{
			if (value == null || value is Enum)
				return false;
			switch (Type.GetTypeCode(value.GetType()))
			{
				case TypeCode.SByte: case TypeCode.Byte: case TypeCode.Int16: case TypeCode.UInt16:
				case TypeCode.Int32: case TypeCode.UInt32: case TypeCode.Int64: case TypeCode.UInt64:
				case TypeCode.Single: case TypeCode.Double: case TypeCode.Decimal:
					return true;
			}
			return false;
		}

		internal static bool CanCoerce(object value, Type type)
		{
			if (value == null)
				return !type.IsValueType || Nullable.GetUnderlyingType(type) != null;
			return type.IsInstanceOfType(value) || (IsNumber(value) && (IsNumericType(type) || type.IsEnum));
		}

		internal static object Coerce(object value, Type type)
		{
			if (value == null || type.IsInstanceOfType(value))
				return value;
			if (type.IsEnum && IsNumber(value))
				return Enum.ToObject(type, value);
			if (IsNumber(value) && IsNumericType(type))
				return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
			throw new InvalidCastException("Cannot convert " + TypeName(value) + " to " + type.FullName + ".");
		}

		static bool IsNumericType(Type type)
		{
			return type == typeof(decimal) || (type.IsPrimitive && type != typeof(bool) && type != typeof(char)
				&& type != typeof(IntPtr) && type != typeof(UIntPtr));
		}

		static string TypeName(object value)
		{
			return value == null ? "null" : value.GetType().FullName;
		}
	}
}

namespace UnityScript.Lang
{
	/// <summary>UnityScript's dynamic Array: a growable list of objects.</summary>
	public class Array : IEnumerable
	{
		readonly List<object> items = new List<object>();

		public Array()
		{
		}

		/// <summary>Setting it shorter drops the tail; longer pads with null.</summary>
		public int length
		{
			get { return items.Count; }
			set
			{
				if (value < 0)
					throw new ArgumentOutOfRangeException("value");
				if (value < items.Count)
					items.RemoveRange(value, items.Count - value);
				while (items.Count < value)
					items.Add(null);
			}
		}

		public object this[int index]
		{
			get { return items[index]; }
			set { items[index] = value; }
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}

	/// <summary>UnityScript's late-bound calls.</summary>
	public static class UnityRuntimeServices
	{
		/// <summary>What a UnityScript coroutine with nothing to yield returns.</summary>
		public static readonly IEnumerator EmptyEnumerator = ((IEnumerable)new object[0]).GetEnumerator();

		/// <summary>Calls the public method `name` on target (or a static one when target is a Type)
		/// whose parameters take args. When it returns an IEnumerator and target is a
		/// scriptBaseType, the result is started as a coroutine on target, as UnityScript does.</summary>
		public static object Invoke(object target, string name, object[] args, Type scriptBaseType)
		{
			if (target == null)
				throw new NullReferenceException("Cannot call '" + name + "' on null.");
			if (args == null)
				args = new object[0];
			Type type = target as Type;
			object instance = type == null ? target : null;
			if (type == null)
				type = target.GetType();
			BindingFlags flags = BindingFlags.Public | BindingFlags.FlattenHierarchy
				| (instance == null ? BindingFlags.Static : BindingFlags.Instance | BindingFlags.Static);
			foreach (MethodInfo method in type.GetMethods(flags))
			{
				if (method.Name != name || method.ContainsGenericParameters)
					continue;
				ParameterInfo[] parameters = method.GetParameters();
				if (parameters.Length != args.Length)
					continue;
				bool fits = true;
				for (int i = 0; i < args.Length && fits; i++)
					fits = Boo.Lang.Runtime.RuntimeServices.CanCoerce(args[i], parameters[i].ParameterType);
				if (!fits)
					continue;
				object[] actual = new object[args.Length];
				for (int i = 0; i < args.Length; i++)
					actual[i] = Boo.Lang.Runtime.RuntimeServices.Coerce(args[i], parameters[i].ParameterType);
				object result;
				try
				{
					result = method.Invoke(method.IsStatic ? null : instance, actual);
				}
				catch (TargetInvocationException e)
				{
					ExceptionDispatchInfo.Capture(e.InnerException).Throw();
					throw;
				}
				if (result is IEnumerator && instance != null && scriptBaseType != null && scriptBaseType.IsInstanceOfType(instance))
				{
					MethodInfo start = type.GetMethod("StartCoroutine", new Type[] { typeof(IEnumerator) });
					if (start != null)
						return start.Invoke(instance, new object[] { result });
				}
				return result;
			}
			throw new MissingMethodException(type.FullName, name);
		}
	}

	/// <summary>UnityScript's global functions.</summary>
	public static class UnityBuiltins
	{
		/// <summary>The leading integer of value, as JavaScript reads it: "12abc" gives 12, " -3.7"
		/// gives -3. A value with no leading digits gives 0.</summary>
		public static int parseInt(string value)
		{
			string number = LeadingNumber(value, false);
			return number == null ? 0 : int.Parse(number, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture);
		}

		/// <summary>The leading decimal number of value, with an optional fraction and exponent:
		/// "1.5e2x" gives 150. A value with no leading digits gives 0.</summary>
		public static float parseFloat(string value)
		{
			string number = LeadingNumber(value, true);
			return number == null ? 0f : float.Parse(number, NumberStyles.Float, CultureInfo.InvariantCulture);
		}

		static string LeadingNumber(string value, bool fraction)
		{
			if (value == null)
				return null;
			string s = value.Trim();
			int i = 0;
			if (i < s.Length && (s[i] == '+' || s[i] == '-'))
				i++;
			int digits = CountDigits(s, i);
			i += digits;
			if (fraction && i < s.Length && s[i] == '.')
			{
				int decimals = CountDigits(s, i + 1);
				if (digits + decimals > 0)
				{
					digits += decimals;
					i += 1 + decimals;
				}
			}
			if (digits == 0)
				return null;
			if (fraction && i < s.Length && (s[i] == 'e' || s[i] == 'E'))
			{
				int j = i + 1;
				if (j < s.Length && (s[j] == '+' || s[j] == '-'))
					j++;
				int exponent = CountDigits(s, j);
				if (exponent > 0)
					i = j + exponent;
			}
			return s.Substring(0, i);
		}

		static int CountDigits(string s, int start)
		{
			int n = 0;
			while (start + n < s.Length && s[start + n] >= '0' && s[start + n] <= '9')
				n++;
			return n;
		}
	}
}
