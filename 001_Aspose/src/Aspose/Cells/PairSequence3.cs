/*
 * Holds a StreamHandle and a SignerInfo as a pair and encodes them as a DER sequence in that
 * order. FromObject returns null for null, passes through an existing instance, and otherwise
 * converts through Asn1Collection. The two loader methods read from a CellRangeExpression and pass
 * on the explicit-tag flag.
 */
namespace Aspose.Cells;

using System;

internal sealed class PairSequence3 : WritableContent
{
	private readonly StreamHandle left;

	private readonly SignerInfo right;

	public PairSequence3(StreamHandle handle, SignerInfo signer)
	{
		// Both parts are required; a null part throws ArgumentNullException.
		left = handle ?? throw new ArgumentNullException(StringTable.GetString(-301987689));
		right = signer ?? throw new ArgumentNullException(StringTable.GetString(-301987700));
	}

	public static PairSequence3 FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is PairSequence3 result)
		{
			return result;
		}
		return new PairSequence3(Asn1Collection.FromObject(value));
	}

	public static PairSequence3 FromLoader(CellRangeExpression source, bool explicitTag)
	{
		return new PairSequence3(Asn1Collection.FromStream(source, explicitTag));
	}

	public static PairSequence3 FromCodec(CellRangeExpression source, bool explicitTag)
	{
		return new PairSequence3(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public StreamHandle GetLeft()
	{
		return left;
	}

	public SignerInfo GetRight()
	{
		return right;
	}

	public override BinaryObject Open()
	{
		return new DerSequence(left, right);
	}
}
