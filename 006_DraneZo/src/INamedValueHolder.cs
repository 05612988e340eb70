/// <summary>
/// Node link that carries a mutable label and a mutable node payload.
/// </summary>
internal interface INamedValueHolder : INodeLink
{
    string GetLabel();
    void SetLabel(string label);
    NodePayload GetPayload();
    void SetPayload(NodePayload payload);
}
