/*
 * Reads a list of descriptor entries preceded by their 16-bit count. The count and entries have
 * public getters, but only ReadBody fills them, through the private setters.
 */
using System;

internal sealed class CountedItemList : BinaryObject
{
	private ushort entryCount;
	private MetadataDescriptorSource[] entries;

	public static readonly Guid ClassIdentifier = new Guid(StringTable.GetTagName(-510351636));

	public override Guid ClassId()
	{
		return ClassIdentifier;
	}

	public ushort GetEntryCount()
	{
		return this.entryCount;
	}

	private void SetEntryCount(ushort value)
	{
		this.entryCount = value;
	}

	public MetadataDescriptorSource[] GetEntries()
	{
		return this.entries;
	}

	private void SetEntries(MetadataDescriptorSource[] value)
	{
		this.entries = value;
	}

	protected override void ReadBody(BinaryStreamReader reader)
	{
		this.SetEntryCount(reader.ReadUInt16());
		// The array is sized from the count just read, so a count of zero yields an empty array
		// rather than null.
		MetadataDescriptorSource[] items = new MetadataDescriptorSource[this.GetEntryCount()];
		for (int i = 0; i < items.Length; i++)
		{
			items[i] = MetadataDescriptorSource.Read(reader);
		}

		this.SetEntries(items);
	}
}
