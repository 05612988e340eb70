/// <summary>
/// Three TryDecode-style methods return a bool and fill an ITextMetrics out parameter from a byte
/// array; one of them also takes a string.
/// </summary>
internal interface IDecoder
{
    bool TryDecode(
        byte[] p0,
        out global::ITextMetrics p1);

    bool TryDecode(
        byte[] p0,
        string p1,
        out global::ITextMetrics p2);

    bool TryDecodeHeader(
        byte[] p0,
        out global::ITextMetrics p1);
}
