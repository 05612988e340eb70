internal sealed partial class EncodedParameters : WritableContent
{
	private readonly Asn1Integer primary;

	private readonly BodyBlock secondary;

	public EncodedParameters(int value)
	{
		primary = Asn1Integer.axft(value);
		secondary = DefaultSecondary;
	}

	public EncodedParameters(int value, byte[] data)
	{
		primary = Asn1Integer.axft(value);
		secondary = BigIntegerValue.bbqx(data);
	}

	/// <summary>
	/// Open leaves out a primary for which axfu(512) holds, so a value matching this default is not
	/// written.
	/// </summary>
	public static readonly Asn1Integer DefaultPrimary = Asn1Integer.axft(512);

	public static readonly BodyBlock DefaultSecondary = BigIntegerValue.bbqw;

	/// <summary>
	/// Returns null for null input and the same instance when the object already has this type.
	/// Anything else is read through Asn1Collection.FromObject.
	/// </summary>
	public static EncodedParameters FromObject(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is EncodedParameters result)
		{
			return result;
		}
		return new EncodedParameters(Asn1Collection.FromObject(obj));
	}

	public static EncodedParameters FromReader(CellRangeExpression source, bool isExplicit)
	{
		return new EncodedParameters(Asn1Collection.FromStream(source, isExplicit));
	}

	/// <summary>
	/// Differs from FromReader only in calling FromStreamOptional instead of FromStream.
	/// </summary>
	public static EncodedParameters FromReaderRaw(CellRangeExpression source, bool isExplicit)
	{
		return new EncodedParameters(Asn1Collection.FromStreamOptional(source, isExplicit));
	}

	public int GetPrimary()
	{
		return primary.axfx();
	}

	public byte[] GetSecondaryBytes()
	{
		return ArrayCopier.acrp(secondary.annh());
	}

	public override BinaryObject Open()
	{
		// Each field is added only when it passes its own test, so the sequence holds zero, one or
		// two elements, with the primary first.
		Asn1Vector vector = new Asn1Vector(2);
		if (!primary.axfu(512))
		{
			vector.aguv(primary);
		}
		if (secondary.anni() != 0)
		{
			vector.aguv(secondary);
		}
		return new DerSequence(vector);
	}
}
