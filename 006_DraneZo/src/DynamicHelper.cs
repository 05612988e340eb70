/*
 * Gives uniform member access over any object. Targets implementing IPropertyAccessor are served
 * through GetFlags and SetValue, with the member name interned by SortedStringTable; every other
 * target falls back to StringOps helpers. The same split drives listing member names: accessors
 * fill a list themselves, Type objects yield static members, and other objects yield their public
 * instance fields. Small helpers for invoking an ArgumentDispatcher, comparing values and
 * classifying them complete the class.
 */
using System;
using System.Reflection;

internal sealed class DynamicHelper : DynamicMemberBase
{
	public DynamicHelper()
	{
		Initialize(this);
	}

	protected static void Initialize(DynamicHelper helper)
	{
	}

	/// <summary>
	/// For accessors, a member exists when GetFlags, called with its second flag set, returns
	/// something other than StringOps.Missing.
	/// </summary>
	public static bool HasMember(object target, string member)
	{
		IPropertyAccessor accessor = target as IPropertyAccessor;
		if (accessor != null)
		{
			return accessor.GetFlags(member, SortedStringTable.Intern(member), false, true, false) != StringOps.Missing;
		}
		return StringOps.HasProperty(target, member);
	}

	public static object GetMember(object target, string member)
	{
		IPropertyAccessor accessor = target as IPropertyAccessor;
		if (accessor != null)
		{
			return accessor.GetFlags(member, SortedStringTable.Intern(member), false, false, false);
		}
		return StringOps.GetProperty(target, member, false);
	}

	public static void SetMember(object target, string member, object value)
	{
		IPropertyAccessor accessor = target as IPropertyAccessor;
		if (accessor != null)
		{
			accessor.SetValue(member, SortedStringTable.Intern(member), value, false);
			return;
		}
		StringOps.SetProperty(target, member, value);
	}

	/// <summary>
	/// Non-accessor targets are first probed for a member whose name is the decoded prefix joined
	/// to the requested name. If it exists, it is called as a method with null arguments and its
	/// result is returned; otherwise the plain property is read.
	/// </summary>
	public static object GetDynamicMember(object target, string member)
	{
		if (target is IPropertyAccessor accessor)
		{
			return accessor.GetFlags(member, SortedStringTable.Intern(member), false, false, true);
		}
		if (StringOps.HasProperty(target, StringOps.Concat(StringDecoder2.GetString(1581203701), member)))
		{
			return StringOps.CallMethod(target, StringOps.Concat(StringDecoder2.GetString(1581203701), member), null);
		}
		return StringOps.GetProperty(target, member, false);
	}

	public static object InvokeWithArguments(object target, object dispatcher, IDynamicObject arguments)
	{
		// The array length comes from a property of arguments read by name and hash and cast to
		// int. The elements are then copied in, and the dispatcher is invoked with them; it must
		// be an ArgumentDispatcher or the cast throws.
		object[] array = new object[(int)StringOps.GetPropertyByHash(arguments, StringDecoder2.GetString(1580726757), 520590566, true)];
		DecimalSeparatorOverride.CopyElements<object>(DynamicArray<object>.ResolveObject<object>(arguments), array);
		return ((ArgumentDispatcher)dispatcher).Invoke(array);
	}

	public static DynamicArray<string> GetMemberNames(object target)
	{
		if (target is IPropertyAccessor accessor)
		{
			DynamicArray<string> names = new DynamicArray<string>(new string[0]);
			// The accessor fills the new empty list through SetHandler before the list is
			// returned.
			accessor.SetHandler(names);
			return names;
		}
		if (target is Type)
		{
			return TypeHelper.GetStaticMemberNames((Type)target);
		}
		// A null target throws NullReferenceException here, because neither type test matches
		// null.
		return GetFieldNames(target.GetType());
	}

	public static DynamicArray<string> GetFieldNames(Type type)
	{
		Type type2 = type;
		DynamicArray<string> result = new DynamicArray<string>(new string[0]);
		// When every OptionalValue wrapper reports a value, this evaluates to Public | Instance |
		// FlattenHierarchy. Only public instance fields, including inherited ones, are then
		// listed.
		FieldInfo[] fields = type2.GetFields((BindingFlags)((!new OptionalValue<BindingFlags>(BindingFlags.Public, true).HasValue ? BindingFlags.Default : new OptionalValue<BindingFlags>(BindingFlags.Public, true).Value) | (!new OptionalValue<BindingFlags>((!new OptionalValue<BindingFlags>(BindingFlags.Public, true).HasValue ? BindingFlags.Default : new OptionalValue<BindingFlags>(BindingFlags.Public, true).Value) | BindingFlags.Instance, true).HasValue ? BindingFlags.Default : new OptionalValue<BindingFlags>((!new OptionalValue<BindingFlags>(BindingFlags.Public, true).HasValue ? BindingFlags.Default : new OptionalValue<BindingFlags>(BindingFlags.Public, true).Value) | BindingFlags.Instance, true).Value) | (!new OptionalValue<BindingFlags>((!new OptionalValue<BindingFlags>((!new OptionalValue<BindingFlags>(BindingFlags.Public, true).HasValue ? BindingFlags.Default : new OptionalValue<BindingFlags>(BindingFlags.Public, true).Value) | BindingFlags.Instance, true).HasValue ? BindingFlags.Default : new OptionalValue<BindingFlags>((!new OptionalValue<BindingFlags>(BindingFlags.Public, true).HasValue ? BindingFlags.Default : new OptionalValue<BindingFlags>(BindingFlags.Public, true).Value) | BindingFlags.Instance, true).Value) | BindingFlags.FlattenHierarchy, true).HasValue ? BindingFlags.Default : new OptionalValue<BindingFlags>((!new OptionalValue<BindingFlags>((!new OptionalValue<BindingFlags>(BindingFlags.Public, true).HasValue ? BindingFlags.Default : new OptionalValue<BindingFlags>(BindingFlags.Public, true).Value) | BindingFlags.Instance, true).HasValue ? BindingFlags.Default : new OptionalValue<BindingFlags>((!new OptionalValue<BindingFlags>(BindingFlags.Public, true).HasValue ? BindingFlags.Default : new OptionalValue<BindingFlags>(BindingFlags.Public, true).Value) | BindingFlags.Instance, true).Value) | BindingFlags.FlattenHierarchy, true).Value)));
		FieldInfo[] array = fields;
		foreach (FieldInfo fieldInfo in array)
		{
			result.Add(fieldInfo.Name);
		}
		return result;
	}

	public static int Compare<T>(T left, T right)
	{
		T val = left;
		return StringOps.Compare(val, right);
	}

	public static bool AreEqual(object left, object right)
	{
		if (StringOps.StrictEquals(left, right))
		{
			return true;
		}
		// Two distinct TargetMethodBinding objects still count as equal when their targets are the
		// same value under StringOps.SameValue and their method names match.
		if (left is TargetMethodBinding leftBinding && right is TargetMethodBinding rightBinding)
		{
			return StringOps.SameValue(leftBinding.Target, rightBinding.Target) && leftBinding.MethodName == rightBinding.MethodName;
		}
		return false;
	}

	public static bool IsNonValueObject(object value)
	{
		// Boxed value types count as value objects, but string does not derive from ValueType, so
		// a string returns true.
		if (value == null || value is Signature2 || value is ArgumentDispatcher || value is ValueType)
		{
			return false;
		}
		return true;
	}
}
