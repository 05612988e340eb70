/// <summary>
/// Document node exposing a ule color, string text and an INodeList layout.
/// </summary>
internal interface IMeasuredElement : IMutableNode, IPdfNode, IDocumentNode
{
    ule GetColor();
    IStringValue GetText();
    INodeList GetLayout3();
}
