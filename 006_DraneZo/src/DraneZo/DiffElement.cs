/*
 * Wraps a text fragment, copying its text and rectangle when constructed, and maps a character
 * index to that character's rectangle by walking the fragment's segments in order.
 */
namespace DraneZo;

internal class DiffElement
{
    private string text;
    private Rectangle rectangle;
    private readonly Text.TextFragment fragment;

    internal DiffElement(Text.TextFragment textFragment)
    {
        fragment = textFragment;
        SetText(textFragment.Text);
        SetRectangle(textFragment.Rectangle);
    }

    public string GetText()
    {
        return text;
    }

    protected void SetText(string text)
    {
        this.text = text;
    }

    public Rectangle GetRectangle()
    {
        return rectangle;
    }

    protected void SetRectangle(Rectangle rect)
    {
        rectangle = rect;
    }

    protected Text.TextFragment GetFragment()
    {
        return fragment;
    }

    internal virtual Rectangle GetCharacterRectangle(int i)
    {
        // num counts the characters in the segments already passed, so i - num is the position
        // inside the current segment.
        var num = 0;
        Rectangle rectangle = null;
        ++i;
        foreach (var segment in GetFragment().Segments)
        {
            if (i <= num + segment.Characters.Count)
            {
                rectangle = segment.Characters[i - num].Rectangle;
                break;
            }

            num += segment.Characters.Count;
        }

        // Stays null when the index lies beyond every segment.
        return rectangle;
    }
}
