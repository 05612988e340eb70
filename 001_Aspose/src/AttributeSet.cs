/// <summary>
/// Wraps an ASN.1 collection of ExtraItem entries so it can be written as WritableContent. The
/// public constructors build a DerSequence, the Parse methods adopt an existing collection, and
/// Open hands back that stored collection as it is.
/// </summary>
internal sealed class AttributeSet: WritableContent
{
	private readonly Asn1Collection attributes;

	private AttributeSet(Asn1Collection attributes)
	{
		this.attributes = attributes;
	}

	public AttributeSet(ExtraItem attribute)
	{
		this.attributes = new DerSequence(attribute);
	}

	public AttributeSet(params ExtraItem[] attributes)
	{
		// Array covariance lets the ExtraItem array be passed as WritableContent[] without copying
		// it.
		WritableContent[] objs = attributes;
		this.attributes = new DerSequence(objs);
	}

	public static AttributeSet Parse(object obj)
	{
		if (obj == null)
		{
			return null;
		}
		if (obj is AttributeSet result)
		{
			return result;
		}
		return new AttributeSet(Asn1Collection.FromObject(obj));
	}

	public static AttributeSet Parse(CellRangeExpression expression, bool isExplicit)
	{
		return new AttributeSet(Asn1Collection.FromStream(expression, isExplicit));
	}

	public static AttributeSet ParseTagged(CellRangeExpression expression, bool isExplicit)
	{
		return new AttributeSet(Asn1Collection.FromStreamOptional(expression, isExplicit));
	}

	public override BinaryObject Open()
	{
		return this.attributes;
	}
}
