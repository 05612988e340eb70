/// <summary>
/// ContentEventArgs record that adds an item count and a text label to the base's reference ID,
/// owner code, source and offsets. The factory methods differ in the owner code given to the base
/// and in which base setters they call. Only the main constructor sets itemCount, so every other
/// path leaves it at 0.
/// </summary>
internal sealed class RecordEntry3 : ContentEventArgs
{
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private int itemCount;
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] private string label;

    /// <summary>
    /// The ActiveX flag chooses owner code 17 or 18, and start is stored through SetIndex.
    /// </summary>
    internal RecordEntry3(string referenceId, bool isActiveX, int start, int count, ContentSource stream, string oleObjectString) : base(referenceId, (Document2)(isActiveX ? 17 : 18))
    {
        SetIndex(start);
        SetSource(stream);

        itemCount = count;
        label = oleObjectString;
    }
    internal RecordEntry3(string referenceId, Document2 foreignType) : base(referenceId, foreignType)
    {
    }
    internal RecordEntry3()
    {
    }

    /// <summary>
    /// Uses owner code 17, the same as the ActiveX case of the main constructor.
    /// </summary>
    internal static RecordEntry3 CreateFileRecord(string inValue, ContentSource source, string outString)
    {
        RecordEntry3 fd = new RecordEntry3();
        fd.SetName(inValue);
        fd.SetOwner((Document2)17);
        fd.SetSource(source);
        fd.label = outString;
        return fd;
    }

    internal static RecordEntry3 CreateLinkRecord(string name, ContentSource stream, string text)
    {
        RecordEntry3 record = new RecordEntry3();
        record.SetName(name);
        record.SetOwner((Document2)19);
        record.SetSource(stream);
        record.label = text;
        return record;
    }

    /// <summary>
    /// Owner code 18 matches the non-ActiveX case of the main constructor.
    /// </summary>
    internal static RecordEntry3 CreateFolderRecord(string name, ContentSource stream, string text)
    {
        RecordEntry3 record = new RecordEntry3();
        record.SetName(name);
        record.SetOwner((Document2)18);
        record.SetSource(stream);
        record.label = text;
        return record;
    }

    internal static RecordEntry3 CreateNamedRecord(string name, string text)
    {
        RecordEntry3 record = new RecordEntry3(name, (Document2)21);
        record.label = text;
        return record;
    }

    internal static RecordEntry3 CreateTextRecord(string name, string text)
    {
        RecordEntry3 record = new RecordEntry3(name, (Document2)22);
        record.label = text;
        return record;
    }

    /// <summary>
    /// Stores a start and end offset on the base instead of a label, so GetLabel returns null for
    /// these records.
    /// </summary>
    internal static RecordEntry3 CreateSizedRecord(string name, ContentSource stream, long start, long count)
    {
        RecordEntry3 record = new RecordEntry3(name, (Document2)20);
        record.SetName(name);
        record.SetSource(stream);
        record.SetStartOffset(start);
        record.SetEndOffset(count);
        return record;
    }

    public int GetItemCount()
    {
        return itemCount;
    }

    public string GetLabel()
    {
        return label;
    }
}
