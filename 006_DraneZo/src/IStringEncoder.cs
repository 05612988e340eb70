/// <summary>
/// Encodes text as a string or as bytes, returns raw bytes, and measures text at a given size and
/// FontStyle.
/// </summary>
internal interface IStringEncoder
{
    string Encode(string text);
    byte[] GetBytes(string text);
    [Style(true)]
    byte[] GetRawBytes(string text);
    TextMetrics Measure(string text, float size, System.Drawing.FontStyle style);
}
