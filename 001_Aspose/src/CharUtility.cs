/*
 * Splits a string into CharInfo elements, one per code point, each with its UTF-16 offset, and
 * turns such elements back into text. One regex is built for the single shared instance. Split
 * combines each two-unit match of that regex into one code point with the surrogate-pair formula.
 * If building the regex throws, every UTF-16 unit becomes its own element. SplitSingleChar
 * attaches variation-selector code points to the element before them through Next, and
 * ElementToString writes that Next back after its owner.
 */
using System;

internal sealed class CharUtility
{
    private System.Text.RegularExpressions.Regex regexTest;
    /// <summary>
    /// False when the regex constructor threw; Split then skips the match pass and its tail loop
    /// handles the whole string.
    /// </summary>
    private bool regexIsCompiled;
    private CharUtility()
    {
        try
        {
            regexTest = new System.Text.RegularExpressions.Regex(StringTable.xjd(-301301677));
            regexIsCompiled = true;
        }
        catch
        {
            regexIsCompiled = false;
        }
    }

    /// <summary>
    /// Created during type initialization, so the regex is built once and every caller of
    /// GetInstance shares it.
    /// </summary>
    private static readonly CharUtility instance = new CharUtility();

    internal CharInfo[] Split(string st)
    {
        if (st == null || st.Length == 0)
        {
            return new CharInfo[] { };
        }

        System.Collections.ArrayList charUtils = new System.Collections.ArrayList();
        int charIndex = 0;
        if (regexIsCompiled)
        {
            foreach (System.Text.RegularExpressions.Match match in regexTest.Matches(st))
            {
                // Units between the previous match and this one become single elements and keep
                // their own offsets.
                for (int i = charIndex; i < match.Index; i++)
                {
                    this.SplitSingleChar(new CharInfo(st[i], i), charUtils);
                }
                // Example: units 55357 and 56832 give (56832 - 56320) + (55357 - 55296) * 1024 +
                // 65536 = 512 + 62464 + 65536 = 128512.
                int intValue = ((char)match.Value[1]) - 56320 + (((char)match.Value[0]) - 55296) * 1024 + 65536;
                this.SplitSingleChar(new CharInfo(intValue,
                        match.Index), charUtils);
                // Resume after both units of the match so neither is emitted again as a single
                // element.
                charIndex = match.Index + 2;
            }
        }
        // Emits whatever follows the last match, or the whole string when no regex is available.
        for (int j = charIndex; j < st.Length; j++)
        {
            this.SplitSingleChar(new CharInfo(st[j], j), charUtils);
        }

        CharInfo[] result = new CharInfo[charUtils.Count];
        for (int k = 0; k < charUtils.Count; k++)
        {
            result[k] = (CharInfo)charUtils[k];
        }
        return result;
    }


    /// <summary>
    /// Code points 65024–65039 and 917760–917999 are the Unicode variation selectors. When an
    /// element already exists, such a selector becomes that element's Next, replacing any earlier
    /// one, instead of a new element. A selector at the very start is kept as its own element.
    /// </summary>
    private void SplitSingleChar(CharInfo curChar, System.Collections.ArrayList charUtils)
    {
        int intValue = curChar.Primary;
        if (charUtils.Count > 0)
        {
            if ((intValue >= 65024 && intValue <= 65039)
               || (intValue >= 917760 && intValue <= 917999))
            {
                ((CharInfo)charUtils[charUtils.Count - 1]).Next = curChar;
                return;
            }
        }
        charUtils.Add(curChar);
    }

    internal char[] ToUtf16(int codePoint)
    {
        // Code points below 65536 fit in one UTF-16 unit.
        if (codePoint < 65536)
        {
            return new char[] { (char)codePoint };
        }
        char[] resultArray = new char[2];
        int offset = codePoint - 65536;
        int mask10Bits = 1024;
        // Inverse of the formula in Split: 128512 gives offset 62976, high unit 55296 + 61 = 55357
        // and low unit 56320 + 512 = 56832.
        resultArray[0] = (char)((offset / mask10Bits) + 55296);
        resultArray[1] = (char)((offset % mask10Bits) + 56320);
        return resultArray;
    }

    internal String CodePointToString(int codePoint)
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        char[] convertedChars = this.ToUtf16(codePoint);
        foreach (char currchar in convertedChars)
        {
            result.Append(currchar);
        }
        return result.ToString();
    }


    internal String ElementToString(CharInfo charUtil)
    {
        System.Text.StringBuilder result = new System.Text.StringBuilder();
        // add main character
        result.Append(this.CodePointToString(charUtil.Primary));
        // if there is variance - add it
        if (charUtil.Next != null)
        {
            result.Append(this.CodePointToString(charUtil.Next.Primary));
        }
        return result.ToString();
    }

    /// <summary>
    /// Concatenates each element's text in order; the capacity counts elements, so surrogate pairs
    /// and selectors can grow the builder past it.
    /// </summary>
    internal String ElementsToString(CharInfo[] charUtils)
    {
        System.Text.StringBuilder convertedTest = new System.Text.StringBuilder(charUtils.Length);
        foreach (CharInfo currUtil in charUtils)
        {
            convertedTest.Append(this.ElementToString(currUtil));
        }
        return convertedTest.ToString();
    }

    internal static CharUtility GetInstance()
    {
        return instance;
    }
}
