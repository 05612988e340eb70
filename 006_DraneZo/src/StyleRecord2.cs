/// <summary>
/// Paragraph-style record with two dimensions and an index. Both builders copy the style, margins,
/// first indent and primary amount into a new result and differ only in the result type.
/// WriteDescription emits a textual form of the record.
/// </summary>
internal sealed class StyleRecord2 : BlockNode3
{
    internal Dimension2 Primary = null;
    internal Dimension2 Secondary = null;
    internal int Index = 0;

    internal IndentedElement BuildGgb()
    {
        IndentedElement value = new IndentedElement();
        value.SetStyle(GetStyle());
        value.MarginLeft = this.MarginLeft;
        value.MarginRight = this.MarginRight;
        value.FirstIndent = this.FirstIndent;
        // Primary defaults to null, so it must be assigned before either builder runs, or a
        // NullReferenceException follows.
        value.LineSpacing = this.Primary.Amount;
        return value;
    }

    internal ColumnResult BuildUuq()
    {
        ColumnResult value = new ColumnResult();
        value.SetStyle(GetStyle());
        value.MarginLeft = this.MarginLeft;
        value.MarginRight = this.MarginRight;
        value.FirstIndent = this.FirstIndent;
        value.LineSpacing = this.Primary.Amount;
        return value;
    }

    /// <summary>
    /// Writes a prefix and then the base description. The index is added only when nonzero, and
    /// each dimension only when present with a nonzero Kind. A default record therefore writes just
    /// the prefix and the base part.
    /// </summary>
    internal override void WriteDescription(DocumentPrinter visitor)
    {
        visitor.AppendPrefixed(StringTable5.Lookup(-844991766));

        base.WriteDescription(visitor);

        if (this.Index != 0)
            visitor.AppendText(StringTable5.Lookup(-845040785)).AppendInt(this.Index).AppendText(StringTable5.Lookup(-843646867));

        if (this.Primary != null && this.Primary.Kind != 0)
        {
            visitor.AppendText(StringTable5.Lookup(-843646851));
            this.Primary.WriteTo(visitor, null);
        }

        if (this.Secondary != null && this.Secondary.Kind != 0)
        {
            visitor.AppendText(StringTable5.Lookup(-843646964));
            this.Secondary.WriteTo(visitor, null);
        }
    }
}
