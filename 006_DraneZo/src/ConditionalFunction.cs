/// <summary>
/// Defines a non-inherited property of kind MarginInlineStart whose only keyword maps to
/// Palette.Auto and whose initial value is Palette.Standard2. Resolution first checks the element's
/// computed display, then whether the declaration selected a value for this property.
/// </summary>
internal sealed class ConditionalFunction : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    static ConditionalFunction()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580722351), Palette.Auto);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580725964);
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override ValueKind2 GetValueType()
    {
        return ValueKind2.MarginInlineStart;
    }

    [System.Runtime.CompilerServices.SpecialName]
    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return Palette.Standard2;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        CssValue3 display = engine.ComputeValue(element, boundary, engine.GetPropertyIndex(ValueKind2.Display));
        // Any of these seven table-internal display values forces a zero length, whatever value
        // was declared.
        if (display == Palette.TableRowGroup || display == Palette.TableHeaderGroup || display == Palette.TableFooterGroup || display == Palette.TableRow || display == Palette.TableCell || display == Palette.TableColumnGroup || display == Palette.TableColumn)
        {
            return new CssLength3(0f, 5);
        }

        // With no selected entry, the value is the computed right margin when the declaration's
        // direction is rtl, and the left margin otherwise. Only a selected value reaches the base
        // resolver.
        NodeState state = declaration.FindEntryById(index);
        if (state == null || !state.IsSelected())
        {
            ValueKind2 side = declaration.GetValueByKey(ValueKind2.Direction) == Palette.Rtl ? ValueKind2.MarginRight : ValueKind2.MarginLeft;
            return engine.ComputeValue(element, boundary, engine.GetPropertyIndex(side));
        }

        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}
