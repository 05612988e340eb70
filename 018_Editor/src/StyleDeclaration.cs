/// <summary>
/// Layout node whose ToString result is looked up in the string table by a fixed key.
/// </summary>
internal sealed class StyleDeclaration : LayoutNode
{
    internal StyleDeclaration(DocumentContext context, LayoutNode parent) : base(context, parent)
    {
    }

    public override string ToString()
    {
        return StringTable.Lookup(2080315420);
    }
}
