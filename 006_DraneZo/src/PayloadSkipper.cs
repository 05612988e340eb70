/// <summary>
/// Skip consumes each remaining object in the reader's buffer until the reader reports its end,
/// then returns a new PayloadSkipper.
/// </summary>
internal sealed class PayloadSkipper : Pair6
{
    public static PayloadSkipper Skip(ReaderStream reader)
    {
        PayloadSkipper result = new PayloadSkipper();
        while (!reader.IsAtEnd())
        {
            ReaderStream.SkipObject(reader.GetBuffer());
        }
        return result;
    }
}
