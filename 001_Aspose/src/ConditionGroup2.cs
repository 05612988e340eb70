/// <summary>
/// Wraps an ASN.1 collection that Open returns as is: a DER sequence of one or more algorithm
/// identifiers, or a collection taken from another object or a source. FromObject maps null to
/// null, returns an existing instance unchanged and converts anything else through
/// Asn1Collection.FromObject; the two FromSource methods differ only in calling FromStream or
/// FromStreamOptional.
/// </summary>
internal sealed class ConditionGroup2 : WritableContent
{
	private readonly Asn1Collection collection;

	private ConditionGroup2(Asn1Collection items)
	{
		collection = items;
	}

	public ConditionGroup2(AlgorithmIdentifier2 identifier)
	{
		collection = new DerSequence(identifier);
	}

	public ConditionGroup2(params AlgorithmIdentifier2[] identifiers)
	{
		collection = new DerSequence(identifiers);
	}

	public static ConditionGroup2 FromObject(object value)
	{
		if (value == null)
		{
			return null;
		}
		ConditionGroup2 group = value as ConditionGroup2;
		if (group != null)
		{
			return group;
		}
		return new ConditionGroup2(Asn1Collection.FromObject(value));
	}

	public static ConditionGroup2 FromSource(CellRangeExpression source, bool explicitTag)
	{
		return new ConditionGroup2(Asn1Collection.FromStream(source, explicitTag));
	}

	public static ConditionGroup2 FromSourceNegated(CellRangeExpression source, bool explicitTag)
	{
		return new ConditionGroup2(Asn1Collection.FromStreamOptional(source, explicitTag));
	}

	public override BinaryObject Open()
	{
		return collection;
	}
}
