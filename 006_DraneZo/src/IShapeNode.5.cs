/// <summary>
/// Gives a shape node's geometry, text label and parent list.
/// </summary>
internal interface IShapeNode : IParagraphState, IPdfObject, IDocumentNode
{
    ShapeGeometry GetGeometry();
    ITextLabel GetLabel();
    INodeList3 GetParent();
}
