/// <summary>
/// Holds a container, a long timestamp and a label with get/set pairs; the container starts as a
/// fresh ContainerItem2, the label as null, the timestamp as 0.
/// </summary>
internal sealed class NameRecord
{
	private ContainerItem2 container;

	private long timestamp;

	private string label;

	public NameRecord()
	{
		container = new ContainerItem2();
	}

	public ContainerItem2 GetContainer()
	{
		return container;
	}

	public void SetContainer(ContainerItem2 value)
	{
		container = value;
	}

	public long GetTimestamp()
	{
		return timestamp;
	}

	public void SetTimestamp(long value)
	{
		timestamp = value;
	}

	public string GetLabel()
	{
		return label;
	}

	public void SetLabel(string value)
	{
		label = value;
	}
}
