/// <summary>
/// Stream source that also reports a node name.
/// </summary>
internal interface INamedNode : IStreamSource2
{
    string GetNodeName();
}
