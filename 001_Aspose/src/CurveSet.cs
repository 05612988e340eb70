internal sealed partial class CurveSet : WritableContent
{
	/// <summary>
	/// Reasons value 256, the same value Open tests with axfu to decide whether the reasons element
	/// is left out.
	/// </summary>
	public static readonly Asn1Integer DefaultReasons;

	public static readonly BodyBlock EmptyIssuer;

	private readonly Asn1Integer reasons;

	private readonly BodyBlock issuer;

	public CurveSet(int reasons)
	{
		this.reasons = Asn1Integer.axft(reasons);
		issuer = EmptyIssuer;
	}

	public CurveSet(int reasons, byte[] crlIssuer)
	{
		this.reasons = Asn1Integer.axft(reasons);
		issuer = BigIntegerValue.bbqx(crlIssuer);
	}

	public static CurveSet Parse(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is CurveSet result)
		{
			return result;
		}
		// Anything other than null or an existing CurveSet is turned into an Asn1Collection and
		// decoded by the collection-based constructor.
		return new CurveSet(Asn1Collection.FromObject(obj));
	}

	public static CurveSet FromEncoding(CellRangeExpression obj, bool explicitly)
	{
		return new CurveSet(Asn1Collection.FromStream(obj, explicitly));
	}

	public static CurveSet FromEncodingStrict(CellRangeExpression obj, bool isTagged)
	{
		return new CurveSet(Asn1Collection.FromStreamOptional(obj, isTagged));
	}

	public int GetFieldSize()
	{
		return reasons.axfx();
	}

	public byte[] GetEncoded()
	{
		return ArrayCopier.acrp(issuer.annh());
	}

	/// <summary>
	/// Encodes a DER sequence of up to two elements: reasons is dropped when axfu(256) holds for
	/// it, and issuer is dropped when anni() returns 0, so either, both or neither may appear.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector cnb = new Asn1Vector(2);
		if (!reasons.axfu(256))
		{
			cnb.aguv(reasons);
		}
		if (issuer.anni() != 0)
		{
			cnb.aguv(issuer);
		}
		return new DerSequence(cnb);
	}

	static CurveSet()
	{
		DefaultReasons = Asn1Integer.axft(256);
		EmptyIssuer = BigIntegerValue.bbqw;
	}
}
