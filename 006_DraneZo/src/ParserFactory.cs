/// <summary>
/// Picks an IBinaryCodec for a name by running three PdfTextEncoder tests in a fixed order, so the
/// first match wins, with rpo as the fallback.
/// </summary>
internal static class ParserFactory
{
    internal static IBinaryCodec CreateParser(string name)
    {
        if (PdfTextEncoder.fjob(name))
        {
            return new DataCodec();
        }
        if (PdfTextEncoder.fjnz(name))
        {
            return new ByteCodec();
        }
        if (PdfTextEncoder.fjoa(name))
        {
            return new pew();
        }
        return new rpo();
    }
}
