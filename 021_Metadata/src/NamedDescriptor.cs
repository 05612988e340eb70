/*
 * An element record, given a reader, offset, length and extra value, that carries a name fixed at
 * construction and exposed through GetName.
 */
using GalnoRas.Metadata.Common.Encodings;

internal sealed class NamedDescriptor : ElementInfo
{
	private string name;

	internal NamedDescriptor(string name, BlockReader reader, long offset, int length, int extra)
		: base(reader, offset, length, extra)
	{
		SetName(name);
	}

	public string GetName()
	{
		return name;
	}

	private void SetName(string name)
	{
		this.name = name;
	}
}
