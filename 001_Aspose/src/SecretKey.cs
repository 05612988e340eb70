/*
 * Pairs a FunctionWrapper with key material and encodes both as a DER sequence when opened. The
 * static factories build instances from arbitrary objects or from expression streams through
 * Asn1Collection.
 */
using System;

#pragma warning disable CS1591

public sealed partial class SecretKey : WritableContent
{
	private readonly FunctionWrapper function;

	private readonly BodyBlock keyData;

	public SecretKey(FunctionWrapper wrapper, byte[] key)
	{
		// A null wrapper is rejected with ArgumentNullException. The key bytes are converted
		// through BigIntegerValue.bbqx.
		function = wrapper ?? throw new ArgumentNullException(StringTable.xjd(-301970229));
		keyData = BigIntegerValue.bbqx(key);
	}

	/// <summary>
	/// Null stays null and an existing SecretKey is returned as is. Any other value is converted
	/// through Asn1Collection.FromObject.
	/// </summary>
	public static SecretKey FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is SecretKey result)
		{
			return result;
		}
		return new SecretKey(Asn1Collection.FromObject(value));
	}

	public static SecretKey FromKeyContainer(CellRangeExpression expression, bool explicitly)
	{
		return new SecretKey(Asn1Collection.FromStream(expression, explicitly));
	}

	public static SecretKey FromKeyContainerRaw(CellRangeExpression expression, bool explicitly)
	{
		return new SecretKey(Asn1Collection.FromStreamOptional(expression, explicitly));
	}

	public FunctionWrapper Key()
	{
		return function;
	}

	public byte[] GetKeyBytes()
	{
		return ArrayCopier.acrp(keyData.annh());
	}

	/// <summary>
	/// The sequence is built anew on each call, with the wrapper first and the key data second.
	/// </summary>
	public override BinaryObject Open()
	{
		return new DerSequence(function, keyData);
	}
}
