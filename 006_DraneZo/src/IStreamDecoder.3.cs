/// <summary>
/// Try-decodes bytes into style data, with or without a name, plus a separate fallback attempt.
/// </summary>
internal interface IStreamDecoder
{
    bool TryDecode(byte[] data, out IStyleData result);
    bool TryDecode(byte[] data, string name, out IStyleData result);
    bool TryDecodeFallback(byte[] data, out IStyleData result);
}
