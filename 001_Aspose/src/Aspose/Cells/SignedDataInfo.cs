/*
 * Wraps a ByteBuffer4 as writable content, returned by both GetSequence and Open. The GetInstance
 * factory returns null for null and reuses an existing instance. Other objects and
 * CellRangeExpression inputs are converted through ByteBuffer4.atmn, or atmo in WrapAlternate.
 */
using System;
namespace Aspose.Cells;
internal sealed class SignedDataInfo : WritableContent
{
	private readonly ByteBuffer4 sequence;

	public SignedDataInfo(ByteBuffer4 buffer)
	{
		// A null buffer throws ArgumentNullException with the parameter name "seq".
		sequence = buffer ?? throw new ArgumentNullException("seq");
	}

	public SignedDataInfo(byte[] data)
	{
		sequence = new ByteBuffer4(data);
	}

	public static SignedDataInfo GetInstance(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		SignedDataInfo info = obj as SignedDataInfo;
		if (info != null)
		{
			return info;
		}
		return new SignedDataInfo(ByteBuffer4.atmn(obj));
	}

	public static SignedDataInfo GetInstance(CellRangeExpression expression, bool isExplicit)
	{
		return new SignedDataInfo(ByteBuffer4.atmn(expression, isExplicit));
	}

	public static SignedDataInfo WrapAlternate(CellRangeExpression expression, bool isExplicit)
	{
		return new SignedDataInfo(ByteBuffer4.atmo(expression, isExplicit));
	}

	/// <summary>
	/// Looks up the value stored under ConstantKey36. If the lookup returns null, this returns null
	/// too.
	/// </summary>
	public static SignedDataInfo FromMap(OrderedKeyMap map)
	{
		return GetInstance(OrderedKeyMap.FindTextValue(map, OrderedKeyMap.ConstantKey36));
	}

	public ByteBuffer4 GetSequence()
	{
		return sequence;
	}

	public override BinaryObject Open()
	{
		return sequence;
	}
}
