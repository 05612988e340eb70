/*
 * A tree element that writes its children between optional leading and trailing renderers and can
 * also flatten them into plain text. Instances come only from the Create factories, which leave a
 * renderer null when it is not supplied. WriteChildren skips any null renderer. ToText walks the
 * direct children in sibling order: formula nodes use BuildText, text elements use GetLabel, and
 * any other node uses its string form. The text is built in a pooled StringBuilder.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Text;

[ComVisible(true)]
[Scope(ElementKind.Internal)]
internal sealed class NodeChain : GroupCollection2
{
    private readonly ValueRenderer trailing;
    private readonly ValueRenderer leading;

    private NodeChain(Exporter exporter, ValueRenderer leadingRenderer, ValueRenderer trailingRenderer)
        : base(exporter)
    {      
        leading = leadingRenderer;
        trailing = trailingRenderer;
    }

    [SpecialName]
    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580269366);
    }

    /// <summary>
    /// Creates a chain with neither renderer, so its output is only the children.
    /// </summary>
    internal static NodeChain Create3(Exporter exporter)
    {
        NodeChain chain = Create(exporter, null, null);
        return chain;
    }

    internal static NodeChain Create(Exporter exporter, ValueRenderer leadingRenderer)
    {
        NodeChain chain = Create(exporter, leadingRenderer, null);
        return chain;
    }

    internal static NodeChain Create(Exporter exporter, ValueRenderer leadingRenderer, ValueRenderer trailingRenderer)
    {
        NodeChain chain = new NodeChain(exporter, leadingRenderer, trailingRenderer);
        return chain;
    }

    public override void Accept(NodeVisitor7 visitor)
    {
        visitor.VisitElement(this);
    }

    protected override void WriteChildren(NotifyingTextWriter writer)
    {
        if (leading != null)
            leading.WriteTo(writer);
        GetChildren().WriteTo(writer);
        if (trailing != null)
            trailing.WriteTo(writer);
    }

    public string ToText()
    {
        StringBuilder stringBuilder = StringBuilderPool.Rent();

        TreeNode18 node;
        for (node = FirstChild(); node != null; node = node.NextSibling())
        {
            FormulaNode formula = node as FormulaNode;
            if (formula != null)
            {
                stringBuilder.Append(formula.BuildText());
                continue;
            }

            TextElement element = node as TextElement;
            if (element != null)
                stringBuilder.Append(element.GetLabel());
            else
                stringBuilder.Append((object)node);
        }

        // The text is captured before the builder goes back to the pool, so nothing reads the
        // builder after it is returned.
        string result = stringBuilder.ToString();

        StringBuilderPool.Return(stringBuilder);

        return result;
    }
}
