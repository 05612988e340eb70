/*
 * Turns a parsed trailer record into floats. Resolve reads either one value from the record's
 * inner text or each of its sliced items, adds them to the FloatSequence from CreateBuilder, and
 * parses every number with the invariant culture.
 */
using System.Collections.Generic;
using System.Globalization;

internal sealed class FloatSequenceReader : SourceResolver<IEnumerable<float>>
{
    public override ValueHolder25<IEnumerable<float>> CreateBuilder(DocumentSession2 session)
    {
        return new FloatSequence(session);
    }

    public override IEnumerable<float> Resolve(DocumentSession2 session, GrammarParser2 parser)
    {
        WrapperNode2 value = parser.GetTrailerRecord();
        // A record with no children and a null gjtz() is passed to ThrowError12 before any
        // sequence is built.
        if (value.ChildCount() == 0 && value.gjtz() == null)
        {
            ThrowHelper.ThrowError12();
        }
        FloatSequence sequence = (FloatSequence)this.CreateBuilder(session);
        // For these two child counts only the inner text is parsed, so the record yields exactly
        // one float.
        if (value.ChildCount() == 17 || value.ChildCount() == 24)
        {
            sequence.Add(float.Parse(value.InnerValue().TextValue(), CultureInfo.InvariantCulture));
            return sequence.GetValue();
        }
        int i = 0;
        int num = value.Capacity();
        while (i < num)
        {
            IPropertyList item = value.Slice(i);
            // Version 6 and 62 items are skipped, and any code other than 17 and 24 goes to
            // ThrowError12. With the invariant culture, "2.5" parses as 2.5 whatever the machine's
            // locale is.
            switch (item.Version())
            {
                case 6:
                case 62:
                    break;
                case 17:
                case 24:
                    sequence.Add(float.Parse(item.Name(), CultureInfo.InvariantCulture));
                    break;
                default:
                    ThrowHelper.ThrowError12();
                    break;
            }
            i++;
        }
        return sequence.GetValue();
    }
}
