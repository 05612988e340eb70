/// <summary>
/// Wraps a list of FilterParameters in a primary ASN.1 sequence, in input order. A second sequence
/// is created empty, and the getters rebuild wrapper objects from the elements each time they are
/// called.
/// </summary>
internal sealed class ItemLists
{
	private readonly AsnElement primary;

	private readonly AsnElement secondary;

	internal ItemLists(FilterParameters[] items)
	{
		primary = new AsnElement(Asn1Tag.Sequence);
		secondary = new AsnElement(Asn1Tag.Sequence);
		for (int i = 0; i != items.Length; i++)
		{
			// Each item is stored in its converted form, so GetPrimary returns new
			// FilterParameters built from these elements, not the objects passed in.
			primary.AddChild(items[i].ToPdfObject());
		}
	}

	internal FilterParameters[] GetPrimary()
	{
		if (primary == null)
		{
			return null;
		}
		FilterParameters[] array = new FilterParameters[primary.GetChildCount()];
		for (int i = 0; i != primary.GetChildCount(); i++)
		{
			array[i] = new FilterParameters(primary[i]);
		}
		return array;
	}

	internal ArrayPair[] GetSecondary()
	{
		if (secondary == null)
		{
			return null;
		}
		ArrayPair[] array = new ArrayPair[secondary.GetChildCount()];
		for (int i = 0; i != secondary.GetChildCount(); i++)
		{
			array[i] = new ArrayPair(secondary[i]);
		}
		return array;
	}

	internal AsnElement CopySecondary()
	{
		// Returns a new constructed sequence whose single child is the secondary sequence.
		AsnElement asnElement = new AsnElement(Asn1Tag.ConstructedSequence);
		if (secondary != null)
		{
			asnElement.AddChild(secondary);
		}
		return asnElement;
	}
}
