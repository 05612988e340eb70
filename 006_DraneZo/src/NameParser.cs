/*
 * Turns an input string into a one-item list. A first pass over the characters rejects the input,
 * reporting an error and returning an empty list, if CharClassifier.amal accepts any character
 * other than code 37. A second pass converts every character and wraps the resulting text in a
 * ResourceItem.
 */
using System.Text;

internal sealed class NameParser : ResolverBase5
{
    internal NodeList7<IStreamFactory> Parse(string input)
    {
        CharReader2 reader = new CharReader2(input);
        reader.fhks();
        while (!reader.fhkn())
        {
            // Code 37 is exempt from the rejection, so input made only of unclassified characters
            // and code 37 passes this check.
            if (CharClassifier.amal(reader.fhkm()) && reader.fhkm() != 37)
            {
                gfpd(StringTable5.Lookup(-845063752));
                return new NodeList7<IStreamFactory>();
            }
            reader.fhks();
        }
        // The reader is reset with fhko before the second pass. The pooled StringBuilder is handed
        // back to StringBuilderPool right after ToString, so it must not be used afterwards.
        StringBuilder stringBuilder = StringBuilderPool.funb();
        reader.fhko();
        reader.fhks();
        while (!reader.fhkn())
        {
            stringBuilder.Append(ByteBuffer2.bfzt(reader.fhkm(), ByteBuffer2.bfzp));
            reader.fhks();
        }
        string text = stringBuilder.ToString();
        StringBuilderPool.func(stringBuilder);
        return new NodeList7<IStreamFactory>(new ResourceItem(text, (ResultKind2)3));
    }
}
