/// <summary>
/// Named text codec that converts between byte arrays and strings and reads or writes text and
/// lines on streams. It stores string-to-string values, which are read back through TryGetValue's
/// ref argument.
/// </summary>
internal interface IStringCodec
{
    cty GetEncoding();
    string Encode(byte[] p0, abso p1, string p2);
    string Decode(byte[] p0, abso p1, string p2);
    bool TryGetValue(string p0, ref string p1);
    void SetValue(string p0, string p1);
    string ReadText(System.IO.Stream p0, string p1);
    void WriteText(System.IO.Stream p0, string p1);
    string FormatRange(int p0, int p1);
    string ReadLine(System.IO.Stream p0, string p1);
    string GetName();
}
