/*
 * Collects formatted PriceBand items in a text buffer and, on Process, combines them with table
 * strings and the item count into the inherited Text. The other overrides expose ItemCount, Output
 * and two callable members through numeric ids and pass any other id to StringHolder. Process
 * reads ItemCount and the buffer when it runs, so items must be appended first.
 */
using System.Linq;

internal sealed class ReportBuilder2 : StringHolder
{
    public TextBuilderWrapper Output;

    public int ItemCount;

    public ReportBuilder2() : base(default(BaseArgs))
    {
        Reset(this);
    }

    /// <summary>
    /// Restores the empty state: count zero, a new buffer and cleared text; the constructor relies
    /// on it to set up.
    /// </summary>
    protected static void Reset(ReportBuilder2 builder)
    {
        builder.ItemCount = 0;
        builder.Output = new TextBuilderWrapper();
        StringHolder.ClearText(builder);
    }

    /// <summary>
    /// Each item sits between fixed table strings; an unlocked item also gets a prefix chosen by
    /// TextScriptClassifier.HasMarkerChar and a suffix around its text. Returns the zero-based
    /// position, e.g. 0 for the first item and 1 for the second.
    /// </summary>
    public int AppendItem(PriceBand item)
    {
        Output.Builder.Append(StringTable5.Lookup(-843937374));
        string text = Formatter2.ftxr(CompareOptions2.dsma, item, item.HasBindingFlag());
        if (item.GetIsLocked())
        {
            Output.Builder.Append(ObjectFormatter.ggpu(text));
        }
        else
        {
            if (TextScriptClassifier.HasMarkerChar(text))
            {
                Output.Builder.Append(StringTable5.Lookup(-843937353));
            }
            else
            {
                Output.Builder.Append(StringTable5.Lookup(-843937208));
            }

            Output.Builder.Append(ObjectFormatter.ggpu(text));
            Output.Builder.Append(StringTable5.Lookup(-843937186));
        }
        Output.Builder.Append(StringTable5.Lookup(-843937181));
        ItemCount++;
        return ItemCount - 1;
    }

    public override void Process(DocumentModel3 model)
    {
        // Each result becomes cqab's first argument, so the pieces are given in this order: two
        // table strings, the count, a string, the count again, a string, the buffered items, then
        // a closing string.
        Text = ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(ValueConverter2.cqab(StringTable5.Lookup(-843937161), StringTable5.Lookup(-843945190)), StringTable5.Lookup(-843937219)), ValueConverter2.cpzx((object)ItemCount)), StringTable5.Lookup(-843937075)), ValueConverter2.cpzx((object)ItemCount)), StringTable5.Lookup(-844754352)), Output.Builder.ToString()), StringTable5.Lookup(-843937049));
    }

    public override double SetNumberField(string name, int id, double value, bool flag)
    {
        // Id 1248019663 means ItemCount in every accessor here; the double is truncated toward
        // zero, e.g. 2.9 becomes 2.
        if (id == 1248019663)
        {
            ItemCount = (int)value;
            return value;
        }

        return base.SetNumberField(name, id, value, flag);
    }

    public override object __nccbf0bf152ed9c36c4ffae95(string name, int id, object value, bool flag)
    {
        switch (id)
        {
            case 1248019663:
                ItemCount = ValueConverter2.cpzl(value);
                return value;
            case 1474602589:
                // Id 1474602589 replaces the buffer; the cast throws InvalidCastException for a
                // non-null value of another type.
                Output = (TextBuilderWrapper)value;
                return value;
            default:
                return base.__nccbf0bf152ed9c36c4ffae95(name, id, value, flag);
        }
    }

    public override object GetField(string name, int id, bool optionA, bool optionB, bool optionC)
    {
        switch (id)
        {
            case 1248019663:
                return ItemCount;
            case 1248817431:
                // Both method ids return a PropertyAccessor bound to this instance; InvokeMethod
                // makes the actual call.
                return new PropertyAccessor(this, StringTable5.Lookup(-843937028), 1248817431);
            case 1474602589:
                return Output;
            case 1830869467:
                return new PropertyAccessor(this, StringTable5.Lookup(-843937046), 1830869467);
            default:
                return base.GetField(name, id, optionA, optionB, optionC);
        }
    }

    public override double GetNumberField(string name, int id, bool optionA, bool optionB)
    {
        if (id == 1248019663)
        {
            return ItemCount;
        }

        return base.GetNumberField(name, id, optionA, optionB);
    }

    public override object InvokeMethod(string name, int id, object[] args)
    {
        if (id == 1248817431)
        {
            // Takes the item from the first argument and returns its index boxed as an int.
            return AppendItem((PriceBand)args[0]);
        }

        if (id == 1830869467)
        {
            return ValueConverter2.cpzw(this, name, args);
        }

        return base.InvokeMethod(name, id, args);
    }

    public override void ListProperties(ElementList3<string> names)
    {
        names.Add(StringTable5.Lookup(-844727890));
        names.Add(StringTable5.Lookup(-843937130));
        base.ListProperties(names);
    }
}
