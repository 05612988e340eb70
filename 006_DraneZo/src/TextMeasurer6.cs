/*
 * Collects text in a StringBuilder with a cached string, holds a font, size and offset, and
 * measures a width once on demand.
 */
using System.Text;

internal class TextMeasurer6
{
    private FontMetrics font;
    private int fontSize;
    private int offset;
    private bool widthComputed;
    private string cachedText;
    private StringBuilder buffer = new StringBuilder();
    /// <summary>
    /// Starts at the lowest double until GetWidth computes it.
    /// </summary>
    private double width = -1.7976931348623157E+308;
    public TextMeasurer6()
    {
        font = new FontMetrics();
        fontSize = 0;
        offset = 0;
    }
    internal void AppendChar(char value)
    {
        buffer.Append(value);
        // Clearing the cache makes the next GetText rebuild the string from the builder.
        cachedText = null;
    }
    internal void AppendText(string value)
    {
        buffer.Append(value);
        cachedText = null;
    }
    internal string GetText()
    {
        if (cachedText == null)
        {
            cachedText = buffer.ToString();
        }
        return cachedText;
    }
    internal FontMetrics GetFont()
    {
        return font;
    }
    internal void SetFont(FontMetrics value)
    {
        font = value;
    }
    internal int GetFontSize()
    {
        return fontSize;
    }
    internal void SetFontSize(int value)
    {
        fontSize = value;
    }
    internal int GetOffset()
    {
        return offset;
    }
    internal void SetOffset(int value)
    {
        offset = value;
    }
    internal double GetWidth()
    {
        if (!widthComputed)
        {
            // Measured from the typeface and font size only, not from the text; widthComputed is
            // never reset, so later font or size changes keep the first result.
            width = GetFont().GetTypeface().MeasureWidth(GetFontSize());
            widthComputed = true;
        }
        return width;
    }
}
