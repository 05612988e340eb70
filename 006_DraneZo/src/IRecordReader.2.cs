/// <summary>
/// Reads a record's flags, offset, length, tag, count, capacity and an IDescribed table.
/// </summary>
internal interface IRecordReader
{
    short GetFlags();

    int GetOffset();

    int GetLength();

    string GetTag();

    int GetCount();

    int GetCapacity();

    IDescribed GetTable();
}
