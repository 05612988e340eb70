using System.Text;

internal sealed class WidthProperty : ResolverBase4
{
    /// <summary>
    /// Keywords accepted by the element.
    /// </summary>
    private static readonly Registry2<CssValue3> Keywords;

    static WidthProperty()
    {
        Keywords = new Registry2<CssValue3>();
        Keywords.Register(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Auto);
    }

    /// <summary>
    /// Gets the keyword.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580378614);
    }

    /// <summary>
    /// Gets the element type.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.Width;
    }

    /// <summary>
    /// Gets a flag indicating whether the element type is inherited.
    /// </summary>
    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited() => false;


    /// <summary>
    /// Gets the initial value.
    /// </summary>
    public override CssValue3 GetInitialValue ()
    {
        return ValueCatalog.Palette.Auto;
    }

    /// <summary>
    /// Gets the keywords accepted by the element.
    /// </summary>
    public override Registry2<CssValue3> GetKeywords()
    {
        return Keywords;
    }

    /// <summary>
    /// Parses the value and rejects negative lengths.
    /// </summary>
    public override CssValue3 ComputeValue (IMeasurement measurement, StyleEngine engine)
    {
        CssValue3 value = ParseOptionalValue(measurement, engine);

        if (value == null)
        {
            value = base.ComputeValue(measurement, engine);
        }

        // Only CssLength and CssLength3 values are checked. A negative length throws, while other
        // types, including percentages, are not checked.
        NotSupportedWriter primitive = value as NotSupportedWriter;

        if (primitive != null)
        {
            if (primitive is CssLength || primitive is CssLength3)
            {
                if (primitive.GetFloatValue(primitive.PrimitiveType) < 0f)
                {
                    throw CharUtils.DuplicateName(primitive.CSSText);
                }
            }
        }

        return value;
    }

    /// <summary>
    /// Resolves the keyword against the style of the element or its parent.
    /// </summary>
    public override CssValue3 ResolveValue (Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        if (value == ValueCatalog.Palette.Auto)
        {
            // With the default boundary, the parent element's layout decides the value rather than
            // the element's own.
            if (element != null && boundary == default(TextBoundary))
            {
                element = element.ParentElement;
            }

            if (element != null)
            {
                CssValue3 parentValue = engine.ComputeValue(element, TextBoundary.Unknown, engine.GetPropertyIndex(ValueKind2.ParentLayout));

                // Auto is kept only when that layout is Block or InlineBlock.
                if (parentValue == ValueCatalog.Palette.Block || parentValue == ValueCatalog.Palette.InlineBlock)
                {
                    return value;
                }
            }

            // Otherwise, including when there is no element, auto resolves to a zero CssLength3
            // with unit 5.
            return new CssLength3(0f, 5);
        }

        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}
