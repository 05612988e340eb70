/*
 * Holds the words of one line of text and measures them through each word's parent. The width
 * methods read the same word list, so callers fill it through GetWords before measuring.
 */
using System.Collections.Generic;
using System.Text;

internal sealed class TextLine3
{
    private List<TextFormat> words = new List<TextFormat>();

    public TextLine3()
    {
    }

    public List<TextFormat> GetWords()
    {
        return words;
    }

    public override string ToString()
    {
        StringBuilder builder = new StringBuilder();
        foreach (TextFormat word in GetWords())
        {
            builder.Append(word.ToString());
        }
        return builder.ToString();
    }

    internal float MeasureWidth()
    {
        float width = 0f;
        foreach (TextFormat word in words)
        {
            // A word without a parent adds nothing to the width.
            if (word.GetParent() == null)
            {
                continue;
            }
            if (word.GetName().Length > 0)
            {
                width += word.GetParent().MeasureText(word.GetName());
            }
            // Adds the name length times the word's size on top of the measured text, so "abc" at
            // size 0.5 adds 1.5.
            width += word.GetName().Length * word.GetSize();
        }
        return width;
    }

    internal float MeasureTrailingWidth()
    {
        // Needs at least one word that has a parent. An empty list makes the index −1, which
        // throws.
        TextFormat last = words[words.Count - 1];
        return last.GetParent().GetFontMetrics().GetCharWidth(' ', last.GetParent().GetFontSize());
    }

    internal float MeasureLeadingWidth()
    {
        float width = 0f;
        for (int i = 0; i < words.Count; i++)
        {
            TextFormat word = words[i];
            // For example, words "ab" and "cd ef" measure "ab" and then "cd", and stop there. A
            // first word that starts with a space adds nothing and does not stop the loop, but a
            // later word that starts with a space stops it.
            int spaceIndex = word.GetName().IndexOf(' ');
            if (spaceIndex != -1)
            {
                if (spaceIndex != 0)
                {
                    width += word.GetParent().MeasureText(word.GetName().Substring(0, spaceIndex));
                    break;
                }
                if (i != 0)
                {
                    break;
                }
            }
            else
            {
                width += word.GetParent().MeasureText(word.GetName());
            }
        }
        return width;
    }
}
