/// <summary>
/// CSS value list that stores its items after mapping each one through CssValue2.dhnp. It
/// serializes the items between two looked-up delimiters. On Combine it collapses the combined
/// items into one NumericValue4 when they all share a unit, and otherwise returns a CssValueList2
/// of them.
/// </summary>
internal sealed class CssValueList : ColorValueBase2 { 
    private ValueCollection2 values;

    public CssValueList(params CssValue2[] items) : base((soq)5) {
        values = new ValueCollection2(System.Linq.Enumerable.ToArray(System.Linq.Enumerable.Select(items, CssValue2.dhnp)));
    }

    public override ValueCollection2 Values {
        get {
            return values;
        }
    }

    public override string CSSText {
        get {
            // The writer is disposed in finally, so it is released even when serialization throws.
            System.IO.StringWriter writer = new System.IO.StringWriter();
            try {
                CssSerializer serializer = new CssSerializer();
                writer.Write(StringTable5.Lookup(-844951373));
                serializer.WriteValues(writer, System.Linq.Enumerable.ToList(System.Linq.Enumerable.Select<CssValue2, CssValue>(Values, item => item)));
                writer.Write(StringTable5.Lookup(-844758521));
                string text = writer.GetStringBuilder().ToString();
                return text;
            }
            finally {
                ((System.IDisposable)writer).Dispose();
            }
        }
        set {
            // The text is read-only; assigning it always throws NotSupportedException.
            throw new System.NotSupportedException();
        }
    }

    public override CssValue2 Combine(ResolverBase resolver, StyleContext2 context) {
        System.Collections.Generic.List<CssValue2> combined = new System.Collections.Generic.List<CssValue2>();
        foreach (CssValue2 item in Values) {
            combined.Add(item.Combine(resolver, context));
        }
        // Example: results 10 and 20 with the same eocr() key become a single NumericValue4 of 20
        // in that unit, while mixed keys keep the list. An empty list passes All but forms no
        // group, so it falls through to CssValueList2.
        if (System.Linq.Enumerable.All(combined, i => i is NumericValue4)) {
            var groups = System.Linq.Enumerable.ToList(System.Linq.Enumerable.GroupBy(System.Linq.Enumerable.Cast<NumericValue4>(combined), r => r.eocr()));
            if (groups.Count == 1) {
                ushort unit = groups[0].Key;
                return new NumericValue4(System.Linq.Enumerable.Max(System.Linq.Enumerable.Select(System.Linq.Enumerable.Cast<NumericValue4>(combined), i => i.eocp())), unit);
            }
        }
        return new CssValueList2(combined.ToArray());
    }
}
