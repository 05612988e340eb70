/// <summary>
/// Apply opens an XML entry writer on the stream, lets the subclass write its content, then
/// flushes.
/// </summary>
internal abstract class PartWriterBase : RelationshipItem
{
	[BoolFlag(true)]
	internal abstract void WriteContent(XmlStreamWriter writer);

	protected PartWriterBase()
	{
	}

	internal override void Apply(ArchiveEntryStream stream)
	{
		XmlStreamWriter writer = StreamHelper.CreateEntryWriter(data, stream, true);
		WriteContent(writer);
		writer.Flush();
	}
}
