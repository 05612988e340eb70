/*
 * Reads tokens from the reader until one of kind 0. Kind 11 is parsed into a block, and every
 * other payload is handed back to the reader.
 */
namespace Aspose.Cells;

internal sealed class ModelReader
{
    internal icu parsedBlock;

    internal ModelReader()
    {
    }

    internal void ReadRecords(RecordReader4 reader)
    {
        while (true)
        {
            ParseToken token = reader.bqyr();
            switch (token.Kind)
            {
                case 0:
                    return;
                case 11:
                    // A later kind-11 token replaces any block parsed earlier.
                    parsedBlock = new icu();
                    parsedBlock.blvt(reader);
                    break;
                default:
                    reader.bqyq(token.Payload);
                    break;
            }
        }
    }
}
