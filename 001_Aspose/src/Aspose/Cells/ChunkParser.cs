/*
 * Reads a stream of tokens into up to three chunk parsers, each of which consumes its own section
 * from the same reader. The loop stops when a token of kind 0 is read.
 */
namespace Aspose.Cells
{
    internal sealed class ChunkParser
    {
        internal ParseContext Owner;

        internal RecordReader3 FirstChunk;

        internal TokenParser2 SecondChunk;

        internal FormatRecord3 ThirdChunk;

        internal ChunkParser(ParseContext owner)
        {
            Owner = owner;
        }

        internal void ReadChunks(RecordReader4 reader)
        {
            reader.bqzm();
            do
            {
                ParseToken token = reader.bqyr();
                // Kinds 1 to 3 each create a new parser that replaces any earlier one of that
                // kind. Any other kind falls through the switch, and its payload is passed to bqyq
                // before the next token.
                switch (token.Kind)
                {
                    case 0:
                        return;
                    case 1:
                        FirstChunk = new RecordReader3(Owner);
                        FirstChunk.ReadRecords(reader);
                        continue;
                    case 2:
                        SecondChunk = new TokenParser2(Owner);
                        SecondChunk.ReadFrom(reader);
                        continue;
                    case 3:
                        ThirdChunk = new FormatRecord3(Owner);
                        ThirdChunk.ReadFrom(reader);
                        continue;
                }
                reader.bqyq(token.Payload);
            }
            while (true);
        }
    }
}
