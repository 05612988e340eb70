/*
 * Wraps a BodyBlock so it can be written as content: Open and Unwrap both return that same block.
 * FromObject returns null for null and returns an existing wrapper unchanged. It converts anything
 * else through BodyBlock.GetInstance.
 */
using System;

internal sealed class EncodableWrapper : WritableContent
{
	private readonly BodyBlock content;

	public EncodableWrapper(BodyBlock block)
	{
		// A null block throws ArgumentNullException.
		content = block ?? throw new ArgumentNullException(StringTable.Get(-301961058));
	}

	/// <summary>
	/// The decoded value is cast to BodyBlock, so a byte array that decodes to another type throws
	/// InvalidCastException.
	/// </summary>
	public EncodableWrapper(byte[] data)
		: this((BodyBlock)BigIntegerValue.FromByteArray(data))
	{
	}

	public static EncodableWrapper FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is EncodableWrapper result)
		{
			return result;
		}
		return new EncodableWrapper(BodyBlock.GetInstance(obj));
	}

	public static EncodableWrapper FromTagged(CellRangeExpression expression, bool isExplicit)
	{
		return new EncodableWrapper(BodyBlock.GetInstance(expression, isExplicit));
	}

	public static EncodableWrapper FromExplicit(CellRangeExpression expression, bool isExplicit)
	{
		return new EncodableWrapper(BodyBlock.GetExplicitInstance(expression, isExplicit));
	}

	public BodyBlock Unwrap()
	{
		return content;
	}

	public override BinaryObject Open()
	{
		return content;
	}
}
