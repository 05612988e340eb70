/// <summary>
/// Try-pattern decoding of a byte array into IDocumentInfo, either plain, with a hash string, or
/// through a legacy variant.
/// </summary>
internal interface IDecoder
{
    bool TryDecode(byte[] bits, out IDocumentInfo info);
    bool TryDecode(byte[] bits, string hash, out IDocumentInfo info);
    bool TryDecodeLegacy(byte[] bits, out IDocumentInfo info);
}
