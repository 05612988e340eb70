/// <summary>
/// Text encoding services: bytes encoded to a string by mode and charset, with a fallback variant,
/// plus a string key-value store, text and line reading from streams, and int formatting to a
/// width.
/// </summary>
internal interface IEncoder
{
    rcd GetEncodingInfo();
    string Encode(byte[] data, hbt mode, string charset);
    string EncodeFallback(byte[] data, hbt mode, string charset);
    /// <summary>
    /// The value parameter is passed by ref, not out, so callers must assign it before the call.
    /// </summary>
    bool TryGetValue(string key, ref string value);
    void SetValue(string key, string value);
    string ReadText(System.IO.Stream stream, string charset);
    void WriteText(System.IO.Stream stream, string text);
    string Format(int value, int width);
    string ReadLine(System.IO.Stream stream, string charset);
    string GetToken();
}
