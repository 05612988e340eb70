/// <summary>
/// Walks an object tree from a flow node's next object and reports limit breaches through
/// converter.emsy, tagged with the node's depth as text. Lists and named collections are checked
/// for size against IMeasuredItem limits, and names for length and numbers for non-integer values
/// against IGlyphMetrics. A check is skipped when the converter does not implement its interface.
/// </summary>
internal sealed class ValueValidator
{
    internal ValueValidator(ConverterBase3 a)
    {
        converter = a;
        IGlyphMetrics metrics = a as IGlyphMetrics;
        IMeasuredItem measured = a as IMeasuredItem;
        glyphMetrics = metrics;
        measuredItem = measured;
    }

    internal void Visit(IFlowNode a)
    {
        int depth = a.GetDepth();
        // The depth is kept in a field because every recursive overload reads it for its reports.
        depthText = depth.ToString();
        Visit(a.GetNext());
    }

    private void Visit(PdfObject a)
    {
        if (a.__na9ba3e4f7fefeb85a82d1be0())
        {
            return;
        }

        // Stops at the first test that holds, so at most one child is visited, and an object that
        // matches none of the tests ends the walk there.
        if (a.__n5a785295b18b9d9dc573f12f())
        {
            Visit(a.__n11a3872c28fcfe6b207b95d2());
        }
        else if (a.__nc2b89bead005e8517b410044() || a.__neb5661315b71fd96414900ec())
        {
            Visit(a.__n60ce7a6f460d0f6727ed136b());
        }
        else if (a.__n22c3d17b670bbdf580ffb342())
        {
            Visit(a.__n487f7410cdcd3a7db89440b4());
        }
        else if (a.__n6baa377601d9a6363bb04ead())
        {
            Visit(a.__n7cd3014c58b48086f2484ecf());
        }
    }

    private void Visit(IItemList3 a)
    {
        // A list over the limit is reported once, and its items are still visited.
        if (measuredItem != null && a.Count() > measuredItem.__n03c13e9f30974900228beddb())
        {
            converter.emsy(StringTable5.Lookup(-844762103), measuredItem.__nd8d568b1ae45d0341a6f0322(), depthText, null, StringTable5.Lookup(-844113934), false, null);
        }

        foreach (PdfObject item in a)
        {
            Visit(item);
        }
    }

    private void Visit(INamedNodeCollection a)
    {
        // Key count is checked against GetMeasureHeight, which is a different limit from the one
        // applied to lists.
        if (measuredItem != null && a.Keys().Count > measuredItem.GetMeasureHeight())
        {
            converter.emsy(StringTable5.Lookup(-844762103), measuredItem.__nd8d568b1ae45d0341a6f0322(), depthText, null, StringTable5.Lookup(-844113985), false, null);
        }

        foreach (PdfObject item in a.Values())
        {
            Visit(item);
        }
    }

    private void Visit(INamedValue a)
    {
        if (glyphMetrics != null && a.GetName().Length > glyphMetrics.GetUnitsPerEm())
        {
            converter.emsy(StringTable5.Lookup(-844762103), glyphMetrics.GetGlyphName(), depthText, null, StringTable5.Lookup(-844115961), false, null);
        }
    }

    private void Visit(INumericValue a)
    {
        double value = a.GetPrecision();
        // If 2.5 fails IsScaled and emso() is true, the cast truncates toward zero and 2 is
        // stored.
        if (glyphMetrics != null && PdfUtilities.IsNonInteger(value) && !glyphMetrics.IsScaled(value))
        {
            converter.emsy(StringTable5.Lookup(-844762103), glyphMetrics.GetGlyphName(), depthText, null, StringTable5.Lookup(-844115754), true, null);
            if (converter.emso())
            {
                a.SetDouble((int)value);
            }
        }
    }

    private readonly ConverterBase3 converter;

    private readonly IGlyphMetrics glyphMetrics;

    private readonly IMeasuredItem measuredItem;

    private string depthText;
}
