/*
 * Splits its list on spaces, dropping empty parts; Match returns 1 when NodeType is 1, the node
 * has paint names and names.bfbr, with OrdinalIgnoreCase, holds for every word, else 3.
 */
using System;

internal sealed class WordListMatcher : Filter2
{
    private readonly string[] words;

    public WordListMatcher(string wordList)
    {
        words = wordList.Split(new char[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
    }

    public override short Match(Node3 node)
    {
        if (node.NodeType != 1)
        {
            return 3;
        }
        if (!ContainsAllWords(node))
        {
            return 3;
        }
        return 1;
    }

    private bool ContainsAllWords(Node3 node)
    {
        PathSegments segments = ((Element6)node).fgss();
        if (segments == null || !segments.HasPaint())
        {
            return false;
        }
        NameSet2 names = segments.GetPaint();
        // Stays false if the list split to no words, such as "  ", so such a matcher never returns
        // 1.
        bool matched = false;
        for (int i = 0; i < words.Length; i++)
        {
            if (!names.bfbr(words[i], StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }
            matched = true;
        }
        return matched;
    }
}
