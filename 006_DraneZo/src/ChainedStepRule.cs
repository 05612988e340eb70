/// <summary>
/// Property rule taking one or more values, or a lone Cover or Contain keyword, and turning a
/// parsed measurement chain into a value list. It is not inherited, starts as Auto Auto, and
/// exposes three keywords registered once at type load.
/// </summary>
internal sealed class ChainedStepRule : ResolverBase4
{
    private static Registry2<CssValue3> keywords;

    static ChainedStepRule()
    {
        // One keyword table is shared by every instance through GetKeywords, mapping three names
        // to Cover, Contain and Auto.
        keywords = new Registry2<CssValue3>();
        keywords.Add(StringDecoder2.GetString(1580457499), ValueCatalog.Palette.Cover);
        keywords.Add(StringDecoder2.GetString(1580457519), ValueCatalog.Palette.Contain);
        keywords.Add(StringDecoder2.GetString(1580722351), ValueCatalog.Palette.Auto);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580377791);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.ValuePair;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        return new CssValueList(new CssValue3[] { ValueCatalog.Palette.Auto, ValueCatalog.Palette.Auto });
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ComputeValue(IMeasurement measurement, StyleEngine engine)
    {
        CssValueList values = new CssValueList();
        // Follows the chain by Floor and computes each link through the base rule; a null start
        // gives an empty list, which the padding below leaves empty.
        for (; measurement != null; measurement = measurement.Floor())
        {
            CssValue3 value = base.ComputeValue(measurement, engine);
            if (value == ValueCatalog.Palette.Cover || value == ValueCatalog.Palette.Contain)
            {
                // Cover or Contain must stand alone: a neighbour in either direction throws with
                // the keyword's CSS text, otherwise the bare keyword is returned.
                if (measurement.Ceiling() != null || measurement.Floor() != null)
                    throw CharUtils.DuplicateName(value.CSSText);
                return value;
            }
            values.AddItem(value);
        }
        // One value v becomes v Auto; two or more values are kept as given.
        if (values.Length == 1)
            values.AddItem(ValueCatalog.Palette.Auto);
        return values;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        return base.ResolveValue(element, engine, boundary, declaration, value, index);
    }
}
