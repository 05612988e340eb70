/// <summary>
/// Holds a settable opcode lookup source, reports whether it is empty, and builds work items and
/// entries from a reader.
/// </summary>
internal interface IRangeSource
{
    IOpcodeLookup GetSource();

    void SetSource(IOpcodeLookup source);

    bool IsEmpty();

    WorkItem Slice(IReaderWriter reader);

    nbc CreateEntry(IReaderWriter reader, OpcodeEntry entry);

    WorkItem CreateWorkItem();
}
