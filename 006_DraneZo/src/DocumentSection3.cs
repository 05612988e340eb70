/*
 * Represents a section node that holds six parts, built only through Create, and writes them
 * around its child nodes in a fixed order. Visitors reach it through their layer callback.
 * RenderToString walks the node steps backwards and collects text from formula, visitable-element
 * and text-operator nodes only.
 */
using System.IO;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Section)]
internal sealed class DocumentSection3 : RenderProcessorBase
{
    private readonly ValueRenderer primary;

    private readonly ValueRenderer leading;

    private readonly ValueRenderer trailing;

    private readonly ValueRenderer secondary;

    private readonly NodeChain layout;

    private readonly FlatTextBuilder style;

    /// <summary>
    /// The constructor is private, so Create is the only way to build an instance; its parameter
    /// order differs from the order in which the parts are written.
    /// </summary>
    private DocumentSection3(Exporter exporter, ValueRenderer leading, ValueRenderer primary, ValueRenderer secondary, NodeChain layout, FlatTextBuilder style, ValueRenderer trailing)
        : base(exporter)
    {
        this.leading = leading;
        this.primary = primary;
        this.secondary = secondary;
        this.layout = layout;
        this.style = style;
        this.trailing = trailing;
    }

    internal override string GetNodeName()
    {
        return StringDecoder2.DecodeString(1580269439);
    }

    internal static DocumentSection3 Create(Exporter exporter, ValueRenderer leading, ValueRenderer primary, ValueRenderer secondary, NodeChain layout, FlatTextBuilder style, ValueRenderer trailing)
    {
        return new DocumentSection3(exporter, leading, primary, secondary, layout, style, trailing);
    }

    /// <summary>
    /// Routes to VisitLayer, so visitors handle this section through their layer callback.
    /// </summary>
    public override void Accept(NodeVisitor7 visitor)
    {
        visitor.VisitLayer(this);
    }

    /// <summary>
    /// The call order defines the output: the leading part comes before the children and the
    /// trailing part comes last, so reordering these calls changes the written text.
    /// </summary>
    protected override void WriteChildren(NotifyingTextWriter writer)
    {
        leading.WriteTo(writer);
        GetChildren().WriteTo(writer);
        primary.WriteTo(writer);
        secondary.WriteTo(writer);
        layout.WriteTo(writer);
        style.WriteTo(writer);
        trailing.WriteTo(writer);
    }

    public NodeChain GetLayout()
    {
        return layout;
    }

    public FlatTextBuilder GetStyle()
    {
        return style;
    }

    /// <summary>
    /// MovePrevious steps backwards until it returns null, and nodes of other types are skipped.
    /// The using block disposes the enumerator even if a write throws.
    /// </summary>
    public string RenderToString()
    {
        using (StepEnumerator enumerator = new StepEnumerator(this, ValueProvider.Default))
        {
            TextWriter writer = new StringWriter();
            TreeNode18 node;
            while ((node = enumerator.MovePrevious()) != null)
            {
                if (node is FormulaNode || node is VisitableElement || node is TextOperatorBase)
                {
                    node.WriteTo(writer);
                }
            }
            return writer.ToString();
        }
    }
}
