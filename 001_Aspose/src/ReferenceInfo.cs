/*
 * Holds a required FunctionWrapper and ByteBuffer4 plus an optional Asn1Collection, and encodes
 * them as a DER sequence.
 */
using System;

internal sealed partial class ReferenceInfo : WritableContent
{
	private readonly FunctionWrapper primary;

	private readonly ByteBuffer4 secondary;

	private readonly Asn1Collection options;

	/// <summary>
	/// Leaves options null, and Open still hands that value to aguv.
	/// </summary>
	public ReferenceInfo(FunctionWrapper c, ByteBuffer4 e)
		: this(c, e, null)
	{
	}

	/// <summary>
	/// Primary and secondary throw ArgumentNullException when null, but options may be null.
	/// </summary>
	public ReferenceInfo(FunctionWrapper c, ByteBuffer4 e, Asn1Collection g)
	{
		primary = c ?? throw new ArgumentNullException(StringTable.xjd(-301972087));
		secondary = e ?? throw new ArgumentNullException(StringTable.xjd(-301972090));
		options = g;
	}

	/// <summary>
	/// Null returns null, and an existing instance is returned unchanged. Anything else is read
	/// through Asn1Collection.FromObject.
	/// </summary>
	public static ReferenceInfo FromObject(object c)
	{
		if (c == null)
		{
			return null;
		}
		if (c is ReferenceInfo result)
		{
			return result;
		}
		return new ReferenceInfo(Asn1Collection.FromObject(c));
	}

	public static ReferenceInfo WrapOwned(CellRangeExpression c, bool e)
	{
		return new ReferenceInfo(Asn1Collection.FromStream(c, e));
	}

	public static ReferenceInfo WrapShared(CellRangeExpression c, bool e)
	{
		return new ReferenceInfo(Asn1Collection.FromStreamOptional(c, e));
	}

	public FunctionWrapper GetPrimary()
	{
		return primary;
	}

	public ByteBuffer4 GetSecondary()
	{
		return secondary;
	}

	public byte[] GetSecondaryBytes()
	{
		return secondary.atmp();
	}

	public Asn1Collection GetOptions()
	{
		return options;
	}

	public override BinaryObject Open()
	{
		// A capacity of 3 fits the required pair and the options. The options go in through the
		// aguv overload taking true and 0, after the pair.
		Asn1Vector asn1Vector = new Asn1Vector(3);
		asn1Vector.aguv(primary, secondary);
		asn1Vector.aguv(true, 0, options);
		return new DerSequence(asn1Vector);
	}
}
