/// <summary>
/// Base formatter for whole text or for a range between two positions.
/// </summary>
internal abstract class TextFormatterBase
{
    public abstract string Format(string text, FormatContext context);

    public abstract string FormatRange(TextPosition start, TextPosition end, bool inclusive);
}
