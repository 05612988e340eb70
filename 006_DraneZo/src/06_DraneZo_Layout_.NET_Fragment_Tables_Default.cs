/// <summary>
/// This class describes a non-negative length property with a normal keyword
/// </summary>
internal sealed class ColorProperty : ResolverBase4
{
    /// <summary>
    /// Shared by all instances and filled once by the static constructor, with a single keyword
    /// mapped to Palette.Normal.
    /// </summary>
    private static readonly Registry2<CssValue3> keywords;

    static ColorProperty()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Normal);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580657894);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ColumnGap;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Normal;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        // An optionally parsed value takes priority, and the base computation is used only when
        // that returns null.
        CssValue3 value = ParseOptionalValue(measurement, engine);
        if (value == null)
            value = base.ComputeValue(measurement, engine);

        // Negative lengths are not allowed
        NotSupportedWriter primitive = value as NotSupportedWriter;
        if (primitive != null && (primitive is CssLength || primitive is CssLength3))
        {
            // The number is read in the value's own primitive type, so only its sign matters. A
            // length of 0 passes, while any negative amount throws with the value's CSS text.
            if (primitive.GetFloatValue(primitive.PrimitiveType) < 0f)
                throw CharUtils.DuplicateName(primitive.CSSText);
        }
        return value;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int propertyIndex)
    {
        if (value == ValueCatalog.Palette.Normal)
        {
            // With no text boundary, the check uses the parent's display rather than the element's
            // own.
            if (element != null && boundary == TextBoundary.None)
                element = element.ParentElement;
            if (element != null)
            {
                CssValue3 display = engine.ComputeValue(element, TextBoundary.Unknown, engine.GetPropertyIndex(ValueKind2.Display));
                // Normal is kept only when that element's computed display is Flex or Grid.
                if (display == ValueCatalog.Palette.Flex || display == ValueCatalog.Palette.Grid)
                    return value;
            }
            // Otherwise, including when no element is available, Normal resolves to a zero
            // CssLength3.
            return new CssLength3(0f, 5);
        }
        return base.ResolveValue(element, engine, boundary, declaration, value, propertyIndex);
    }
}

/// <summary>
/// This class checks a minimum width condition
/// </summary>
internal sealed class WidthConstraint : ThresholdFilter3
{
    public override bool Evaluate(ValueContext context)
    {
        double threshold = GetResolver().GetNumber();
        // The constraint holds when the resolved number is at most the device dimension. A
        // threshold of 600 against 800 passes, and so does an exact match.
        return threshold <= context.GetDevice().GetMetrics().GetDimension(TagKind.Option15);
    }
}
