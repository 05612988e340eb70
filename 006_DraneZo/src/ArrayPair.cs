/// <summary>
/// Holds one or two ASN.1 elements as a pair. The single-element constructor accepts only one or
/// two children and otherwise throws ErrorCodeException with the count. ToPdfArray rebuilds a
/// Sequence holding the first element, then the second if present.
/// </summary>
internal sealed class ArrayPair
{
	internal readonly AsnElement FirstElement;

	internal readonly AsnElement SecondElement;

	internal ArrayPair(AsnElement element)
	{
		if (element.GetChildCount() < 1L || element.GetChildCount() > 2L)
		{
			throw new ErrorCodeException(string.Format(StringDecoder2.GetString(1581078283), element.GetChildCount()));
		}
		this.FirstElement = element[0];
		if (element.GetChildCount() > 1L)
		{
			this.SecondElement = element[1];
		}
	}

	internal ArrayPair(AsnElement first, AsnElement second)
	{
		this.FirstElement = first;
		this.SecondElement = second;
	}

	internal AsnElement ToPdfArray()
	{
		AsnElement asnElement = new AsnElement(Asn1Tag.Sequence);
		asnElement.AddChild(this.FirstElement);
		if (this.SecondElement != null)
		{
			asnElement.AddChild(this.SecondElement);
		}
		return asnElement;
	}
}
