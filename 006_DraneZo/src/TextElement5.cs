/// <summary>
/// Text block that measures its runs, sets each run's height from its measured size, and adds a
/// fixed Spacing between lines when computing its total extent; it can also push one colour onto
/// every run.
/// </summary>
internal sealed class TextElement5 : BoxProvider
{
    public TextElement5(float a, Margins3 b, float c, MeasureContext d) : base(a, b, d)
    {
        Spacing = c;
    }
    public void ApplyToNamedChildren(string a)
    {
        // The factory splits the text into runs for this block, and each run goes through
        // MeasureItem so that its height is set.
        TextRun3[] b = MeasureContext.GetFactory().CreateRuns(a, this);
        foreach (var bx in b)
        {
            MeasureItem(bx);
        }
    }
    public override float GetExtent()
    {
        // Spacing goes only between lines: for 3 lines with Spacing 2 the base extent gains 2 × 2
        // = 4, and an empty block reports 0.
        if (GetCount() > 0)
        {
            float b = base.GetExtent();
            int e = GetCount() - 1;
            float f = e * Spacing;
            return b + f;
        }
        return 0.0f;
    }
    public override AnnotationBase MeasureItem(AnnotationBase a)
    {
        AnnotationBase b = base.MeasureItem(a);
        System.Drawing.SizeF d = b.MeasuredSize();
        b.SetHeight(d.Height);
        return b;
    }
    public override BoxProvider Clone()
    {
        // The copy keeps width, margins, spacing, context, options and format, but no runs are
        // copied.
        TextElement5 a = new TextElement5(Width, GetMargins(), Spacing, MeasureContext);
        a.SetOptions(GetOptions());
        a.SetFormat(GetFormat());
        return a;
    }
    protected override float GetItemExtent(AnnotationBase a)
    {
        return a.MeasuredSize().Height + Spacing;
    }
    public void ApplyAlignment(ColorValue6 a)
    {
        foreach (TextRun3 b in this)
        {
            b.SetStyle(a);
        }
    }
    public override Element4[] GetLayoutItems()
    {
        // Only a format with a colour other than None overrides each run's style; otherwise runs
        // keep whatever style they already have.
        if (GetFormat() != null && GetFormat().Color != ColorValue6.None)
        {
            foreach (TextRun3 c in this)
            {
                c.SetStyle(GetFormat().Color);
            }
        }
        return base.GetLayoutItems();
    }
    protected float Spacing;
}
