/// <summary>
/// Describes a token handler that recognizes input from a reader or bytes, writes output, and can
/// be switched on or off.
/// </summary>
internal interface ICosObject
{
    ISerializer2 GetMetadata();

    PdfTokenType Kind();

    bool Matches(ITextReader reader);

    bool Matches(byte[] data);

    bool Write(ContentWriter writer);

    bool TryRead(byte[] data, ITextReader reader, out IPdfObject result);

    bool IsEnabled();

    void SetEnabled(bool value);
}
