/// <summary>
/// Holds a changeable unsigned slot number and exposes it as text. GetName returns its decimal
/// string, GetForms returns one name/value pair carrying it, and GetImages returns an empty array.
/// </summary>
internal sealed class SlotValue : IResourceTables, INameProvider2
{
	private uint slot;

	internal SlotValue(uint slot)
	{
		this.slot = slot;
	}

	internal uint GetSlot()
	{
		return slot;
	}

	internal void SetSlot(uint value)
	{
		slot = value;
	}

	public Dependency[] GetImages()
	{
		return new Dependency[0];
	}

	public NameValue[] GetForms()
	{
		return new NameValue[1]
		{
			new NameValue(StringTable2.GetString(936642574), slot.ToString())
		};
	}

	public string GetName()
	{
		return slot.ToString();
	}
}
