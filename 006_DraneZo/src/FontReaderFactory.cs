/// <summary>
/// Maps a kind string to an ICipher: AsnEncoding's empty, true and false literal checks, tried in
/// that order, pick three types, and anything else gets DefaultCipher.
/// </summary>
internal static class FontReaderFactory
{
    internal static ICipher CreateReader(string kind)
    {
        if (AsnEncoding.IsEmptyLiteral(kind))
        {
            return new ByteStreamCodec();
        }

        if (AsnEncoding.IsTrueLiteral(kind))
        {
            return new BinaryDocumentFactory();
        }

        if (AsnEncoding.IsFalseLiteral(kind))
        {
            return new ByteArrayFactory();
        }

        return new DefaultCipher();
    }
}
