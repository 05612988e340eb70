[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Text)]
internal sealed partial class ExpressionNode4 : TextOperatorBase
{
    internal override string GetNodeName() { return StringDecoder2.GetString(1580268235); }
    /// <summary>
    /// Factory that passes its arguments straight to the constructor.
    /// </summary>
    internal static ExpressionNode4 Create(Exporter exporter, TextBuffer buffer, IndexRange range) { return new ExpressionNode4(exporter, buffer, range); }
    /// <summary>
    /// Double dispatch: the visitor is sent to its annotation handler with this node.
    /// </summary>
    public override void AcceptVisitor(NodeVisitor7 visitor) { visitor.VisitAnnotation(this); }
}
