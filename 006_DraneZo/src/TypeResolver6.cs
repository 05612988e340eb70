/*
 * Looks up a member on an object by a fixed name. When that lookup fails and the object is an
 * interface type, it retries on a type whose name is derived from the interface's friendly name. A
 * second helper then reads a further member from whatever was found. It falls back to a new empty
 * map whenever either lookup yields null.
 */
using System;

internal sealed class TypeResolver6 : DynamicMemberBase
{
	public TypeResolver6()
	{
		Initialize(this);
	}

	protected static void Initialize(TypeResolver6 A_0)
	{
	}

	public static bool IsInterfaceType(object A_0)
	{
		return ((Type)A_0).IsInterface;
	}

	public static object FindInterfaceTarget(object A_0)
	{
		object obj = StringOps.ahgg(A_0, StringDecoder2.GetString(1579374279), 830800965, false);
		// The type checks run before IsInterfaceType, so its cast cannot fail here.
		if (obj == null && A_0 is Type && IsInterfaceType(A_0))
		{
			Type type = TypeHelper.ParseType(StringOps.ahhf(TypeHelper.GetFriendlyTypeName((Type)A_0), StringDecoder2.GetString(1579334560)));
			if (!StringOps.ahhc(type, null))
			{
				return StringOps.ahgg(type, StringDecoder2.GetString(1579374279), 830800965, false);
			}
		}
		return obj;
	}

	public static object FindInterfaceTargetOrEmpty(object A_0)
	{
		object obj = FindInterfaceTarget(A_0);
		// On success the second lookup runs twice, once here and once for the return value.
		if (obj == null || StringOps.ahgg(obj, StringDecoder2.GetString(1581164618), 9342585, true) == null)
		{
			return new DynamicObjectMap(new int[0], new object[0], new int[0], new double[0]);
		}
		return StringOps.ahgg(obj, StringDecoder2.GetString(1581164618), 9342585, true);
	}
}
