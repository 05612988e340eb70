/*
 * Handles a property of kind BackgroundRepeat whose keywords are the six registered repeat values
 * and whose values are built as lists. ComputeValue turns the input into list items by following
 * Floor until it returns null, and ResolveValue then normalizes the list. A single keyword becomes
 * an explicit pair, a pair is kept as given unless it contains RepeatX or RepeatY, and any other
 * length raises an error built from the CSS text. The initial value is a one-item list holding
 * Repeat, which resolution expands to Repeat Repeat.
 */
using System.Collections.Generic;

/// <summary>
/// Handler for a pair of repeat keywords
/// </summary>
internal sealed class TypeCombiner : NamedValueParser
{
    /// <summary>
    /// Keywords
    /// </summary>
    private static Registry2<CssValue3> keywords;

    static TypeCombiner()
    {
        keywords = new Registry2<CssValue3>();
        keywords.Register(StringDecoder2.GetString(1580681131), ValueCatalog.Palette.Repeat);
        keywords.Register(StringDecoder2.GetString(1580456091), ValueCatalog.Palette.RepeatX);
        keywords.Register(StringDecoder2.GetString(1580456104), ValueCatalog.Palette.RepeatY);
        keywords.Register(StringDecoder2.GetString(1580719199), ValueCatalog.Palette.Space);
        keywords.Register(StringDecoder2.GetString(1580454572), ValueCatalog.Palette.Round);
        keywords.Register(StringDecoder2.GetString(1580456121), ValueCatalog.Palette.NoRepeat);
    }

    public override string GetKeyName()
    {
        return StringDecoder2.GetString(1580680324);
    }

    public override ValueKind2 GetValueType()
    {
        return ValueKind2.BackgroundRepeat;
    }

    public override bool IsInherited()
    {
        return false;
    }

    public override CssValue3 GetInitialValue()
    {
        CssValueList list = new CssValueList();
        list.AddItem(ValueCatalog.Palette.Repeat);
        return list;
    }

    public override Registry2<CssValue3> GetKeywords()
    {
        return keywords;
    }

    public override CssValue3 ComputeValue(IMeasurement value, StyleEngine engine)
    {
        CssValueList list = new CssValueList();
        // The loop runs at least once, so the first value is added before Floor is checked; two
        // chained values give a two-item list.
        do
        {
            list.AddItem(base.ComputeValue(value, engine));
            value = value.Floor();
        }
        while (value != null);
        return list;
    }

    public override CssValue3 ResolveValue(Element6 element, StyleEngine engine, TextBoundary boundary, CssStyleDeclaration declaration, CssValue3 value, int index)
    {
        // The value must be a CssValueList or the cast throws; the items are copied, so the
        // clearing below leaves the input list unchanged.
        List<CssValue3> values = new List<CssValue3>((CssValueList)value);
        if (values.Count == 1)
        {
            value = values[0];
            values.Clear();
            // Example: RepeatX becomes Repeat NoRepeat, RepeatY becomes NoRepeat Repeat, and each
            // of the other four keywords is doubled.
            if (value == ValueCatalog.Palette.RepeatX)
            {
                values.Add(ValueCatalog.Palette.Repeat);
                values.Add(ValueCatalog.Palette.NoRepeat);
            }
            else if (value == ValueCatalog.Palette.RepeatY)
            {
                values.Add(ValueCatalog.Palette.NoRepeat);
                values.Add(ValueCatalog.Palette.Repeat);
            }
            else if (value == ValueCatalog.Palette.Repeat)
            {
                values.Add(ValueCatalog.Palette.Repeat);
                values.Add(ValueCatalog.Palette.Repeat);
            }
            else if (value == ValueCatalog.Palette.NoRepeat)
            {
                values.Add(ValueCatalog.Palette.NoRepeat);
                values.Add(ValueCatalog.Palette.NoRepeat);
            }
            else if (value == ValueCatalog.Palette.Space)
            {
                values.Add(ValueCatalog.Palette.Space);
                values.Add(ValueCatalog.Palette.Space);
            }
            else if (value == ValueCatalog.Palette.Round)
            {
                values.Add(ValueCatalog.Palette.Round);
                values.Add(ValueCatalog.Palette.Round);
            }
        }
        else if (values.Count == 2)
        {
            // Pairs without RepeatX or RepeatY pass through in order, so Space Round stays Space
            // Round.
            if (values[0] == ValueCatalog.Palette.RepeatX || values[0] == ValueCatalog.Palette.RepeatY || values[1] == ValueCatalog.Palette.RepeatX || values[1] == ValueCatalog.Palette.RepeatY)
            {
                // Such a pair is rejected with an error.
                throw PropertyHandlerBase.CreateFromToken(value.CSSText);
            }
        }
        else
        {
            // Lists of zero or more than two items reach here and are rejected with an error.
            throw PropertyHandlerBase.CreateFromToken(value.CSSText);
        }
        // A new list is returned, and the input value is not modified.
        return new CssValueList(values);
    }
}
