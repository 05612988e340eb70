/*
 * Static reflection helpers used to name, resolve, list and classify types and values. Names are
 * shortened by stripping a looked-up ten-character prefix, which ResolveType adds back when it is
 * absent. Two lazily built tables on WidthTables map six special names each, one to display names
 * and one to built-in types. Member listing, type classification and enum accessors treat enums
 * and BaseConverter values alike.
 */
using System;
using System.Collections.Generic;
using System.Linq;

internal sealed class ReflectionHelper2 : MemberAccessor
{
	public ReflectionHelper2()
	{
		InitializeInstance(this);
	}

	protected static void InitializeInstance(ReflectionHelper2 instance)
	{
	}

	/// <summary>
	/// Returns null for a null reference, a DataBuffer or a Type value, and otherwise the runtime
	/// type.
	/// </summary>
	public static global::System.Type GetObjectType<T>(T value)
	{
		if (global::System.Object.ReferenceEquals(value, null) || value is DataBuffer || value is global::System.Type)
		{
			return null;
		}
		return value.GetType();
	}

	/// <summary>
	/// A BaseConverter maps to its runtime type's direct base type, an enum to its own type, and
	/// anything else to null.
	/// </summary>
	public static global::System.Type GetBaseType(object value)
	{
		if (value is BaseConverter)
		{
			return value.GetType().BaseType;
		}
		if (value is global::System.Enum)
		{
			return value.GetType();
		}
		return null;
	}

	/// <summary>
	/// The prefix is removed only when the name is longer than ten characters and starts with it.
	/// The stripped name is then checked against six special names.
	/// </summary>
	public static string GetSimpleTypeName(global::System.Type type)
	{
		string typeName = type.ToString();
		if (typeName.Length > 10 && typeName.StartsWith(StringTable5.Lookup(-843909574)))
		{
			typeName = TextHelper.Substring(typeName, 10);
		}
		string key = typeName;
		if (key != null)
		{
			// The table is built once on first use and kept in a static field, so later calls
			// reuse the same dictionary.
			if (WidthTables.WidthTable01 == null)
			{
				global::System.Collections.Generic.Dictionary<string, int> dictionary = new global::System.Collections.Generic.Dictionary<string, int>(6);
				dictionary.Add(StringTable5.Lookup(-843909728), 0);
				dictionary.Add(StringTable5.Lookup(-843909701), 1);
				dictionary.Add(StringTable5.Lookup(-843909545), 2);
				dictionary.Add(StringTable5.Lookup(-843909532), 3);
				dictionary.Add(StringTable5.Lookup(-843909431), 4);
				dictionary.Add(StringTable5.Lookup(-843909403), 5);
				WidthTables.WidthTable01 = dictionary;
			}
			if (WidthTables.WidthTable01.TryGetValue(key, out int index))
			{
				switch (index)
				{
				case 0:
					return StringTable5.Lookup(-843909389);
				case 1:
					return StringTable5.Lookup(-843909384);
				case 2:
					return StringTable5.Lookup(-843909492);
				case 3:
					return StringTable5.Lookup(-843909486);
				case 4:
					return StringTable5.Lookup(-844121881);
				case 5:
					return StringTable5.Lookup(-844739956);
				}
			}
		}
		// Names outside the table lose everything from the first backtick, so
		// "Foo`1[System.Int32]" becomes "Foo". Names without a backtick are returned whole.
		return key.Split(new char[1] { '`' })[0];
	}

	/// <summary>
	/// Applies the same prefix stripping as GetSimpleTypeName but neither maps special names nor
	/// trims generic arity.
	/// </summary>
	public static string GetTypeName(global::System.Type type)
	{
		string text = type.ToString();
		if (text.Length > 10 && text.StartsWith(StringTable5.Lookup(-843909574)))
		{
			text = TextHelper.Substring(text, 10);
		}
		return text;
	}

	/// <summary>
	/// Names not containing the looked-up marker get the standard prefix added first. Resolution
	/// then tries Type.GetType, then each loaded assembly in the order returned, stopping at the
	/// first hit.
	/// </summary>
	public static global::System.Type ResolveType(string name)
	{
		if (TextHelper.IndexOf(name, StringTable5.Lookup(-844757322)) == -1)
		{
			name = ValueConverter2.cqab(StringTable5.Lookup(-843909574), name);
		}
		global::System.Type type = global::System.Type.GetType(name);
		if (global::System.Object.ReferenceEquals(type, null))
		{
			global::System.Collections.IEnumerator enumerator = global::System.AppDomain.CurrentDomain.GetAssemblies().GetEnumerator();
			while (enumerator.MoveNext())
			{
				global::System.Reflection.Assembly assembly = (global::System.Reflection.Assembly)enumerator.Current;
				type = assembly.GetType(name);
				if (!global::System.Object.ReferenceEquals(type, null))
				{
					break;
				}
			}
		}
		if (global::System.Object.ReferenceEquals(type, null))
		{
			// The fallback table is keyed on the name after any prefixing above. A match yields
			// one of six built-in types; any other unresolved name yields null.
			string text = name;
			if (text != null)
			{
				if (WidthTables.adwg == null)
				{
					global::System.Collections.Generic.Dictionary<string, int> dictionary = new global::System.Collections.Generic.Dictionary<string, int>(6);
					dictionary.Add(StringTable5.Lookup(-843909468), 0);
					dictionary.Add(StringTable5.Lookup(-843909441), 1);
					dictionary.Add(StringTable5.Lookup(-843909303), 2);
					dictionary.Add(StringTable5.Lookup(-843909279), 3);
					dictionary.Add(StringTable5.Lookup(-843909253), 4);
					dictionary.Add(StringTable5.Lookup(-843909353), 5);
					WidthTables.adwg = dictionary;
				}
				if (WidthTables.adwg.TryGetValue(text, out int index))
				{
					switch (index)
					{
					case 0:
						return typeof(bool);
					case 1:
						return typeof(global::System.Type);
					case 2:
						return typeof(object);
					case 3:
						return typeof(double);
					case 4:
						return typeof(int);
					case 5:
						return typeof(string);
					}
				}
			}
			return null;
		}
		// For interfaces assignable to ICollectionLike, the first BindingTypeAttribute found,
		// including inherited ones, redirects to its TargetType. Without one the interface itself
		// is returned.
		if (type.IsInterface && typeof(ICollectionLike).IsAssignableFrom(type))
		{
			foreach (object attribute in type.GetCustomAttributes(inherit: true))
			{
				if (attribute is BindingTypeAttribute bindingType)
				{
					return bindingType.TargetType;
				}
			}
			return type;
		}
		return type;
	}

	/// <summary>
	/// When ValueConverter2.cpzj accepts the type against string, the shared NameResolver.Keywords
	/// list is returned instead of a fresh one.
	/// </summary>
	public static ElementList3<string> GetInstanceMemberNames(global::System.Type type)
	{
		if (ValueConverter2.cpzj(type, typeof(string)))
		{
			return NameResolver.Keywords;
		}
		ElementList3<string> names = new ElementList3<string>(new string[0]);
		// Properties are skipped. So are names starting with the looked-up prefix, names starting
		// with '.' such as constructors, and four specific names. Each overload adds its own
		// entry, so a name can repeat.
		global::System.Reflection.MemberInfo[] members = type.GetMembers(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Instance | global::System.Reflection.BindingFlags.FlattenHierarchy);
		for (int i = 0; i < members.Length; i++)
		{
			global::System.Reflection.MemberInfo memberInfo = members[i];
			if (!(memberInfo is global::System.Reflection.PropertyInfo))
			{
				string name = memberInfo.Name;
				if (!name.StartsWith(StringTable5.Lookup(-843909344)) && (name.Length <= 0 || name[0] != '.'))
				{
					if (name == StringTable5.Lookup(-843909324) || name == StringTable5.Lookup(-843909177) || name == StringTable5.Lookup(-843909163) || name == StringTable5.Lookup(-843909145))
					{
						continue;
					}
					names.Add(name);
				}
			}
		}
		return names;
	}

	/// <summary>
	/// For string, a single looked-up name is returned. Otherwise all public static members,
	/// including properties, are listed except those with the looked-up prefix.
	/// </summary>
	public static ElementList3<string> GetStaticMemberNames(global::System.Type type)
	{
		if (global::System.Object.ReferenceEquals(type, typeof(string)))
		{
			return new ElementList3<string>(new string[1] { StringTable5.Lookup(-844372701) });
		}
		ElementList3<string> names = new ElementList3<string>(new string[0]);
		global::System.Reflection.MemberInfo[] members = type.GetMembers(global::System.Reflection.BindingFlags.Public | global::System.Reflection.BindingFlags.Static);
		for (int i = 0; i < members.Length; i++)
		{
			string name = members[i].Name;
			if (!name.StartsWith(StringTable5.Lookup(-843909344)))
			{
				names.Add(name);
			}
		}
		return names;
	}

	public static ElementList3<string> GetEnumNames(global::System.Type type)
	{
		// If the type has a non-public static field of the looked-up name, its array is copied
		// into strings. Its elements must be strings for Array.Copy to succeed. Otherwise
		// Enum.GetNames is used.
		global::System.Reflection.FieldInfo field = type.GetField(StringTable5.Lookup(-843909144), global::System.Reflection.BindingFlags.Static | global::System.Reflection.BindingFlags.NonPublic);
		if (field != null)
		{
			global::System.Array values = (global::System.Array)field.GetValue(null);
			string[] names = new string[values.Length];
			global::System.Array.Copy(values, names, values.Length);
			return new ElementList3<string>(names);
		}
		return new ElementList3<string>(global::System.Enum.GetNames(type));
	}

	/// <summary>
	/// Checks run in a fixed order: null, a Type value, enum, BaseConverter (classified by its base
	/// type), value types by type code, then IPropertyAccessor and ComparerBase.
	/// </summary>
	public static Converter4 ClassifyType(object value)
	{
		if (value == null)
		{
			return Converter4.cagw;
		}
		global::System.Type type = value as global::System.Type;
		if (type != null)
		{
			return Converter4.caha;
		}
		type = value.GetType();
		if (type.IsEnum)
		{
			return Converter4.FromTypeAlternate(type);
		}
		if (value is BaseConverter)
		{
			return Converter4.FromTypeAlternate(type.BaseType);
		}
		if (type.IsValueType)
		{
			global::System.IConvertible convertible = value as global::System.IConvertible;
			if (convertible != null)
			{
				global::System.TypeCode typeCode = convertible.GetTypeCode();
				switch (typeCode)
				{
				case global::System.TypeCode.Boolean:
					return Converter4.cagz;
				case global::System.TypeCode.Int32:
					return Converter4.cagx;
				case global::System.TypeCode.Double:
				{
					double number = convertible.ToDouble(null);
					// The range test runs before ToInt32 so the conversion cannot overflow. 3.0
					// classifies like Int32, while 3.5 and 3e10 give cagy.
					if (number >= -2147483648.0 && number <= 2147483647.0 && number == (double)convertible.ToInt32(null))
					{
						return Converter4.cagx;
					}
					return Converter4.cagy;
				}
				}
			}
			return Converter4.FromType(type);
		}
		if (value is IPropertyAccessor)
		{
			// A DataBuffer gets the same classification as a Type value.
			if (value is DataBuffer)
			{
				return Converter4.caha;
			}
			return Converter4.FromType(type);
		}
		if (value is ComparerBase)
		{
			return Converter4.BzipConverterInstance;
		}
		return Converter4.FromType(type);
	}

	/// <summary>
	/// If ValueConverter2.cpzi holds for first against default(T), the result depends only on
	/// second. If it holds for second alone, the result is false. Only otherwise is
	/// first.Equals(second) called.
	/// </summary>
	public static bool IsEqualValue<T>(T first, T second)
	{
		if (ValueConverter2.cpzi(first, default(T)))
		{
			return ValueConverter2.cpzi(second, default(T));
		}
		if (ValueConverter2.cpzi(second, default(T)))
		{
			return false;
		}
		return first.Equals(second);
	}

	/// <summary>
	/// Any non-enum value is cast to BaseConverter, so other types throw InvalidCastException and
	/// null throws NullReferenceException. GetEnumObjects and GetEnumIndex behave the same way.
	/// </summary>
	public static string GetEnumName(object value)
	{
		if (!(value is global::System.Enum))
		{
			return ((BaseConverter)value).__n47adfeac4d6adc477d076756();
		}
		return ((global::System.Enum)value).ToString();
	}

	public static IAttributeMap2 GetEnumObjects(object value)
	{
		if (!(value is global::System.Enum))
		{
			return ((BaseConverter)value).__n5c0a8096efc4b7ac23ffea8b();
		}
		// Enums have no attached objects, so a new empty list is returned each call.
		return new ElementList3<object>(new object[0]);
	}

	public static int GetEnumIndex(object value)
	{
		if (!(value is global::System.Enum enumValue))
		{
			return ((BaseConverter)value).aghf;
		}
		// The index follows Enum.GetValues order, and a value outside the defined members, such as
		// (SomeEnum)99, yields -1.
		global::System.Array values = global::System.Enum.GetValues(enumValue.GetType());
		return global::System.Array.IndexOf(values, enumValue);
	}
}
