/// <summary>
/// Holds StringPair3 values built from two strings, with typed read access and two ways to append
/// another collection.
/// </summary>
internal sealed class NamePairCollection : Aspose.Cells.CollectionBase<StringPair3>
{
    public NamePairCollection()
    {
    }

    internal void Add(string first, string second)
    {
        StringPair3 value = new StringPair3(first, second);
        InnerList.Add(value);
    }

    /// <summary>
    /// AddRange and AppendRange both pass the other collection to InnerList.AddRange and behave the
    /// same way.
    /// </summary>
    internal void AddRange(NamePairCollection other)
    {
        InnerList.AddRange(other);
    }

    [System.Runtime.CompilerServices.IndexerName("cjlx")]
    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    public StringPair3 this[int index]
    {
        get
        {
            return (StringPair3)InnerList[index];
        }
    }

    public void AppendRange(NamePairCollection other)
    {
        InnerList.AddRange(other);
    }
}
