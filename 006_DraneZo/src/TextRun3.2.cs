/*
 * Holds a text run with its colour, font and measurer. It caches its measured size until the text
 * changes and turns itself into one text fragment for drawing.
 */
using System.Drawing;

internal sealed class TextRun3 : AnnotationBase
{
    private readonly StyledFont font;

    private ColorValue6 color;

    private string text;

    private readonly TextMeasurer6 measurer;

    /// <summary>
    /// SizeF.Empty means the size has not been measured yet. Text that really measures 0 by 0 is
    /// therefore measured again on every call.
    /// </summary>
    private SizeF size = SizeF.Empty;

    public TextRun3(ColorValue6 color, StyledFont font, string text, TextMeasurer6 measurer)
    {
        this.color = color;
        this.font = font;
        this.text = text;
        this.measurer = measurer;
    }

    public ColorValue6 GetStyle()
    {
        return color;
    }

    public void SetStyle(ColorValue6 value)
    {
        color = value;
    }

    public StyledFont GetFontInfo()
    {
        return font;
    }

    public string GetText()
    {
        return text;
    }

    public void Rescale(float width)
    {
        // Clearing the cached size makes MeasuredSize measure the shortened text.
        text = measurer.Truncate(this, width);
        size = SizeF.Empty;
    }

    public override SizeF MeasuredSize()
    {
        if (size == SizeF.Empty)
        {
            size = measurer.MeasureText(text, font);
        }

        return size;
    }

    public override Element4[] GetFragments()
    {
        return new Element4[1] { CreateFragment() };
    }

    public TextElement CreateFragment()
    {
        FontFactory fontFactory = FontFactory.GetDefault();
        StyledFont styledFont = fontFactory.CreateFont(font.FontName(), font.Size(), font.Style());
        // A null colour falls back to ColorValue6.Default for both colour arguments.
        ColorValue6 textColor = color != null ? color : ColorValue6.Default;
        return new TextElement(styledFont, textColor, color != null ? color : ColorValue6.Default, GetLocation(), text, MeasuredSize(), 0f);
    }
}
