using System.Diagnostics.CodeAnalysis;
using Aspose;

internal sealed class DescribedNode : ContentNode2
{
    public override string ToString()
    {
        return string.Format(StringTable.Lookup(2080315516), eaa(), jpy() ? string.Empty : StringTable.Lookup(2080146305));
    }

    internal DescribedNode(DocumentContext context, LayoutNode parent, string text, bool flag)
        : base(context, parent, text, flag)
    {
    }
}
