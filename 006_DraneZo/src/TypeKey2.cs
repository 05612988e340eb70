/*
 * Serializer-factory key built around one Type. Its argument list, hash and display name all come
 * from that type, and two keys are equal when their target types compare equal.
 */
using System;

internal sealed class TypeKey2 : SerializerFactory
{
	public readonly Type TargetType;

	public TypeKey2(Type type)
		: base(6)
	{
		TargetType = type;
	}

	public override DynamicArray<object> GetArguments()
	{
		object[] array = new object[1];
		array[0] = TargetType;
		return new DynamicArray<object>(array);
	}

	public override string __nfbaf5ecad6242dc7b16da0df()
	{
		return StringDecoder2.GetString(1579334536);
	}

	public override int GetHashCode()
	{
		// Matches the 6 passed to the base constructor, so the hash combines that same token type
		// with the target type.
		int tokenType = 6;
		object[] objectParameters = new object[1];
		objectParameters[0] = TargetType;
		return Signature2.ComputeHash(tokenType, objectParameters);
	}

	public override bool Equals(object obj)
	{
		if (this == obj)
		{
			return true;
		}
		if (!(obj is TypeKey2 other))
		{
			return false;
		}
		if (!TypeHelper.AreEqual<object>(TargetType, other.TargetType))
		{
			return false;
		}
		return true;
	}

	public override string GetDisplayName()
	{
		string format = StringDecoder2.GetString(1579334536);
		object[] args = new object[1];
		args[0] = TargetType;
		return Signature2.FormatCall(format, args);
	}
}
