/// <summary>
/// Style settings for a page element: four line styles for the base, hover, focus and press states,
/// a selected flag, and padding as a shorthand plus four sides. Each pen and padding setter passes
/// its value through Guard.NotNull before storing it. SetPadding replaces all four sides, while a
/// per-side setter changes only that side. After a side is set, GetPadding can therefore differ
/// from the sides.
/// </summary>
internal sealed class PageStyle
{

    public PageStyle()
    {
        this.basePen = new LineStyle();
        // The three state pens are set from Clone() of the base pen. SetBasePen later replaces
        // only the base field, never these.
        this.hoverPen = (LineStyle)this.basePen.Clone();
        this.focusPen = (LineStyle)this.basePen.Clone();
        this.pressPen = (LineStyle)this.basePen.Clone();
        this.isSelected = false;
        // Every padding starts at 0 px.
        this.padding = new LengthValue(0.0f, LengthUnit.Px);
        this.paddingTop = new LengthValue(0.0f, LengthUnit.Px);
        this.paddingRight = new LengthValue(0.0f, LengthUnit.Px);
        this.paddingBottom = new LengthValue(0.0f, LengthUnit.Px);
        this.paddingLeft = new LengthValue(0.0f, LengthUnit.Px);
    }

    public LineStyle GetBasePen()
    {
        return this.basePen;
    }

    public void SetBasePen(LineStyle value)
    {
        Guard.NotNull(value, StringTable5.Lookup(-844755475));
        this.basePen = value;
    }

    public LineStyle GetHoverPen()
    {
        return this.hoverPen;
    }

    public void SetHoverPen(LineStyle value)
    {
        Guard.NotNull(value, StringTable5.Lookup(-844755475));
        this.hoverPen = value;
    }

    public LineStyle GetFocusPen()
    {
        return this.focusPen;
    }

    public void SetFocusPen(LineStyle value)
    {
        Guard.NotNull(value, StringTable5.Lookup(-844755475));
        this.focusPen = value;
    }

    public LineStyle GetPressPen()
    {
        return this.pressPen;
    }

    public void SetPressPen(LineStyle value)
    {
        Guard.NotNull(value, StringTable5.Lookup(-844755475));
        this.pressPen = value;
    }

    public bool GetIsSelected()
    {
        return this.isSelected;
    }

    public void SetIsSelected(bool value)
    {
        this.isSelected = value;
    }

    public LengthValue GetPadding()
    {
        return this.padding;
    }

    public void SetPadding(LengthValue value)
    {
        Guard.NotNull(value, StringTable5.Lookup(-844755475));
        this.padding = value;
        // Each side receives its own new LengthValue built from the value, unit, reference and
        // flags, so no side shares the shorthand's instance.
        this.paddingTop = new LengthValue(value.GetValue(), value.GetUnit(), value.GetReference(), value.GetFlags());
        this.paddingRight = new LengthValue(value.GetValue(), value.GetUnit(), value.GetReference(), value.GetFlags());
        this.paddingBottom = new LengthValue(value.GetValue(), value.GetUnit(), value.GetReference(), value.GetFlags());
        this.paddingLeft = new LengthValue(value.GetValue(), value.GetUnit(), value.GetReference(), value.GetFlags());
    }

    public LengthValue GetPaddingTop()
    {
        return this.paddingTop;
    }

    public void SetPaddingTop(LengthValue value)
    {
        Guard.NotNull(value, StringTable5.Lookup(-844755475));
        // Only this side changes; the padding shorthand keeps its earlier value.
        this.paddingTop = value;
    }

    public LengthValue GetPaddingRight()
    {
        return this.paddingRight;
    }

    public void SetPaddingRight(LengthValue value)
    {
        Guard.NotNull(value, StringTable5.Lookup(-844755475));
        this.paddingRight = value;
    }

    public LengthValue GetPaddingBottom()
    {
        return this.paddingBottom;
    }

    public void SetPaddingBottom(LengthValue value)
    {
        Guard.NotNull(value, StringTable5.Lookup(-844755475));
        this.paddingBottom = value;
    }

    public LengthValue GetPaddingLeft()
    {
        return this.paddingLeft;
    }

    public void SetPaddingLeft(LengthValue value)
    {
        Guard.NotNull(value, StringTable5.Lookup(-844755475));
        this.paddingLeft = value;
    }

    private LineStyle basePen;
    private LineStyle hoverPen;
    private LineStyle focusPen;
    private LineStyle pressPen;
    private bool isSelected;
    private LengthValue padding;
    private LengthValue paddingTop;
    private LengthValue paddingRight;
    private LengthValue paddingBottom;
    private LengthValue paddingLeft;
}
