internal sealed partial class CipherParameterHolder : WritableContent
{
	private readonly Asn1Collection sequence;

	private readonly Asn1Integer version;

	private readonly Asn1Time time;

	private readonly OrderedKeyMap map;

	/// <summary>
	/// Returns null for null input, and the same instance when the value already is a holder, so
	/// wrapping twice does not nest. Any other value goes through Asn1Collection.FromObject.
	/// </summary>
	public static CipherParameterHolder Wrap(object value)
	{
		if (value == null)
		{
			return null;
		}
		if (value is CipherParameterHolder result)
		{
			return result;
		}
		return new CipherParameterHolder(Asn1Collection.FromObject(value));
	}

	public static CipherParameterHolder Create(CellRangeExpression value, bool flag)
	{
		return new CipherParameterHolder(Asn1Collection.FromStream(value, flag));
	}

	/// <summary>
	/// Differs from Create only in reading the sequence with FromStreamOptional.
	/// </summary>
	public static CipherParameterHolder CreateHidden(CellRangeExpression value, bool flag)
	{
		return new CipherParameterHolder(Asn1Collection.FromStreamOptional(value, flag));
	}

	public Asn1Integer Ranges()
	{
		return version;
	}

	public Asn1Time Layout()
	{
		return time;
	}

	public OrderedKeyMap Style()
	{
		return map;
	}

	/// <summary>
	/// Hands back the underlying sequence rather than any of the separate parts.
	/// </summary>
	public override BinaryObject Open()
	{
		return sequence;
	}
}
