/*
 * Finds delimited spans in text: $$…$$, $…$, \[…\] and \(…\). Each span becomes a ChildItem
 * holding the full matched text, the trimmed inner content, and a start index with an exclusive
 * end index. ParseTokens walks the text once; at each position it tries the four parsers in order
 * and jumps past the first match. Unclosed delimiters produce nothing, and scanning simply
 * continues one character later.
 */
using System.Collections.Generic;

internal sealed class TemplateParser
{
    public static List<ChildItem> ParseTokens(string text)
    {
        List<ChildItem> items = new List<ChildItem>();
        int position = 0;
        while (position < text.Length)
        {
            // $$ is tried before $; if no closing $$ exists, control falls through to the
            // single-dollar attempt at the same position.
            if (position < text.Length - 1 && text[position] == '$' && text[position + 1] == '$')
            {
                ChildItem item = ParseDoubleDollar(text, position);
                if (item != null)
                {
                    items.Add(item);
                    position = item.End;
                    continue;
                }
            }
            if (text[position] == '$')
            {
                ChildItem item = ParseSingleDollar(text, position);
                if (item != null)
                {
                    items.Add(item);
                    position = item.End;
                    continue;
                }
            }
            if (position < text.Length - 1 && text[position] == '\\' && text[position + 1] == '[')
            {
                ChildItem item = ParseBracketed(text, position);
                if (item != null)
                {
                    items.Add(item);
                    position = item.End;
                    continue;
                }
            }
            if (position < text.Length - 1 && text[position] == '\\' && text[position + 1] == '(')
            {
                ChildItem item = ParseParenthesized(text, position);
                if (item != null)
                {
                    items.Add(item);
                    position = item.End;
                    continue;
                }
            }
            // No span starts here, so the scan advances one character and may later find spans
            // inside an unclosed delimiter.
            position++;
        }
        return items;
    }

    /// <summary>
    /// Looks for the next "$$" after the opening pair. Example: "$$ y $$" gives Content "y", Start
    /// 0, End 7. "$$$$" gives empty content.
    /// </summary>
    private static ChildItem ParseDoubleDollar(string text, int start)
    {
        int position = start + 2;
        int contentStart = position;
        for (; position < text.Length - 1; position++)
        {
            if (text[position] == '$' && text[position + 1] == '$')
            {
                string content = text.Substring(contentStart, position - contentStart);
                return new ChildItem { Text = text.Substring(start, position + 2 - start), Content = content.Trim(), Start = start, End = position + 2 };
            }
        }
        return null;
    }

    /// <summary>
    /// A closing $ is rejected when another $ sits right after or right before it, and a newline
    /// ends the search with null. Together these rule out empty spans. Example: "a $x$ b" gives
    /// Text "$x$", Content "x", Start 2, End 5.
    /// </summary>
    private static ChildItem ParseSingleDollar(string text, int start)
    {
        int position = start + 1;
        int contentStart = position;
        for (; position < text.Length; position++)
        {
            if (text[position] == '$')
            {
                if (position + 1 < text.Length && text[position + 1] == '$')
                {
                    return null;
                }
                if (position > 0 && text[position - 1] == '$')
                {
                    return null;
                }
                if (position > contentStart)
                {
                    string content = text.Substring(contentStart, position - contentStart);
                    return new ChildItem { Text = text.Substring(start, position + 1 - start), Content = content.Trim(), Start = start, End = position + 1 };
                }
            }
            if (text[position] == '\n')
            {
                return null;
            }
        }
        return null;
    }

    /// <summary>
    /// Same scan as the double-dollar case, closed by "\]"; Text includes both backslash pairs.
    /// </summary>
    private static ChildItem ParseBracketed(string text, int start)
    {
        int position = start + 2;
        int contentStart = position;
        for (; position < text.Length - 1; position++)
        {
            if (text[position] == '\\' && text[position + 1] == ']')
            {
                string content = text.Substring(contentStart, position - contentStart);
                return new ChildItem { Text = text.Substring(start, position + 2 - start), Content = content.Trim(), Start = start, End = position + 2 };
            }
        }
        return null;
    }

    /// <summary>
    /// Same scan, closed by "\)".
    /// </summary>
    private static ChildItem ParseParenthesized(string text, int start)
    {
        int position = start + 2;
        int contentStart = position;
        for (; position < text.Length - 1; position++)
        {
            if (text[position] == '\\' && text[position + 1] == ')')
            {
                string content = text.Substring(contentStart, position - contentStart);
                return new ChildItem { Text = text.Substring(start, position + 2 - start), Content = content.Trim(), Start = start, End = position + 2 };
            }
        }
        return null;
    }
}
