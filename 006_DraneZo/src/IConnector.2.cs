/// <summary>
/// Connect takes a flag and an IEwzTransformer and returns a QueryNode.
/// </summary>
internal interface IConnector
{
    QueryNode Connect(bool p0, IEwzTransformer p1);
}
