/// <summary>
/// This class describes the text alignment property
/// </summary>
internal sealed class AlignmentProperty : NamedValueParser
{
    /// <summary>
    /// Several keyword strings map to the same value: two to Center and two to WebkitLeft.
    /// </summary>
    private static Registry2<CssValue3> keywords;

    static AlignmentProperty()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580718625), ValueCatalog.Palette.Start);
        keywords.Register(StringDecoder2.GetString(1580668665), ValueCatalog.Palette.End);
        keywords.Register(StringDecoder2.GetString(1580725851), ValueCatalog.Palette.Left);
        keywords.Register(StringDecoder2.GetString(1580719903), ValueCatalog.Palette.Right);
        keywords.Register(StringDecoder2.GetString(1580718322), ValueCatalog.Palette.Center);
        keywords.Register(StringDecoder2.GetString(1580700866), ValueCatalog.Palette.Justify);
        keywords.Register(StringDecoder2.GetString(1580691475), ValueCatalog.Palette.Center);
        keywords.Register(StringDecoder2.GetString(1580448089), ValueCatalog.Palette.WebkitLeft);
        // MatchParent is not a final value; ResolveValue replaces it with an ancestor's value or
        // Start.
        keywords.Register(StringDecoder2.GetString(1580457881), ValueCatalog.Palette.MatchParent);
        keywords.Register(StringDecoder2.GetString(1580378639), ValueCatalog.Palette.WebkitLeft);
        keywords.Register(StringDecoder2.GetString(1580448100), ValueCatalog.Palette.WebkitCenter);
        keywords.Register(StringDecoder2.GetString(1580448113), ValueCatalog.Palette.WebkitRight);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580724533);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.TextAlign;
    }

    public override bool IsInherited()
    {
        return true;
    }

    public override CssValue3 GetInitialValue()
    {
        return ValueCatalog.Palette.Start;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int propertyIndex)
    {
        // For an element whose context LocalName equals ActionKey080, the three Webkit values
        // collapse to Start before any other handling.
        if (element != null && Config2.ActionKeys.ActionKey080.Equals(Accessors.GetContextValue(element).LocalName))
        {
            if (value == ValueCatalog.Palette.WebkitLeft || value == ValueCatalog.Palette.WebkitRight || value == ValueCatalog.Palette.WebkitCenter)
                return ValueCatalog.Palette.Start;
        }

        if (element != null && value == ValueCatalog.Palette.MatchParent)
        {
            Element6 ancestor;
            // With a text boundary the search begins at the element itself. Otherwise it begins at
            // the parent, or at the shadow host when the parent node is a shadow root.
            if (boundary != TextBoundary.None)
            {
                ancestor = element;
            }
            else
            {
                ancestor = element.ParentElement;
                if (ancestor == null)
                {
                    ShadowRootElement shadowRoot = element.ParentNode as ShadowRootElement;
                    if (shadowRoot != null)
                        ancestor = shadowRoot.Host;
                }
            }

            // Take the value of the nearest ancestor that defines it
            while (ancestor != null)
            {
                // The ancestor's declaration entry for the same property index is read. Its data
                // is returned only when the entry is neither visible nor locked.
                NodeState state = ((CssStyleDeclaration)((IResourceHandle)(IResourceScope)Accessors.GetState(ancestor)).GetTarget()).GetOrCreateEntry(propertyIndex);
                if (!state.IsVisible() && !state.IsLocked())
                    return state.GetData();
                // After the first step the climb follows ParentElement only, so it does not cross
                // into a shadow host again.
                ancestor = ancestor.ParentElement;
            }
            // When no ancestor qualifies, the fallback is the initial value Start.
            return ValueCatalog.Palette.Start;
        }

        // Every other value passes through unchanged, without calling the base resolver.
        return value;
    }
}
