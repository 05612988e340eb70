/// <summary>
/// Converts between an ASN.1 SEQUENCE and a pair made of a required NodeArguments and an optional
/// Attribute2.
/// </summary>
internal sealed class PairSequence
{
	public readonly NodeArguments firstItem;
	public readonly Attribute2 secondItem;

	internal PairSequence(AsnElement sequence)
	{
		// Missing children leave the matching field null.
		if (sequence.GetChildCount() > 0L)
		{
			firstItem = new NodeArguments(sequence[0]);
		}
		if (sequence.GetChildCount() > 1L)
		{
			secondItem = new Attribute2(sequence[1]);
		}
	}

	internal PairSequence(NodeArguments first, Attribute2 second)
	{
		firstItem = first;
		secondItem = second;
	}

	internal AsnElement ToSequence()
	{
		AsnElement dn = new AsnElement(Asn1Tag.Sequence);
		// firstItem must be non-null here; only secondItem may be left out.
		dn.AddChild(firstItem.Build());
		if (secondItem != null)
		{
			dn.AddChild(secondItem);
		}
		return dn;
	}
}
