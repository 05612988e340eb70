/// <summary>
/// Tries to decode bytes into a GraphicsContext: plain, with a string key, or as a stream.
/// </summary>
internal interface IStreamDecoder
{
    bool TryDecode(byte[] p0, out GraphicsContext p1);

    bool TryDecodeWithKey(byte[] p0, string p1, out GraphicsContext p2);

    bool TryDecodeStream(byte[] p0, out GraphicsContext p1);
}
