/*
 * Reads a sequence of 64-bit integers from the parser's trailer record into a LongListCollector.
 * When the record's child count is 17 or 24, a single value is taken from the record's inner
 * value. Otherwise the method walks the record's items, skipping some kinds, parsing others and
 * calling ThrowError12 for the rest. All parsing uses the invariant culture.
 */
using System;
using System.Collections.Generic;

sealed class LongSequenceReader : SourceResolver<System.Collections.Generic.IEnumerable<long>>
{
    public override ValueHolder25<System.Collections.Generic.IEnumerable<long>> CreateBuilder(DocumentSession2 session)
    {
        ValueHolder25<System.Collections.Generic.IEnumerable<long>> builder = new LongListCollector(session);
        return builder;
    }

    public override System.Collections.Generic.IEnumerable<long> Resolve(DocumentSession2 session, GrammarParser2 parser)
    {
        WrapperNode2 record = parser.GetTrailerRecord();
        // An empty record is passed to ThrowError12 only when it also has no data. An empty record
        // that has data goes on to the switch.
        if (record.ChildCount() == 0)
        {
            if (record.GetData() == null)
            {
                ThrowHelper.ThrowError12();
            }
        }
        var collector = (LongListCollector)CreateBuilder(session);

        switch (record.ChildCount() )
        {
            // Float text is parsed first, and Convert.ToInt64 then rounds to the nearest even
            // integer, so "2.5" gives 2 and "3.5" gives 4.
            case 17:
                collector.Add(Convert.ToInt64(float.Parse(record.InnerValue().GetText(), System.Globalization.CultureInfo.InvariantCulture)));
                return collector.GetValue();
            case 24:
                collector.Add(Int64.Parse(record.InnerValue().GetText(), System.Globalization.CultureInfo.InvariantCulture));
                return collector.GetValue();
            default:
                int kind;
                // The loop is bounded by Capacity, and each item's Version picks how that item is
                // handled.
                var count = record.Capacity();
                var index = 0;
                while (index < count)
                {
                    IPropertyList item;
                    item = record.Slice(index);
                    kind = item.Version();
                    switch (kind )
                    {
                        case 6:
                        case 62:
                            ++index;
                            break;
                        // The same kind codes 17 and 24 pick float or integer parsing here as in
                        // the single-value cases.
                        case 17:
                            collector.Add(Convert.ToInt64(float.Parse(item.Name(), System.Globalization.CultureInfo.InvariantCulture)));
                            ++index;
                            break;
                        case 24:
                            collector.Add(Int64.Parse(item.Name(), System.Globalization.CultureInfo.InvariantCulture));
                            ++index;
                            break;
                        // Any other kind calls ThrowError12, and the index still advances after
                        // that call returns.
                        default:
                            ThrowHelper.ThrowError12();
                            ++index;
                            break;
                    }
                }
                return collector.GetValue();
        }
    }
}
