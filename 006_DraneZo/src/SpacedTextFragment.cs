/*
 * Wraps a text fragment whose text is extended, either by a trailing newline or by a number of
 * spaces that also widen its rectangle. In the spaced form, character rectangles past the original
 * text are built as equal-width cells to the right of the last real character.
 */
using System;
using System.Text;
using DraneZo;
using DraneZo.Text;

internal sealed class SpacedTextFragment : DiffElement
{
    private readonly int spaceCount;
    private readonly double spaceWidth;
    /// <summary>
    /// spaceCount stays 0 here, so GetCharacterRectangle rejects any index at or past the original
    /// text length.
    /// </summary>
    internal SpacedTextFragment(TextFragment fragment, bool appendNewLine)
        : base(fragment)
    {
        if (appendNewLine)
        {
            SetText(fragment.Text + Environment.NewLine);
        }
    }

    /// <summary>
    /// Example: a width of 6 over 3 spaces gives spaceWidth 2 and moves URX out by 6. A count of 0
    /// keeps the base text and rectangle.
    /// </summary>
    internal SpacedTextFragment(TextFragment fragment, int count, double width)
        : base(fragment)
    {
        spaceCount = count;
        if (spaceCount == 0)
        {
            return;
        }
        spaceWidth = width / count;
        SetText(fragment.Text + BuildSpaces(count));
        SetRectangle(new Rectangle(fragment.Rectangle.LLX, fragment.Rectangle.LLY, fragment.Rectangle.URX + width, fragment.Rectangle.URY, true));
    }

    internal override Rectangle GetCharacterRectangle(int index)
    {
        if (index < GetFragment().Text.Length)
        {
            return base.GetCharacterRectangle(index);
        }
        // Valid indexes end at the original length plus spaceCount minus one.
        if (index > spaceCount + GetFragment().Text.Length - 1)
        {
            throw new ArgumentException(StringDecoder2.GetString(1581170188));
        }
        Rectangle rectangle = base.GetCharacterRectangle(GetFragment().Text.Length - 1);
        // num is the 1-based position of the space. With text "ab", spaceWidth 2 and index 3, num
        // is 2, so the cell runs from 2 to 4 units right of the last real character's URX.
        int num = index - GetFragment().Text.Length + 1;
        return new Rectangle(rectangle.URX + (num - 1) * spaceWidth, rectangle.LLY, rectangle.URX + num * spaceWidth, rectangle.URY, true);
    }

    private string BuildSpaces(int count)
    {
        if (count == 1)
        {
            return StringDecoder2.GetString(1580706615);
        }
        StringBuilder stringBuilder = new StringBuilder(count);
        for (int i = 0; i < count; i++)
        {
            stringBuilder.Append(' ');
        }
        return stringBuilder.ToString();
    }
}
