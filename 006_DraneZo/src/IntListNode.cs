using System.Collections.Generic;

/// <summary>
/// Holds a list of integers and writes it after a marker.
/// </summary>
internal sealed class IntListNode : MarkedItem
{
	private List<int> items;

	internal IntListNode(byte kind, List<int> values)
		: base(kind, NodeKind10.golg)
	{
		// The list is stored by reference, not copied, so the caller and this node share it.
		items = values;
	}

	internal List<int> GetItems()
	{
		List<int> result = items;
		return result;
	}

	internal override void __nedb8f75d360c8feb0eb887e6(OutputWriter writer)
	{
		WriteMarker(writer, StringDecoder2.GetString(1580434468));
		writer.cgwr(items);
	}

	public override void Dispose()
	{
		// Clear empties the shared list, which also affects the caller that passed it in.
		items.Clear();
		items = null;
	}

	internal override ResourceBase2 Clone()
	{
		// The clone gets its own copy of the list, so disposing either node leaves the other's
		// items intact.
		return new IntListNode(GetKind2(), new List<int>(items));
	}
}
