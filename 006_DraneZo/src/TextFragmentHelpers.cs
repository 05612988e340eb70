using System.Text;
using DraneZo.Text;
using DraneZo;
using System.Collections.Generic;
using System;

/// <summary>
/// Row and fragment helpers for page text extraction; every row list passed in is expected to hold
/// at least one fragment.
/// </summary>
internal static class TextFragmentHelpers
{
    /// <summary>
    ///     Creates string from last charCount characters
    /// </summary>
    /// <param name="fragments">Source text fragments.</param>
    /// <param name="charCount">Required count of characters.</param>
    /// <returns>A string with requested character count or less if not enough characters in string.</returns>
    private static string LastNCharacters(List<TextFragment> fragments, int charCount)
    {
        if (fragments.Count == 0)
        {
            return string.Empty;
        }

        var sb = new StringBuilder();

        // find start fragment 
        var startFragment = 0;
        var gotLength = 0;
        // Walks back from the last fragment until the running length reaches charCount; if it
        // never does, startFragment stays 0 and every fragment is used.
        for (var i = fragments.Count - 1; i >= 0; i--)
        {
            gotLength += fragments[i].Text.Length;
            if (gotLength >= charCount)
            {
                startFragment = i;
                break;
            }
        }

        // Also covers the exact-fit case, where whole fragments from startFragment already give
        // charCount characters.
        if (gotLength <= charCount)
        {
            for (var i = startFragment; i < fragments.Count; ++i)
            {
                sb.Append(fragments[i].Text);
            }
        }
        else if (startFragment == fragments.Count - 1)
        {
            // charCount is inside fragment, calcluate length to cut
            var cutLength = fragments[startFragment].Text.Length - charCount;

            // cutLength is the surplus at the front of the only fragment used, e.g. "abcdefgh"
            // with charCount 5 gives 3.
            ArrayHelper.AppendTail(sb, fragments[startFragment].Text, cutLength);
        }
        else
        {
            // calculate cut length
            var cutLength = gotLength - charCount;

            // add trimmed fragment
            ArrayHelper.AppendTail(sb, fragments[startFragment].Text, cutLength);

            // add other fragments

            for (var i = startFragment + 1; i < fragments.Count; ++i)
            {
                sb.Append(fragments[i].Text);
            }
        }

        return sb.ToString();
    }

    /// <summary>
    ///     Creates string from first charCount characters
    /// </summary>
    /// <param name="fragments">Source text fragments.</param>
    /// <param name="charCount">Required count of characters.</param>
    /// <returns>A string with requested character count or less if not enough characters in string.</returns>
    private static string FirstNCharacters(List<TextFragment> fragments, int charCount)
    {
        if (fragments.Count == 0)
        {
            return string.Empty;
        }

        var sb = new StringBuilder();
        TextFragment? lastFragment = null;
        foreach (var fragment in fragments)
        {
            lastFragment = fragment;

            // Once the builder would exceed charCount, only the missing prefix is taken; later
            // fragments add nothing because the length already equals charCount.
            if (sb.Length + lastFragment.Text.Length > charCount)
            {
                // add part of text, if needed
                if (sb.Length < charCount)
                {
                    var cutLength = charCount - sb.Length;
                    // Example: "abcdef","ghijk" with charCount 10 appends "abcdef" then "ghij".
                    sb.Append(lastFragment.Text, 0, cutLength);
                }

                continue;
            }

            sb.Append(lastFragment.Text);
        }

        return sb.ToString();
    }

    /// <summary>
    ///     Checks if a text fragment is separated from the next one.
    /// </summary>
    /// <param name="textFragments">Text fragments.</param>
    /// <param name="fragmentId">Index of the current fragment.</param>
    /// <returns>True if fragment is separated from next one.</returns>
    internal static bool IsGapAfterFragment(IReadOnlyList<TextFragment> textFragments, int fragmentId)
    {
        // The last fragment, or an index past the end, has no neighbour and is never reported as
        // separated.
        if (fragmentId >= textFragments.Count - 1)
        {
            return false;
        }

        return NextFragmentSeparated(textFragments[fragmentId], textFragments[fragmentId + 1]);
    }

    /// <summary>
    ///     Checks if a text fragment is separated from next one. The threshold is a fraction of the current fragment height.
    /// </summary>
    /// <param name="currentFragment">Current fragment.</param>
    /// <param name="nextFragment">Next fragment.</param>
    /// <returns>True if fragment is separated from next one.</returns>
    private static bool NextFragmentSeparated(TextFragment currentFragment, TextFragment nextFragment)
    {
        // Gap threshold scales with the current fragment's height: a height of 22 gives about 3.0
        // units. Overlapping or touching fragments give a gap of zero or less and never count as
        // separated.
        var separatorSize = currentFragment.Rectangle.Height * 0.13636;

        return nextFragment.Rectangle.LLX - currentFragment.Rectangle.URX > separatorSize;
    }

    /// <summary>
    ///     Checks if the next row continues the current one.
    /// </summary>
    /// <param name="textFragmentListsByRows">Text fragments grouped by rows.</param>
    /// <param name="i">First list (row) index to check.</param>
    /// <returns>True if the next row continues the current one.</returns>
    internal static bool IsContinuationOfParagraph(
        List<List<TextFragment>> textFragmentListsByRows,
        int i)
    {
        // The last row never continues into anything.
        if (i >= textFragmentListsByRows.Count - 1)
        {
            return false;
        }

        var current = textFragmentListsByRows[i];
        var next = textFragmentListsByRows[i + 1];
        // Only the first fragment of the next row and the last fragment of the current row are
        // inspected.
        var currentLastFragmentData = current[current.Count - 1].Text;

        return !next[0].Text.StartsWith(StringDecoder2.GetString(1580706615))
               && !currentLastFragmentData.EndsWith(StringDecoder2.GetString(1580706615))
               && !currentLastFragmentData.EndsWith(StringDecoder2.GetString(1580698598));
    }

    /// <summary>Checks if the current row and the next row should be merged into one block.</summary>
    /// <param name="textFragmentListsByRows">Text fragments grouped by rows.</param>
    /// <param name="hyperlinks">Hyperlinks on the page.</param>
    /// <param name="i">First list (row) index to check.</param>
    /// <returns>Return true if the rows should be merged, otherwise return false.</returns>
    internal static bool ShouldMergeBlocks(
        List<List<TextFragment>> textFragmentListsByRows,
        IReadOnlyList<HyperlinkInfo> hyperlinks,
        int i)
    {
        if (i >= textFragmentListsByRows.Count - 1)
        {
            return false;
        }

        var current = textFragmentListsByRows[i];
        var next = textFragmentListsByRows[i + 1];
        var currentLastFragmentData = current[current.Count - 1].Text;
        var nextFirstFragmentData = next[0].Text;

        HyperlinkInfo currentHyperlink = null;
        HyperlinkInfo nextHyperlink = null;
        // When both boundary fragments fall on links with the same text, the rows are treated as
        // one link split over two lines and false is returned before any text test.
        if (FindOverlappingItem(
                current[current.Count - 1],
                hyperlinks,
                out currentHyperlink)
            && FindOverlappingItem(
                next[0],
                hyperlinks,
                out nextHyperlink))
        {

            if (currentHyperlink.GetText() == nextHyperlink.GetText())
            {
                return false;
            }
        }

        // A short boundary fragment is widened with text from its neighbours in the same row, up
        // to 25 characters, so the end-of-row tests see enough context.
        if (currentLastFragmentData.Length < 25)
        {
            currentLastFragmentData = LastNCharacters(current, 25);
        }

        // The start of the next row is likewise widened to 10 characters.
        if (nextFirstFragmentData.Length < 10)
        {
            nextFirstFragmentData = FirstNCharacters(next, 10);
        }

        return HasNoNextLine(currentLastFragmentData, nextFirstFragmentData);
    }

    /// <summary>Appends two spaces and a line break.</summary>
    /// <param name="stringBuilder">Target string builder.</param>
    internal static void AppendLineBreak(StringBuilder stringBuilder)
    {
        stringBuilder.Append(' ').Append(' ');
        stringBuilder.Append('\n');
    }

    /// <summary>
    ///     Checks if a text row ends a block.
    /// </summary>
    /// <param name="lastRowText">Last row text.</param>
    /// <param name="nextRowText">Following row text.</param>
    /// <returns>True if ends a block.</returns>
    private static bool HasNoNextLine(string lastRowText, string nextRowText)
    {
        // The order matters: option names and numbered starts are decided before the upper-case
        // tests.
        if (ArgumentScanner.IsOptionName(nextRowText))
        {
            return true;
        }

        // if end - with :;
        if (ColonEnd(lastRowText) && NumberStart(nextRowText))
        {
            return true;
        }

        // Any leading number such as "2 " or "1.3 " counts, even when the previous row does not
        // end with a colon.
        if (AnyStartingNumber(nextRowText))
        {
            return true;
        }

        var isUpperAfterPrefix = ArgumentScanner.IsUpperAfterPrefix(nextRowText);
        if (isUpperAfterPrefix)
        {
            if (DotEnd(lastRowText))
            {
                return true;
            }
        }

        // An upper-case start also counts after a table-of-contents style row ending in a dot
        // leader and a number.
        return isUpperAfterPrefix && EndsWithSectionNumber(lastRowText);
    }

    /// <summary>Does end has dot.</summary>
    /// <param name="s">s.</param>
    /// <returns>Return true if end has dot, else return false.</returns>
    private static bool DotEnd(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return false;
        }

        // Trailing whitespace is skipped; any other final character means false.
        for (var i = s.Length - 1; i >= 0; i--)
        {
            if (s[i].Equals('.'))
            {
                return true;
            }

            if (char.IsWhiteSpace(s[i]))
            {
                continue;
            }

            return false;
        }

        return false;
    }

    /// <summary>Does end has colon.</summary>
    /// <param name="s">s.</param>
    /// <returns>Return true if end has colon, else return false.</returns>
    private static bool ColonEnd(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return false;
        }

        // Either a colon or a semicolon, ignoring trailing whitespace, counts.
        for (var i = s.Length - 1; i >= 0; i--)
        {
            if (s[i].Equals(':'))
            {
                return true;
            }

            if (s[i].Equals(';'))
            {
                return true;
            }

            if (char.IsWhiteSpace(s[i]))
            {
                continue;
            }

            return false;
        }

        return false;
    }

    /// <summary>Does start has number.</summary>
    /// <param name="s">s.</param>
    /// <returns>Return true if start has number , else return false.</returns>
    private static bool NumberStart(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return false;
        }

        // Leading whitespace is skipped; only the first visible character decides.
        for (var i = 0; i < s.Length; i++)
        {
            var c = s[i];

            if (PdfUtility.IsDecimalDigit(c) || string.Equals(c.ToString(), StringDecoder2.GetString(1580707054)) || c.Equals('-'))
            {
                return true;
            }

            if (char.IsWhiteSpace(c))
            {
                continue;
            }

            return false;
        }

        return false;
    }

    /// <summary>Checks if string starts with a number followed by whitespace.</summary>
    /// <param name="s">s.</param>
    /// <returns>Return true if has starting number, else return false.</returns>
    private static bool AnyStartingNumber(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return false;
        }

        // Accepts digit groups split by single dots, ending at whitespace: "12 x", "1.2 x" and "1.
        // x" give true; "1..2", ".5" and "12" with nothing after give false.
        var hasDigit = false;
        var hasSeparator = false;
        for (var i = 0; i < s.Length; i++)
        {
            var c = s[i];
            if (PdfUtility.IsDecimalDigit(c))
            {
                hasSeparator = false;
                hasDigit = true;
            }
            else if (c.Equals('.'))
            {
                if (hasSeparator || !hasDigit)
                {
                    return false;
                }

                hasSeparator = true;
                hasDigit = false;
            }
            else if (char.IsWhiteSpace(c))
            {
                if (hasDigit || hasSeparator)
                {
                    return true;
                }
            }
            else
            {
                return false;
            }
        }

        return false;
    }

    /// <summary>Checks if string ends with a dot leader followed by a number.</summary>
    /// <param name="s">S.</param>
    /// <returns>Return true if ends with a section number, else return false.</returns>
    public static bool EndsWithSectionNumber(string s)
    {
        if (string.IsNullOrEmpty(s))
        {
            return false;
        }

        // Reads backwards: trailing whitespace, a number, then at least three dots each optionally
        // spaced. "Intro....12" and "Intro . . . 12" give true; "Intro..12" gives false.
        var index = s.Length - 1;
        for (; index >= 0 && char.IsWhiteSpace(s[index]); index--)
        {
            // skip whitespace in the end
        }

        if (index < 0)
        {
            return false;
        }

        var digitCount = 0;
        for (; index >= 0 && char.IsDigit(s[index]); index--)
        {
            digitCount++;
        }

        if (digitCount == 0)
        {
            return false;
        }

        for (; index >= 0 && char.IsWhiteSpace(s[index]); index--)
        {
            // skip whitespace between number and dot
        }

        if (index < 0)
        {
            return false;
        }

        var separatorCount = 0;
        while (index >= 0)
        {
            for (; index >= 0 && char.IsWhiteSpace(s[index]); index--)
            {
            }

            if (index < 0 || s[index] != '.')
            {
                break;
            }

            index--;
            separatorCount++;

            // count next whitespaces
            for (var i = 0; index >= 0 && char.IsWhiteSpace(s[index]) && i < 4; i++, index--)
            {
            }
        }

        return separatorCount >= 3;
    }

    internal static bool SameTextStyle(FontStyleState prevWord, TextState currFragmentTextState)
    {
        // A missing state on either side is never treated as the same style.
        if (prevWord == null)
        {
            return false;
        }

        if (currFragmentTextState == null)
        {
            return false;
        }

        if (prevWord.GetUnderline() != currFragmentTextState.Underline)
        {
            return false;
        }

        return prevWord.GetStrikeOut() == currFragmentTextState.StrikeOut
               && prevWord.GetSuperscript() == currFragmentTextState.Superscript
               && prevWord.GetSubscript() == currFragmentTextState.Subscript
               && prevWord.GetStyle() == currFragmentTextState.FontStyle;
    }

    internal static bool SameTextStyle(TextState a, TextState b)
    {
        // Two null states also compare as different.
        if (a == null)
        {
            return false;
        }

        if (b == null)
        {
            return false;
        }

        if (a.Underline != b.Underline)
        {
            return false;
        }

        return a.StrikeOut == b.StrikeOut
               && a.Superscript == b.Superscript
               && a.Subscript == b.Subscript
               && a.FontStyle == b.FontStyle;
    }

    /// <summary>
    /// Coverage is measured against the area of a only, so the test is not symmetric: a 10x10
    /// fragment with 8x10 of it under b gives 0.8.
    /// </summary>
    internal static bool HasSufficientOverlap(Rectangle a, Rectangle b, float threshold)
    {
        // Prima facie checks
        if (b.LLX > a.URX || b.URX < a.LLX)
        {
            return false;
        }

        if (b.LLY > a.URY || b.URY < a.LLY)
        {
            return false;
        }

        // Intersection rectangle coords
        var xLeft = a.LLX > b.LLX ? a.LLX : b.LLX;
        var xRight = a.URX < b.URX ? a.URX : b.URX;

        if (xLeft <= xRight)
        {
            var yBottom = a.LLY > b.LLY ? a.LLY : b.LLY;
            var yTop = a.URY < b.URY ? a.URY : b.URY;

            if (yBottom <= yTop)
            {
                var area = (a.URY - a.LLY) * (a.URX - a.LLX);

                // чем ближе к единице, тем выше похожесть объекта и кандидата.
                var areaCoverage = (yTop - yBottom) * (xRight - xLeft) / area;

                if (areaCoverage >= threshold)
                {
                    return true;
                }
            }
        }

        return false;
    }

    internal static bool FindOverlappingItem(
        TextFragment textFragment,
        IEnumerable<HyperlinkInfo> hyperlinkList,
        out HyperlinkInfo result)
    {
        HyperlinkInfo hyperlink = null;
        result = null;
        foreach (var currentHyperlink in hyperlinkList)
        {
            hyperlink = currentHyperlink;
            // The first link in list order that covers at least 70% of the fragment wins; later
            // matches are ignored.
            if (HasSufficientOverlap(
                    textFragment.Rectangle,
                    hyperlink.GetBounds(),
                    0.7f))
            {
                result = hyperlink;
                return true;
            }
        }

        return false;
    }
}
