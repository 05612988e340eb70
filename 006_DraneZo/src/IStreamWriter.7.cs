/// <summary>
/// Writes range information raised by a sender, with an overload that also takes an index and a
/// type.
/// </summary>
internal interface IStreamWriter : IWriterBase
{
    void Write(
        object sender, IRangeInfo e);


    void WriteRange(
        object sender, int index, int type, IRangeInfo e);
}
