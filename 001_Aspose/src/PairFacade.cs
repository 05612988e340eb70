/*
 * Pairs a ByteBuffer7 with an Asn1Integer, built either directly or from an object or stream
 * through Asn1Collection. Open encodes the pair as a DerSequence.
 */
using System;

internal sealed partial class PairFacade : WritableContent
{
	private readonly ByteBuffer7 primary;

	private readonly Asn1Integer secondary;

	public PairFacade(ByteBuffer7 first, Asn1Integer second)
	{
		if (first == null)
		{
			// Both parts are required, so later reads and Open never see null.
			throw new ArgumentNullException(StringTable.xjd(-301987996));
		}
		if (second == null)
		{
			throw new ArgumentNullException(StringTable.xjd(-301988015));
		}
		this.primary = first;
		this.secondary = second;
	}

	public static PairFacade FromObject(object value)
	{
		// Returns null for null input, and an existing PairFacade as itself without copying it.
		if (value == null)
		{
			return null;
		}
		PairFacade result;
		if ((result = (value as PairFacade)) == null)
		{
			result = new PairFacade(Asn1Collection.FromObject(value));
		}
		return result;
	}

	public static PairFacade FromSource(CellRangeExpression source, bool explicitTag)
	{
		return new PairFacade(Asn1Collection.FromStream(source, explicitTag));
	}

	public static PairFacade FromSourceStrict(CellRangeExpression source, bool explicitTag)
	{
		return new PairFacade(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public ByteBuffer7 GetPrimary()
	{
		return this.primary;
	}

	public Asn1Integer GetSecondary()
	{
		return this.secondary;
	}

	public override BinaryObject Open()
	{
		// The primary part is encoded first and the secondary second.
		return new DerSequence(this.primary, this.secondary);
	}
}
