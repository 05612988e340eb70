/// <summary>
/// A SectionNode carrying a label and a value string, which Write emits as one StringTableWriter
/// entry of three named pairs.
/// </summary>
sealed class NamedValueNode : SectionNode
{
    string label;
    string value;

    public string Label()
    {
        return this.label;
    }

    public void Label(string text)
    {
        this.label = text;
    }

    public string Value()
    {
        return this.value;
    }

    public void Value(string text)
    {
        this.value = text;
    }

    public NamedValueNode(BlockContext context)
        : base(context)
    {
    }

    public override void Write(StringTableWriter writer)
    {
        // Calls AddEntry, then mow, three mov pairs (label, value and a fixed string-table pair),
        // then mox and WriteEnd, in that order; null strings are passed as they are.
        writer.AddEntry(this);
        writer.mow();
        writer.mov(StringTable.GetString2(-231357499), label);
        writer.mov(StringTable.GetString2(-231357480), value);
        writer.mov(StringTable.GetString2(-231352829), StringTable.GetString2(-231357486));
        writer.mox();
        writer.WriteEnd();
    }
}
