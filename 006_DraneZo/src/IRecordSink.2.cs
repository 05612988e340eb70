/// <summary>
/// Accepts match-offset input addressed by integer index or by name.
/// </summary>
internal interface IRecordSink
{
    void Accept(int index, IMatchOffsetInput input);
    void Accept(string name, IMatchOffsetInput input);
}
