/*
 * Builds a block-scoped GroupCollection2 element that writes its children between an optional
 * prefix renderer and an optional suffix renderer, and that can flatten its children into one
 * string. Instances come only from the Create factories, which pass null for any renderer left
 * out. WriteChildren writes the prefix, then the children, then the suffix, and skips a renderer
 * that is null. ToPlainText walks siblings from FirstChild, turns each kind of node into text its
 * own way, and builds the result in a pooled StringBuilder.
 */
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Scope(ElementKind.Block)]
internal sealed class FlatTextBuilder : GroupCollection2
{
    private readonly ValueRenderer suffix;

    private readonly ValueRenderer prefix;

    private FlatTextBuilder(Exporter exporter, ValueRenderer prefix, ValueRenderer suffix)
        : base(exporter)
    {
        this.prefix = prefix;
        this.suffix = suffix;
    }

    [SpecialName]
    internal override string GetNodeName()
    {
        return StringDecoder2.GetString(1580269454);
    }

    internal static FlatTextBuilder Create5(Exporter exporter)
    {
        // Neither prefix nor suffix is set, so only the children are written.
        return Create(exporter, null, null);
    }

    internal static FlatTextBuilder Create(Exporter exporter, ValueRenderer prefix)
    {
        return Create(exporter, prefix, null);
    }

    internal static FlatTextBuilder Create(Exporter exporter, ValueRenderer prefix, ValueRenderer suffix)
    {
        return new FlatTextBuilder(exporter, prefix, suffix);
    }

    public override void Accept(NodeVisitor7 visitor)
    {
        visitor.VisitElement(this);
    }

    protected override void WriteChildren(NotifyingTextWriter writer)
    {
        if (prefix != null)
        {
            prefix.WriteTo(writer);
        }
        GetChildren().WriteTo(writer);
        if (suffix != null)
        {
            suffix.WriteTo(writer);
        }
    }

    public string ToPlainText()
    {
        System.Text.StringBuilder stringBuilder = StringBuilderPool.Rent();
        // Walks the direct children only, following NextSibling until it returns null; nested
        // nodes are reached only through each child's own text.
        TreeNode18 node = FirstChild();
        while (node != null)
        {
            FormulaNode formula = node as FormulaNode;
            if (formula != null)
            {
                // Formula text is passed through SanitizeFileName before it is appended, while
                // text elements add their formatted value unchanged.
                stringBuilder.Append(TextExtensions3.SanitizeFileName(formula.BuildText()));
            }
            else if (node is TextElement textElement)
            {
                stringBuilder.Append(textElement.GetFormattedValue());
            }
            else
            {
                // Any other node goes through Append(object), which appends its ToString result.
                stringBuilder.Append(node);
            }

            node = node.NextSibling();
        }

        // The string is taken before the builder goes back to the pool, so the builder is not read
        // after Return.
        string result = stringBuilder.ToString();
        StringBuilderPool.Return(stringBuilder);
        return result;
    }
}
