internal sealed partial class PanelLayoutState : ComputedStyleBase<PanelLayoutState>, IResettable5
{
    /// <summary>
    /// Each of these four wrappers is created in the constructor, and Clone gives the copy new
    /// ones; the accessors below hand out the wrapper objects themselves.
    /// </summary>
    private ResettableValue<EdgeLengths> offsets;
    private ResettableValue<EdgeLengths> margins;
    private ResettableValue<EdgeLengths> paddings;
    private ResettableValue<BorderSet> borders;

    public PanelLayoutState(StyleContext context, CssStyleDeclaration declaration)
    {
        // Offsets, margins and paddings each read their four sides in the order top, right,
        // bottom, left, and every length is converted with the same context and a true third
        // argument.
        offsets = new ResettableValue<EdgeLengths>(new EdgeLengths(
            Length.FromCssValue(declaration.GetValue(CssPropertyName.Top), context, true),
            Length.FromCssValue(declaration.GetValue(CssPropertyName.Right), context, true),
            Length.FromCssValue(declaration.GetValue(CssPropertyName.Bottom), context, true),
            Length.FromCssValue(declaration.GetValue(CssPropertyName.Left), context, true)));

        margins = new ResettableValue<EdgeLengths>(new EdgeLengths(
            Length.FromCssValue(declaration.GetValue(CssPropertyName.MarginTop), context, true),
            Length.FromCssValue(declaration.GetValue(CssPropertyName.MarginRight), context, true),
            Length.FromCssValue(declaration.GetValue(CssPropertyName.MarginBottom), context, true),
            Length.FromCssValue(declaration.GetValue(CssPropertyName.MarginLeft), context, true)));

        paddings = new ResettableValue<EdgeLengths>(new EdgeLengths(
            Length.FromCssValue(declaration.GetValue(CssPropertyName.PaddingTop), context, true),
            Length.FromCssValue(declaration.GetValue(CssPropertyName.PaddingRight), context, true),
            Length.FromCssValue(declaration.GetValue(CssPropertyName.PaddingBottom), context, true),
            Length.FromCssValue(declaration.GetValue(CssPropertyName.PaddingLeft), context, true)));

        // The four border edges go into BorderSet in the order left, right, top, bottom, which is
        // not the order used for the edge lengths above. Each colour value must be a Term, or the
        // cast throws InvalidCastException. Each width is passed through NormalizeBorderWidth
        // before it is converted to a Length.
        borders = new ResettableValue<BorderSet>(new BorderSet(
            new BorderEdge(
                StyleContext.ToBorderStyle(declaration.GetValue(CssPropertyName.BorderLeftStyle)),
                ((Term)declaration.GetValue(CssPropertyName.BorderLeftColor)).GetColor().ToColor(),
                Length.FromCssValue(StyleContext.NormalizeBorderWidth(declaration.GetValue(CssPropertyName.BorderLeftWidth)), context, true)),
            new BorderEdge(
                StyleContext.ToBorderStyle(declaration.GetValue(CssPropertyName.BorderRightStyle)),
                ((Term)declaration.GetValue(CssPropertyName.BorderRightColor)).GetColor().ToColor(),
                Length.FromCssValue(StyleContext.NormalizeBorderWidth(declaration.GetValue(CssPropertyName.BorderRightWidth)), context, true)),
            new BorderEdge(
                StyleContext.ToBorderStyle(declaration.GetValue(CssPropertyName.BorderTopStyle)),
                ((Term)declaration.GetValue(CssPropertyName.BorderTopColor)).GetColor().ToColor(),
                Length.FromCssValue(StyleContext.NormalizeBorderWidth(declaration.GetValue(CssPropertyName.BorderTopWidth)), context, true)),
            new BorderEdge(
                StyleContext.ToBorderStyle(declaration.GetValue(CssPropertyName.BorderBottomStyle)),
                ((Term)declaration.GetValue(CssPropertyName.BorderBottomColor)).GetColor().ToColor(),
                Length.FromCssValue(StyleContext.NormalizeBorderWidth(declaration.GetValue(CssPropertyName.BorderBottomWidth)), context, true)),
            CreateCornerRadius(declaration.GetValue(CssPropertyName.BorderTopLeftRadius), context),
            CreateCornerRadius(declaration.GetValue(CssPropertyName.BorderTopRightRadius), context),
            CreateCornerRadius(declaration.GetValue(CssPropertyName.BorderBottomLeftRadius), context),
            CreateCornerRadius(declaration.GetValue(CssPropertyName.BorderBottomRightRadius), context)));
    }

    /// <summary>
    /// PrimaryInputs, SecondaryInputs, TertiaryInputs and Mappings return the offset, margin,
    /// padding and border wrappers in that order.
    /// </summary>
    public ResettableValue<EdgeLengths> PrimaryInputs()
    {
        return offsets;
    }

    public ResettableValue<EdgeLengths> SecondaryInputs()
    {
        return margins;
    }

    public ResettableValue<EdgeLengths> TertiaryInputs()
    {
        return paddings;
    }

    public ResettableValue<BorderSet> Mappings()
    {
        return borders;
    }

    /// <summary>
    /// This is an explicit interface implementation, so it can be called only through an
    /// IResettable5 reference. It resets all four wrappers.
    /// </summary>
    void IResettable5.Reset()
    {
        offsets.Reset();
        margins.Reset();
        paddings.Reset();
        borders.Reset();
    }

    public override PanelLayoutState Clone()
    {
        // The copy gets new wrappers seeded with each field's current Value(), so the copy and the
        // original share no wrapper objects.
        PanelLayoutState copy = new PanelLayoutState();
        copy.offsets = new ResettableValue<EdgeLengths>(offsets.Value());
        copy.margins = new ResettableValue<EdgeLengths>(margins.Value());
        copy.paddings = new ResettableValue<EdgeLengths>(paddings.Value());
        copy.borders = new ResettableValue<BorderSet>(borders.Value());
        return copy;
    }

    public override bool Equals(PanelLayoutState other)
    {
        // A null argument is never equal, and the same instance always is. Otherwise equality
        // needs all four current values to match, and these are the same four values that
        // ComputeHash combines. That keeps equal instances hashing alike.
        if (other == null)
        {
            return false;
        }
        if ((object)this == (object)other)
        {
            return true;
        }
        return offsets.Value().Equals(other.offsets.Value())
            && margins.Value().Equals(other.margins.Value())
            && paddings.Value().Equals(other.paddings.Value())
            && borders.Value().Equals(other.borders.Value());
    }

    public override int ComputeHash()
    {
        // The hash starts at 391, and each value is added before multiplying by 23, except the
        // border hash, which is added last. If every value hashes to 0, the steps give 8993, then
        // 206839, then 4757297. Large component hashes can push the result past the int range, and
        // it wraps unless compiled in a checked context.
        int hash = 391;
        hash = (hash + offsets.Value().GetHashCode()) * 23;
        hash = (hash + margins.Value().GetHashCode()) * 23;
        hash = (hash + paddings.Value().GetHashCode()) * 23 + borders.Value().GetHashCode();
        return hash;
    }

    public override int GetHashCode()
    {
        return ComputeHash();
    }

    /// <summary>
    /// The value must be a CssValuePair, or the cast throws. Its first and second elements become
    /// the two lengths of the CornerRadius. Unlike the other conversions here, these use
    /// FromCssValue without the third argument.
    /// </summary>
    private static CornerRadius CreateCornerRadius(CssValue value, StyleContext context)
    {
        CssValuePair pair = (CssValuePair)value;
        return new CornerRadius(Length.FromCssValue(pair[0], context), Length.FromCssValue(pair[1], context));
    }
}
