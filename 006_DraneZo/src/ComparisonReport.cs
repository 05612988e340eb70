/// <summary>
/// Builds a display string that sets two colors side by side, channel by channel. Each of the red,
/// green and blue pairs is formatted with one shared format string and joined by decoded separator
/// text. The result is then wrapped twice in decoded prefix and suffix text.
/// </summary>
internal sealed class ComparisonReport : IDisplayNameProvider
{
    private ColorValue9 leftColor;
    private ColorValue9 rightColor;

    public ComparisonReport(ColorValue9 young, ColorValue9 first)
    {
        leftColor = young;
        rightColor = first;
    }

    public string __n82bae9c6fbde1dd25cf41f2f()
    {
        string format = StringDecoder2.GetString(1580246917);
        string text = StringDecoder2.GetString(1580246946);
        // The format string receives the left channel as argument 0 and the right channel as
        // argument 1.
        text += string.Format(format, leftColor.GetRed(), rightColor.GetRed());
        text += StringDecoder2.GetString(1580246963);
        text += string.Format(format, leftColor.GetGreen(), rightColor.GetGreen());
        text += StringDecoder2.GetString(1580246595);
        text += string.Format(format, leftColor.GetBlue(), rightColor.GetBlue());
        string inner = StringDecoder2.GetString(1580246615) + text + StringDecoder2.GetString(1580246553);
        return StringDecoder2.GetString(1580246569) + inner + StringDecoder2.GetString(1580292614);
    }
}
