/*
 * Reads a run of numeric tokens from the context's reader into a ListWriter and returns its
 * result, choosing the writer call by each token's kind code.
 */
using System.Collections.Generic;

internal sealed class NumericListReader : ListReaderBase<List<ListItem>>
{
    public override WriterBase<List<ListItem>> CreateWriter(ListSource source) {
        return new ListWriter(source);
    }
    public override List<ListItem> ReadFromSource(ListSource source, ReadContext context) {
        ReaderHandle handle = context.amjr();
        ListWriter writer = (ListWriter)CreateWriter(source);
        // A null handle ends the read at once, returning the writer's result with nothing added.
        if (handle == null)
        {
            return writer.__n03b2f495342935f0df5567c8();
        }
        ReaderCursor cursor = ReaderCursor.fgsr(handle);
        do
        {
            // Any code other than 17, 24 or 15 ends the read early and keeps what was written so
            // far; text that does not parse throws from float.Parse or long.Parse.
            switch (cursor.__n239701958d55b60cf2b5d874().__n6ac38387f71f4d93bd595552())
            {
                case 17:
                    writer.berl(float.Parse(cursor.__n239701958d55b60cf2b5d874().__n9bdf99a32d121121ee25c706(), aco.aene));
                    break;

                case 24:
                    writer.berl(long.Parse(cursor.__n239701958d55b60cf2b5d874().__n9bdf99a32d121121ee25c706(), aco.aene));
                    break;

                case 15:
                    // Code 15 drops the first character before parsing, so a token x42 is written
                    // through berm as 42.
                    writer.berm(long.Parse(cursor.__n239701958d55b60cf2b5d874().__n9bdf99a32d121121ee25c706().Substring(1), aco.aene));
                    break;

                default:
                    return writer.__n03b2f495342935f0df5567c8();
            }
        }
        while (cursor.__n3418ab546e0231c59ccff9b0());
        return writer.__n03b2f495342935f0df5567c8();
    }
}
