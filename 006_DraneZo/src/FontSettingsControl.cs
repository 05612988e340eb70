/// <summary>
/// Text element whose EmitEnd makes sure the dviv collection holds a font-family matcher and a size
/// field, taken from property text or from MarkupLoader defaults, and marks every entry active.
/// EmitBegin then builds a font from those two entries to measure the width of Tag into X, and sets
/// Y to twice the size.
/// </summary>
internal sealed class FontSettingsControl : TextContext
{
    public override string ElementName()
    {
        return StringDecoder2.GetString(1580693739);
    }

    public override void EmitEnd()
    {
        LoadBindings(this);
        // Entries already present are kept. When no font property text is found,
        // MarkupLoader.DefaultName is used both as the matcher's input and as its eqwe.
        if (!dviv.Contains(StringDecoder2.GetString(1580726268)))
        {
            string fontText = MarkupLoader.GetPropertyText(this, StringDecoder2.GetString(1580726268));
            if (!UtilityHelpers.HasLength(fontText))
            {
                FontFamilyMatcher matcher = new FontFamilyMatcher(MarkupLoader.DefaultName, this);
                matcher.eqwe = MarkupLoader.DefaultName;
                dviv.Add(StringDecoder2.GetString(1580726268), matcher);
            }
            else
            {
                FontFamilyMatcher matcher = new FontFamilyMatcher(fontText, this);
                matcher.eqwe = fontText;
                dviv.Add(StringDecoder2.GetString(1580726268), matcher);
            }
        }
        if (!dviv.Contains(StringDecoder2.GetString(1580726158)))
        {
            string sizeText = MarkupLoader.GetPropertyText(this, StringDecoder2.GetString(1580726158));
            if (!UtilityHelpers.HasLength(sizeText))
            {
                // Without size text, the default MarkupLoader.fmye is converted to a string, so
                // that both branches store text in eqwe.
                FormulaField2 field = new FormulaField2(System.Convert.ToString(MarkupLoader.fmye), this);
                field.eqwe = System.Convert.ToString(MarkupLoader.fmye);
                dviv.Add(StringDecoder2.GetString(1580726158), field);
            }
            else
            {
                FormulaField2 field = new FormulaField2(sizeText, this);
                field.eqwe = sizeText;
                dviv.Add(StringDecoder2.GetString(1580726158), field);
            }
        }
        foreach (System.Collections.DictionaryEntry item in dviv)
        {
            (item.Value as ModelBase).isActive = true;
        }
    }

    public override void __n50b323796cabb963a867b9cc(LayoutNode6 value)
    {
        Painter = value;
    }

    public override void EmitBegin(LayoutNode6 value)
    {
        // Both keyed entries must already exist, as EmitEnd ensures, and the size text must
        // convert to an integer. For example, "12" gives a 12-point measuring font and a Y of 24.
        ApplyEntries(this, Painter);
        // The measuring font is disposed as soon as the width has been taken.
        using (System.Drawing.Font measureFont = new System.Drawing.Font((dviv[StringDecoder2.GetString(1580726268)] as FontFamilyMatcher).eqwe, (float)System.Convert.ToInt32((dviv[StringDecoder2.GetString(1580726158)] as FormulaField2).eqwe)))
        {
            X = MarkupLoader.MeasureTextWidth(Tag, System.Convert.ToInt32((dviv[StringDecoder2.GetString(1580726158)] as FormulaField2).eqwe), measureFont);
        }
        Y = System.Convert.ToInt32((dviv[StringDecoder2.GetString(1580726158)] as FormulaField2).eqwe) * 2;
    }
}
