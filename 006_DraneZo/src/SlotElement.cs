/// <summary>
/// A node with a fixed index and kind plus a replaceable list of ints. WriteContent prints a
/// prefixed index, then a kind-specific table string, and then the braced item list, but only for
/// the First and Second kinds. Clone builds a new element with the same index and kind and the same
/// list instance.
/// </summary>
internal sealed class SlotElement : ElementBase14
{
	private readonly int slotIndex;

	private readonly SlotKind slotKind;

	private System.Collections.Generic.List<int> slotItems;

	internal SlotElement(int index, SlotKind kind)
		: base(NodeKind9.Slot)
	{
		slotIndex = index;
		slotKind = kind;
	}

	internal int GetSlotIndex()
	{
		return slotIndex;
	}

	internal SlotKind GetSlotKind()
	{
		return slotKind;
	}

	internal System.Collections.Generic.List<int> GetSlotItems()
	{
		return slotItems;
	}

	internal void SetSlotItems(System.Collections.Generic.List<int> items)
	{
		slotItems = items;
	}

	internal override void WriteContent(DocumentPrinter printer)
	{
		printer.AppendPrefixed(StringTable5.Lookup(-843645142)).AppendInt(slotIndex);
		// Any SlotKind value other than these four adds no text here.
		switch (slotKind)
		{
		case SlotKind.First:
			printer.AppendText(StringTable5.Lookup(-843644987));
			break;
		case SlotKind.Second:
			printer.AppendText(StringTable5.Lookup(-843644983));
			break;
		case SlotKind.Third:
			printer.AppendText(StringTable5.Lookup(-843644964));
			break;
		case SlotKind.Fourth:
			printer.AppendText(StringTable5.Lookup(-843644960));
			break;
		}
		if (slotKind == SlotKind.First || slotKind == SlotKind.Second)
		{
			printer.WriteBracedList(slotItems);
		}
	}

	internal override Node2 Clone()
	{
		SlotElement copy = new SlotElement(slotIndex, slotKind);
		// The list reference is shared, not copied, so later edits to it show in both the original
		// and the clone.
		copy.SetSlotItems(slotItems);
		return copy;
	}
}
