/// <summary>
/// Holds an index, a label and an owning NameEntry2, each read and written through plain get and
/// set methods with no checks.
/// </summary>
internal sealed class ValueSlot
{
	private int index;

	private string label;

	private NameEntry2 owner;

	public ValueSlot()
	{
	}

	internal int GetIndex()
	{
		return index;
	}

	internal void SetIndex(int value)
	{
		index = value;
	}

	internal string GetLabel()
	{
		return label;
	}

	internal void SetLabel(string value)
	{
		label = value;
	}

	internal NameEntry2 GetOwner()
	{
		return owner;
	}

	internal void SetOwner(NameEntry2 value)
	{
		owner = value;
	}
}
