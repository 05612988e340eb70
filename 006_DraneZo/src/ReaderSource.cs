/// <summary>
/// Wraps one AsnElement, given directly or as an AsnSequence; both constructors throw
/// ArgumentMissingException on null and store it read-only.
/// </summary>
internal sealed class ReaderSource
{

    private readonly AsnElement element;

    public ReaderSource(AsnElement newInCTM)
    {
        if (newInCTM == null)
        {
            throw new ArgumentMissingException(StringDecoder2.GetString(1581075010));
        }
        element = newInCTM;
    }
    public ReaderSource(AsnSequence newInCTM)
    {
        if (newInCTM == null)
        {
            throw new ArgumentMissingException(StringDecoder2.GetString(1581075010));
        }
        element = newInCTM;
    }
}
