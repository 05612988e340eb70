/*
 * Builds a new ComponentReader from a RecordReader4 token stream. After input.bqzm, it loops over
 * tokens and returns on kind 0. On kind 1 it parses a RecordComponent, and any other kind passes
 * its payload to bqyq.
 */
using Aspose.Cells.Utility;

internal sealed class ComponentReader
{
    internal RecordComponent component;

    public ComponentReader()
    {
    }

    internal ComponentReader ReadFrom(RecordReader4 input)
    {
        // The parsed value lands in a fresh instance, not in this one, and if several kind-1
        // tokens appear, the last parsed component is kept.
        ComponentReader result = new ComponentReader();
        input.bqzm();
        while (true)
        {
            ParseToken token = input.bqyr();
            switch (token.Kind)
            {
            case 0:
                return result;
            case 1:
            {
                RecordComponent item = new RecordComponent();
                result.component = item.betx(input);
                break;
            }
            default:
                input.bqyq(token.Payload);
                break;
            }
        }
    }
}
