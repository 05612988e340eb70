internal sealed partial class TagValue : TagValueBase
{
    /// <summary>
    /// Index kind records only the integer index.
    /// </summary>
    internal static TagValue Create(string name, int index)
    {
        TagValue value = new TagValue(name, TagValueKind.Index);
        value.SetValue(index);
        return value;
    }

    /// <summary>
    /// EntryIndex kind stores both the index and the archive header through separate SetValue
    /// overloads.
    /// </summary>
    internal static TagValue Create(string name, ArchiveEntryHeader header, int index)
    {
        TagValue value = new TagValue(name, TagValueKind.EntryIndex);
        value.SetValue(index);
        value.SetValue(header);
        return value;
    }

    /// <summary>
    /// Name kind sets no value beyond the name.
    /// </summary>
    internal static TagValue Create(string name)
    {
        return new TagValue(name, TagValueKind.Name);
    }

    /// <summary>
    /// EntryRange kind stores the header and offset through SetValue and the length through
    /// SetLength.
    /// </summary>
    internal static TagValue Create(string name, ArchiveEntryHeader header, long offset, long length)
    {
        TagValue value = new TagValue(name, TagValueKind.EntryRange);
        value.SetValue(header);
        value.SetValue(offset);
        value.SetLength(length);
        return value;
    }

    /// <summary>
    /// Text kind passes the text where the other factories pass a name.
    /// </summary>
    internal static TagValue FromText(string text)
    {
        return new TagValue(text, TagValueKind.Text);
    }
}
