/// <summary>
/// Tree node that carries an integer ordinal beside the parent and optional level passed to
/// NodeBase6, and formats itself for display.
/// </summary>
internal class LabeledValue : NodeBase6
{
    private int ordinal;

    public int GetOrdinal()
    {
        int result = ordinal;
        return result;
    }

    public override bool HasChildren()
    {
        // Reports true whenever a parent is set, independent of any child count.
        bool result = (GetParent() != null);
        return result;
    }

    public LabeledValue(ILayoutNode2 parent, int ordinal)
        : base(parent)
    {
        this.ordinal = ordinal;
    }

    public LabeledValue(ILayoutNode2 parent, int ordinal, int level)
        : base(parent, level)
    {
        this.ordinal = ordinal;
    }

    public override string ToString()
    {
        // With index 3, ordinal 5 and display name x, the result is Length=3(index:5, qty: x).
        System.Text.StringBuilder stringBuilder = new System.Text.StringBuilder("Length=");

        stringBuilder.Append(GetIndex()).Append('(');

        stringBuilder.Append("index:");
        stringBuilder.Append(GetOrdinal());

        stringBuilder.Append(", qty: ").Append(GetDisplayName()).Append(')');

        string text = stringBuilder.ToString();
        return text;
    }
}
