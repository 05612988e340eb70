/// <summary>
/// Writes an inline node named "n" whose three value renderers are emitted as children in first,
/// second, third order. Instances come only from the static Create factory because the constructor
/// is private. HasHexFlag renders the second value and reports whether its first character is 'x'
/// or 'X', so that render must not be empty.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.Inline)]
internal sealed class DisplayLabelItem : TreeNode18
{
    private readonly ValueRenderer third;
    private readonly ValueRenderer second;
    private readonly ValueRenderer first;
    private DisplayLabelItem(Exporter owner, ValueRenderer first, ValueRenderer second, ValueRenderer third) : base(owner)
    {
        this.first = first;
        this.second = second;
        this.third = third;
    }
    internal override string GetNodeName()
    {
        return "n";
    }
    internal static DisplayLabelItem Create(Exporter owner, ValueRenderer first, ValueRenderer second, ValueRenderer third)
    {
        return new DisplayLabelItem(owner, first, second, third);
    }
    protected override void WriteChildren(NotifyingTextWriter writer)
    {
        first.WriteTo(writer);
        second.WriteTo(writer);
        third.WriteTo(writer);
    }
    public bool HasHexFlag()
    {
        char c = second.Render()[0];
        return c == 'x' || c == 'X';
    }
}
