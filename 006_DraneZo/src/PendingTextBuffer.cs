/*
 * A list of text pieces that can report whether all of them together are blank.
 */
using System.Collections.Generic;

internal sealed class PendingTextBuffer
    : List<string>
{
    /// <summary>
    /// Returns true for an empty list, or when every piece holds only space, tab, newline, form
    /// feed and carriage return. Any other character, including other Unicode whitespace, returns
    /// false at once. Empty strings add nothing, so a list of only empty strings counts as blank.
    /// </summary>
    internal bool IsWhitespaceOnly()
    {
        if (Count == 0)
        {
            return true;
        }

        foreach (
            string
                item in this)
        {
            string
                text =
                    item;
            int
                length =
                    text.Length;
            for (
                int
                    i =
                        0;
                i <
                length;
                i++)
            {
                char
                    c =
                        text[
                            i];
                switch (c
                    )
                {
                default:
                    return false;
                case ' ':
                case '\t':
                case '\n':
                case '\f':
                case '\r':
                    break;
                }
            }
        }

        return true;
    }
}
