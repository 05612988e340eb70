/// <summary>
/// Writes an XML part listing the collection's entries and writes nothing at all when the
/// collection is empty. Write opens a writer for PartName on the stream and emits a standalone
/// declaration and a root element with one attribute. It then writes one child per value in
/// entries.Items through WriteEntry, closes the root and flushes. WriteEntry always writes three
/// escaped attributes and adds a media type attribute only when it is non-empty.
/// </summary>
internal sealed class EntryListWriter : RelationshipItem
{
	private EntryCollection5 entries;

	internal EntryListWriter(EntryCollection5 collection)
	{
		entries = collection;
	}

	internal override int EntryKind
	{
		get
		{
			return 99;
		}
	}

	internal override void Write(ArchiveEntryStream stream)
	{
		if (entries.GetCount() == 0)
		{
			return;
		}
		XmlStreamWriter writer = StreamHelper.CreateEntryWriter(PartName, stream, true);
		writer.WriteStandalone(true);
		writer.WriteSimpleElement(StringTable.Get(-301383372));
		writer.WriteQualifiedAttribute(null, StringTable.Get(-301380479), null, StringTable.Get(-301383400));
		foreach (FilePathInfo value in entries.Items.Values)
		{
			WriteEntry(writer, value);
		}
		writer.WriteFullEndElement();
		writer.WriteNewLineIfIndented();
		writer.Flush();
	}

	internal static void WriteEntry(XmlStreamWriter writer, FilePathInfo info)
	{
		writer.WriteSimpleElement(StringTable.Get(-301383349));
		writer.WriteEscapedAttribute(StringTable.Get(-301379807), info.rootPath);
		writer.WriteEscapedAttribute(StringTable.Get(-301381960), info.entryType);
		writer.WriteEscapedAttribute(StringTable.Get(-301383432), info.resolvedPath);
		if (!string.IsNullOrEmpty(info.mediaType))
		{
			writer.WriteEscapedAttribute(StringTable.Get(-301383528), info.mediaType);
		}
		writer.WriteFullEndElement();
	}
}
