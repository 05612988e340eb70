internal sealed partial class PairWrapper : WritableContent
{
	private readonly Key key;

	private readonly dqu value;

	/// <summary>
	/// The key is required. GetSecondKey turns the stored value back into a collection through
	/// Asn1Collection.FromObject.
	/// </summary>
	public PairWrapper(Key first, Asn1Collection second)
	{
		key = first ?? throw new System.ArgumentNullException(StringTable.xjd(-301975790));
		value = dqu.anoh((object)second);
	}

	/// <summary>
	/// Null gives null and an existing PairWrapper is returned as is. Anything else is first
	/// converted to a collection.
	/// </summary>
	public static PairWrapper FromObject(object source)
	{
		if (source == null)
		{
			return null;
		}
		if (source is PairWrapper result)
		{
			return result;
		}
		return new PairWrapper(Asn1Collection.FromObject(source));
	}

	public static PairWrapper FromSource(CellRangeExpression source, bool explicitTag)
	{
		return new PairWrapper(Asn1Collection.FromStream(source, explicitTag));
	}

	public static PairWrapper FromAlternateSource(CellRangeExpression source, bool explicitTag)
	{
		return new PairWrapper(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public Key GetFirst()
	{
		return key;
	}

	public Asn1Collection GetSecondKey()
	{
		return Asn1Collection.FromObject((object)value?.Open());
	}

	public dqu GetSecond()
	{
		return value;
	}

	/// <summary>
	/// Encodes as a two-element DER sequence, key first and then value.
	/// </summary>
	public override BinaryObject Open()
	{
		Asn1Vector vector = new Asn1Vector(2);
		vector.aguv((WritableContent)key);
		vector.agux((WritableContent)value);
		return new DerSequence(vector);
	}
}
