/// <summary>
/// Writes match input addressed by integer index or by name.
/// </summary>
internal interface IRecordWriter2
{
    void Write(int index, IMatchInput input);
    void Write(string name, IMatchInput input);
}
