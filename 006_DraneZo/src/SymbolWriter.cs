/*
 * Checks the reader's current character and reports through parser.gfpd for 0, for a character
 * CharClassifier.amak rejects other than '%', and for a '%' that fails reader.fhkw(16, false, 2).
 * It then appends the converted character to the root node's ejjk.
 */
using System.Text;

internal sealed class SymbolWriter : CharacterReferenceState
{
    public override void WriteSymbol(TemplateParser parser, CharReader2 reader)
    {
        int current = reader.fhkm();
        if (current != -1)
        {
            if (current == 0)
            {
                parser.gfpd(StringTable5.Lookup(-845064095));
                return;
            }

            // No return follows, so unless gfpd throws, the character is still appended.
            if (!CharClassifier.amak(reader.fhkm()) && reader.fhkm() != 37)
            {
                parser.gfpd(StringTable5.Lookup(-845064095));
            }

            if (reader.fhkm() == 37 && !reader.fhkw(16, false, 2))
            {
                parser.gfpd(StringTable5.Lookup(-845064095));
            }

            StringBuilder builder = new StringBuilder(parser.GetRootNode().ejjk);
            builder.Append(ByteBuffer2.bfzt(reader.fhkm(), ByteBuffer2.bfzp));
            parser.GetRootNode().ejjk = builder.ToString();
        }
    }
}
