/*
 * Reflection helpers that classify runtime values and map between Type objects, type names and
 * member-name lists. Two kinds of value count as enumerated: real Enum values, and Signature2
 * objects, which are described through their base type, GetName, GetArguments and Identity. The
 * name helpers rely on StringDecoder2 constants for a shared type-name prefix, excluded member
 * names and built-in aliases. ParseType adds the same prefix that GetFriendlyTypeName and
 * GetShortTypeName remove.
 */
using System;
using System.Reflection;

internal sealed class TypeHelper : DynamicMemberBase
{
	public TypeHelper()
	{
		InitializeCore(this);
	}
	protected static void InitializeCore(TypeHelper _this)
	{
	}
	/// <summary>
	/// Returns null for null input, for a DynamicObjectMap and for a Type; otherwise returns the
	/// runtime type, which can be more derived than T.
	/// </summary>
	public static Type ResolveRuntimeType<T>(T entity)
	{
		if (entity is null)
			return null;
		if (entity is DynamicObjectMap)
			return null;
		if (entity is Type)
			return null;
		return entity.GetType();
	}
	public static Type GetEnumOrBaseType(object values)
	{
		if (values is Signature2)
		{
			return values.GetType().BaseType;
		}
		if (values is Enum)
		{
			return values.GetType();
		}

		return null;
	}
	public static string GetFriendlyTypeName(Type type)
	{
		var name = type.ToString();
		// Only names longer than ten characters are tested, and a match removes exactly the first
		// ten characters.
		if (name.Length > 10)
		{
			if (name.StartsWith(StringDecoder2.GetString(1579333730)))
				name = name.Substring(10);
		}
		// Six exact names are swapped for decoded replacements; the first match wins.
		if (name == StringDecoder2.GetString(1579334100))
			return StringDecoder2.GetString(1579333675);
		if (name == StringDecoder2.GetString(1579334115))
			return StringDecoder2.GetString(1579333692);
		if (name == StringDecoder2.GetString(1579334031))
			return StringDecoder2.GetString(1579333680);
		if (name == StringDecoder2.GetString(1579334040))
			return StringDecoder2.GetString(1579333834);
		if (name == StringDecoder2.GetString(1579333645))
			return StringDecoder2.GetString(1581139911);
		if (name == StringDecoder2.GetString(1579333657))
			return StringDecoder2.GetString(1580723113);
		// Cutting at the first backtick drops the generic arity and the type arguments, so text
		// ending in List`1[System.Int32] ends in List.
		return name.Split('`')[0];
	}
	public static string GetShortTypeName(Type type)
	{
		var name = type.ToString();
		if (name.Length > 10)
		{
			if (name.StartsWith(StringDecoder2.GetString(1579333730)))
				name = name.Substring(10);
		}
		return name;
	}
	public static Type ParseType(string typeName)
	{
		// A name that lacks the decoded marker text gets the shared prefix put in front of it
		// before the lookup.
		if (StringFunctions.IndexOfTextFrom(typeName, StringDecoder2.GetString(1580704052), default(OptionalValue<int>)) == -1)
			typeName = StringDecoder2.GetString(1579333730) + typeName;
		Type type = Type.GetType(typeName);
		if (type == null)
		{
			// For unqualified names, Type.GetType searches only the calling assembly and the core
			// library, so every loaded assembly is scanned next, and the first match is taken.
			Assembly[] asms = AppDomain.CurrentDomain.GetAssemblies();
			foreach (Assembly asm in asms)
			{
				type = asm.GetType(typeName);
				if (type != null)
					break;
			}
		}
		if (type == null)
		{
			// The six aliases apply only when no real type was found, and they are compared
			// against typeName after any prefix was added.
			if (typeName == StringDecoder2.GetString(1579333848))
				return typeof(bool);
			if (typeName == StringDecoder2.GetString(1579333863))
				return typeof(Type);
			if (typeName == StringDecoder2.GetString(1579333773))
				return typeof(object);
			if (typeName == StringDecoder2.GetString(1579333781))
				return typeof(double);
			if (typeName == StringDecoder2.GetString(1579333795))
				return typeof(int);
			if (typeName == StringDecoder2.GetString(1579334479))
				return typeof(string);
			return null;
		}
		else
		{
			// An interface implementing IAccessor resolves to the TargetType of its first
			// TypeReferenceAttribute, or to itself when it has none.
			if (type.IsInterface && typeof(IAccessor).IsAssignableFrom(type))
			{
				var attributes = type.GetCustomAttributes(true);
				foreach (var attribute in attributes)
				{
					var typeReferenceAttribute = attribute as TypeReferenceAttribute;
					if (typeReferenceAttribute != null)
						return typeReferenceAttribute.TargetType;
				}
				return type;
			}
			else
				return type;
		}
	}
	public static DynamicArray<string> GetInstanceMemberNames(Type type)
	{
		if (type == typeof(string))
			return MemberInvoker.StringMemberNames;
		DynamicArray<string> fields = new DynamicArray<string>(new string[0]);
		foreach (MemberInfo fieldInfo in type.GetMembers(BindingFlags.Public | BindingFlags.Instance
		| BindingFlags.FlattenHierarchy))
		{
			// Properties are skipped, so methods, fields and events remain, and each overload of a
			// method adds its name again.
			if (fieldInfo is PropertyInfo)
				continue;
			string name = fieldInfo.Name;
			if (name.StartsWith(StringDecoder2.GetString(1579334484)))
				continue;
			// Names starting with '.', such as .ctor, and four decoded names are left out.
			if ((name.Length > 0 && name[0] == '.') || name == StringDecoder2.GetString(1579334504) || name == StringDecoder2.GetString(1579334527)
			|| name == StringDecoder2.GetString(1579334409) || name == StringDecoder2.GetString(1579334431))
				continue;
			fields.Add(name);
		}
		return fields;
	}
	public static DynamicArray<string> GetStaticMemberNames(Type type)
	{
		if (type == typeof(string))
			return new DynamicArray<string>(new string[] { StringDecoder2.GetString(1580838702) });
		DynamicArray<string> fields = new DynamicArray<string>(new string[0]);
		// Properties are kept here, unlike in the instance list; only the decoded prefix filters
		// names.
		foreach (MemberInfo fieldInfo in type.GetMembers(BindingFlags.Public | BindingFlags.Static))
		{
			string name = fieldInfo.Name;
			if (name.StartsWith(StringDecoder2.GetString(1579334484)))
				continue;
			fields.Add(name);
		}
		return fields;
	}
	public static DynamicArray<string> GetEnumNames(Type type)
	{
		// When the type has a non-public static field with a decoded name, that field's array
		// supplies the names and is copied into a new string array; otherwise Enum.GetNames is
		// used.
		FieldInfo fi = type.GetField(
		    StringDecoder2.GetString(1579334444),
		    BindingFlags.Static | BindingFlags.NonPublic);
		if (fi != null)
		{
			Array names = (Array)fi.GetValue(null);
			string[] copy = new string[names.Length];
			Array.Copy(names, copy, names.Length);
			return new DynamicArray<string>(copy);
		}
		else
			return new DynamicArray<string>(Enum.GetNames(type));
	}
	public static SerializerFactory GetValueKind(object obj)
	{
		// Null maps to DefaultScalar and a Type instance to DefaultTag, before obj.GetType() is
		// read.
		if (obj is null)
			return SerializerFactory.DefaultScalar;
		Type objType = obj as Type;
		if (objType is not null)
			return SerializerFactory.DefaultTag;
		objType = obj.GetType();
		// Enums are tested before the value-type branch, because enums are value types that
		// implement IConvertible and would otherwise reach the TypeCode switch.
		if (objType.IsEnum)
			return SerializerFactory.ForFallbackType(objType);
		if (obj is Signature2)
			return SerializerFactory.ForFallbackType(objType.BaseType);
		if (objType.IsValueType)
		{
			if (obj is IConvertible c)
			{
				switch (c.GetTypeCode())
				{
					case TypeCode.Boolean:
						return SerializerFactory.DefaultAlias;
					case TypeCode.Int32:
						return SerializerFactory.DefaultSequence;
					case TypeCode.Double:
						{
							// A double holding a whole number in Int32 range counts as
							// DefaultSequence, like an int. So 3.0 gives DefaultSequence. 2.5
							// gives DefaultMapping, because ToInt32 gives 2 and the values differ.
							// 1e10 is out of range and NaN fails both comparisons, so both give
							// DefaultMapping.
							var dvalue = c.ToDouble(null);
							if (dvalue >= Int32.MinValue && dvalue <= Int32.MaxValue)
							{
								var ivalue = c.ToInt32(null);
								if (dvalue == ivalue)
									return SerializerFactory.DefaultSequence;
							}
							return SerializerFactory.DefaultMapping;
						}
					default:
						return SerializerFactory.ForDefaultType(objType);
				}
			}
			else
				return SerializerFactory.ForDefaultType(objType);
		}
		if (obj is IPropertyAccessor)
		{
			if (obj is DynamicObjectMap)
				return SerializerFactory.DefaultTag;
			else
				return SerializerFactory.ForDefaultType(objType);
		}
		// ArgumentDispatcher is tested only after IPropertyAccessor, so an object that is both
		// gets the accessor result.
		if (obj is ArgumentDispatcher)
			return SerializerFactory.DefaultNode;
		else
			return SerializerFactory.ForDefaultType(objType);
	}
	public static bool AreEqual<T>(T a, T b)
	{
		// Nulls are equal only to nulls; otherwise a's virtual Equals decides.
		if (a == null)
			return b == null;
		if (b == null)
			return false;
		return a.Equals(b);
	}
	public static string ToDisplayString(object obj)
	{
		// Anything that is not an Enum is cast to Signature2, so any other type throws
		// InvalidCastException.
		if (obj is Enum)
			return obj.ToString();
		else
			return ((Signature2)obj).GetName();
	}
	public static IDynamicObject GetEnumValues(object obj)
	{
		if (obj is Enum)
			return new DynamicArray<object>(new object[0]);
		else
			return ((Signature2)obj).GetArguments();
	}
	public static int GetEnumIndex(object obj)
	{
		if (obj is Enum)
		{
			// The index is the value's position in Enum.GetValues, which sorts by underlying
			// value: for enum {A = 5, B = 0}, A gives 1. A value that is not declared in the enum
			// gives -1.
			Array values = Enum.GetValues(obj.GetType());
			int index = Array.IndexOf(values, obj);
			return index;
		}
		else
			return ((Signature2)obj).Identity;
	}
}
