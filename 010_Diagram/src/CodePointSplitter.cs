/*
 * Splits a string into Unicode code points, each paired with the UTF-16 index where it starts, and
 * turns a code point back into one or two chars. A regex finds high-low surrogate pairs, which are
 * merged into one value; every other char, including an unpaired surrogate, is kept as its own
 * value. If the regex cannot be built, no merging happens and each char stands alone. One shared
 * instance is reached through GetInstance.
 */
using System.Text.RegularExpressions;
using System;
using System.Collections;

internal sealed class CodePointSplitter
{
    private System.Text.RegularExpressions.Regex surrogateRegex;
    private bool regexAvailable;

    private CodePointSplitter()
    {
        try
        {
            surrogateRegex = new System.Text.RegularExpressions.Regex(@"[\uD800-\uDBFF][\uDC00-\uDFFF]");
            regexAvailable = true;
        }
        catch
        {
            regexAvailable = false;
        }
    }

    private static readonly CodePointSplitter instance = new CodePointSplitter();

    internal IntPair[] SplitCodePoints(string text)
    {
        if (text == null || text.Length == 0)
        {
            return new IntPair[0];
        }
        System.Collections.ArrayList list = new System.Collections.ArrayList();
        int iStart = 0;
        if (regexAvailable)
        {
            System.Text.RegularExpressions.MatchCollection matches = surrogateRegex.Matches(text);
            foreach (System.Text.RegularExpressions.Match match in matches)
            {
                for (int i = iStart; i < match.Index; i++)
                {
                    list.Add(new IntPair(text[i], i));
                }
                // Example: D83D DE00 gives 0x200 + 0x3D * 0x400 + 0x10000 = 0x1F600.
                int iSimilarChar = ((match.Value[1] - 0xDC00) + ((match.Value[0] - 0xD800) * 0x400) + 0x10000);
                list.Add(new IntPair(iSimilarChar, match.Index));
                // Skip both units of the pair; chars before the next match are copied one by one.
                iStart = match.Index + 2;
            }
        }
        for (int i = iStart; i < text.Length; i++)
        {
            list.Add(new IntPair(text[i], i));
        }
        IntPair[] res = new IntPair[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            res[i] = (IntPair)list[i];
        }
        return res;
    }

    internal char[] ToSurrogatePair(int iNum)
    {
        if (iNum < 0x10000)
        {
            return new[] { (char)iNum };
        }
        char[] res = new char[2];
        int iTemp = iNum - 0x10000;
        int iDiv = 1024;
        // Reverses the merge: 0x1F600 - 0x10000 = 0xF600, giving high 0xD800 + 0x3D and low 0xDC00
        // + 0x200.
        res[0] = (char)((iTemp / iDiv) + 0xD800);
        res[1] = (char)((iTemp % iDiv) + 0xDC00);
        return res;
    }

    internal string ToUtf16String(int iNum)
    {
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        char[] arrChars = ToSurrogatePair(iNum);
        foreach (char ch in arrChars)
        {
            sb.Append(ch);
        }
        return sb.ToString();
    }

    internal static CodePointSplitter GetInstance()
    {
        return instance;
    }
}
