/// <summary>
/// Holds a bmw and a CodecStream, given directly or split from a two-item sequence. Serialize
/// writes them back into a new (ltj)48 stream in leading-then-trailing order, which mirrors the
/// split.
/// </summary>
internal sealed class PairSerializer
{
    private readonly bmw leading;

    private readonly CodecStream trailing;

    public PairSerializer(bmw first, CodecStream second)
    {
        trailing = second;
        leading = first;
    }

    public PairSerializer(CodecStream sequence)
    {
        // Any count other than 2 throws ila, with the actual count appended to the message.
        if (sequence.bmzv() != 2)
        {
            string message = ResourceStrings.gjzz(1336232944u);
            long count = sequence.bmzv();
            throw new ila(message + count);
        }
        leading = new bmw(sequence[0]);
        trailing = sequence[1];
    }

    public CodecStream GetTrailing()
    {
        return trailing;
    }

    public CodecStream Serialize()
    {
        CodecStream result = new CodecStream((ltj)48);
        result.bnat(leading);
        result.bnat(trailing);
        return result;
    }
}
