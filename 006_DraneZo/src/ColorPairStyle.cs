/// <summary>
/// Stores two colors and renders them as text through the INamed member. Each channel is written as
/// a first/second pair in one shared format, red, then green, then blue, joined and wrapped by
/// decoded fragments.
/// </summary>
internal sealed class ColorPairStyle : INamed
{
    public ColorPairStyle(System.Drawing.Color a, System.Drawing.Color b)
    {
        first = a;
        second = b;
    }
    public string __n82bae9c6fbde1dd25cf41f2f()
    {
        string pairFormat = StringDecoder2.GetString(1580246917);
        string body = StringDecoder2.GetString(1580246946);
        // Alpha is never written. For example, red values 200 and 10 fill the format's two slots
        // as 200 then 10.
        body += string.Format(pairFormat, first.R, second.R);
        body += StringDecoder2.GetString(1580246963);
        body += string.Format(pairFormat, first.G, second.G);
        body += StringDecoder2.GetString(1580246595);
        body += string.Format(pairFormat, first.B, second.B);
        string inner = StringDecoder2.GetString(1580246615) + body + StringDecoder2.GetString(1580246553);
        return StringDecoder2.GetString(1580246569) + inner + StringDecoder2.GetString(1580292614);
    }
    private System.Drawing.Color first;
    private System.Drawing.Color second;
}
