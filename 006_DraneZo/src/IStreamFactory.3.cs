/// <summary>
/// Builds an ITextSource3 from address, text, encoding, content type and owner strings.
/// </summary>
internal interface IStreamFactory
{
    ITextSource3 Create(string address, string text, string encoding, string contentType, string owner);
}
