using System;

/// <summary>
/// Scanning helpers for <see cref="TextCursor"/>.
/// </summary>
internal static class ReaderExtensions
{
    /// <summary>
    /// Checks whether every remaining character belongs to the character class; the position is restored.
    /// </summary>
    /// <param name="source">The cursor.</param>
    /// <returns>True when all remaining characters match.</returns>
    public static bool TryMatchChar(this TextCursor source)
    {
        // Position is saved so the scan can look ahead and then restore, leaving the cursor where
        // it was on both outcomes.
        int startPosition = source.GetPosition();

        while (true)
        {
            char currentChar = source.NextChar();

            // The zero character marks the end; reaching it means every remaining character
            // matched, and an empty remainder also counts as a match.
            if (currentChar == '\0')
            {
                source.Seek(startPosition);
                return true;
            }

            if (!CharClass.halh(currentChar))
            {
                break;
            }
        }

        source.Seek(startPosition);
        return false;
    }

    /// <summary>
    /// Moves a marked cursor to the end of the source when it is neither at the start nor at the end.
    /// </summary>
    /// <param name="source">The cursor.</param>
    public static void ResetPosition(this TextCursor source)
    {
        ResetPosition(source, false);
    }

    /// <summary>
    /// Moves a marked cursor to the end of the source when forced or when it is neither at the start nor at the end.
    /// </summary>
    /// <param name="source">The cursor.</param>
    /// <param name="force">True to move in any case.</param>
    public static void ResetPosition(this TextCursor source, bool force)
    {
        // The work happens on a marked copy that is disposed at the end of the block, so whether
        // the move reaches the given cursor depends on the marker.
        using (var testSource = source.Mark())
        {
            // A cursor at the start or already at the end is left alone unless forced.
            if (force || (testSource.GetPosition() != 0 && testSource.GetPosition() != testSource.GetSource().Length()))
            {
                testSource.Seek(testSource.GetSource().Length());
            }
        }
    }

    /// <summary>
    /// Checks, ignoring case, whether <paramref name="searchStr"/> follows in the <paramref name="source"/>.
    /// </summary>
    /// <param name="source">The cursor.</param>
    /// <param name="searchStr">The text to look for.</param>
    /// <returns>True when the text follows.</returns>
    public static bool MatchesAhead(this TextCursor source, string searchStr)
    {
        return source.MatchesAhead(searchStr: searchStr, startIndex: 0, caseSensitive: false);
    }

    /// <summary>
    /// Checks, ignoring case, whether <paramref name="searchStr"/> follows at an offset in the <paramref name="source"/>.
    /// </summary>
    /// <param name="source">The cursor.</param>
    /// <param name="searchStr">The text to look for.</param>
    /// <param name="startIndex">Offset from the current position.</param>
    /// <returns>True when the text follows.</returns>
    public static bool MatchesAhead(this TextCursor source, string searchStr, int startIndex)
    {
        return source.MatchesAhead(searchStr, startIndex: startIndex, caseSensitive: false);
    }

    /// <summary>
    /// Checks whether <paramref name="searchStr"/> follows at an offset in the <paramref name="source"/>.
    /// </summary>
    /// <param name="source">The cursor.</param>
    /// <param name="searchStr">The text to look for.</param>
    /// <param name="startIndex">Offset from the current position.</param>
    /// <param name="caseSensitive">True to compare exactly; false to ignore case.</param>
    /// <returns>True when the text follows.</returns>
    public static bool MatchesAhead(this TextCursor source, string searchStr, int startIndex, bool caseSensitive)
    {
        // The offset is added to the current position and the cursor itself never moves.
        int startPosition = source.GetPosition() + startIndex;
        TextBuffer buffer = source.GetSource();

        // The text must end on or before the last index of the buffer; a 3-character search from
        // position 8 in a 10-long buffer fails this check.
        if (buffer.Length() - startPosition < searchStr.Length)
        {
            return false;
        }

        int bufferIndex = startPosition;
        for (int i = 0; i < searchStr.Length; i++)
        {
            if (caseSensitive)
            {
                if (searchStr[i] != buffer[bufferIndex])
                {
                    return false;
                }
            }
            else if (char.ToUpper(searchStr[i]) != char.ToUpper(buffer[bufferIndex]))
            {
                return false;
            }

            bufferIndex++;
        }

        return true;
    }

    /// <summary>
    /// Reads while the characters are contained in <paramref name="characters"/> and returns the span read.
    /// </summary>
    /// <param name="source">The cursor.</param>
    /// <param name="characters">Characters to read.</param>
    /// <returns>The range read.</returns>
    public static IndexRange ReadWhileAny(this TextCursor source, char[] characters)
    {
        int startIndex = source.GetPosition();
        bool found;
        char currentChar;
        int length = characters.Length;

        do
        {
            found = false;
            // The zero character stops reading, so a zero inside the text ends the span like the
            // end of the source.
            currentChar = source.PeekChar();
            if (currentChar == '\0')
            {
                break;
            }

            for (int i = 0; i < length; i++)
            {
                // Each character is tested against the whole set; the loop stops at the first
                // character not in it, giving an empty range when the first one fails.
                if (currentChar == characters[i])
                {
                    found = true;
                    source.Advance();
                    break;
                }
            }
        } while (found);

        return new IndexRange(startIndex, source.GetPosition() - startIndex);
    }

    /// <summary>
    /// Reads up to the first character contained in <paramref name="characters"/> and returns the span read.
    /// </summary>
    /// <param name="source">The cursor.</param>
    /// <param name="characters">Stop characters.</param>
    /// <returns>The range read.</returns>
    public static IndexRange ReadUntilAny(this TextCursor source, char[] characters)
    {
        int startIndex = source.GetPosition();
        bool found = true;
        char currentChar;
        int length = characters.Length;

        do
        {
            // Only peeked, so the stop character is not consumed and the cursor rests on it.
            currentChar = source.PeekChar();

            if (currentChar == '\0')
            {
                break;
            }

            for (int i = 0; i < length; i++)
            {
                if (currentChar == characters[i])
                {
                    found = false;
                    break;
                }
            }

            // found turns false only on a stop character, which ends the loop without advancing.
            if (found)
            {
                source.Advance();
            }
        } while (found);

        return new IndexRange(startIndex, source.GetPosition() - startIndex);
    }

    /// <summary>
    /// Reads while the characters satisfy <paramref name="function"/> and returns the span read.
    /// </summary>
    /// <param name="source">The cursor.</param>
    /// <param name="function">The character test.</param>
    /// <returns>The range read.</returns>
    public static IndexRange ReadWhile(this TextCursor source, Func<char, bool> function)
    {
        int startIndex = source.GetPosition();

        while (true)
        {
            char currentChar = source.PeekChar();

            // The end test comes first, so the predicate is never called with the zero character.
            if (currentChar == '\0' || !function(currentChar))
            {
                break;
            }

            source.Advance();
        }

        return new IndexRange(startIndex, source.GetPosition() - startIndex);
    }

    /// <summary>
    /// Reads one character and returns the span read.
    /// </summary>
    /// <param name="source">The cursor.</param>
    /// <returns>The range read.</returns>
    public static IndexRange ReadOne(this TextCursor source)
    {
        int startIndex = source.GetPosition();
        // At the end the position may not move, giving a range of zero length.
        source.NextChar();
        return new IndexRange(startIndex, source.GetPosition() - startIndex);
    }

    /// <summary>
    /// Reads up to the specified number of characters and returns the span read.
    /// </summary>
    /// <param name="source">The cursor.</param>
    /// <param name="count">Number of characters.</param>
    /// <returns>The range read.</returns>
    public static IndexRange ReadCount(this TextCursor source, int count)
    {
        int startIndex = source.GetPosition();

        // A zero or negative count reads nothing; reading stops early at the end, so the range can
        // be shorter than asked.
        for (; count > 0; count--)
        {
            if (source.NextChar() == '\0')
            {
                break;
            }
        }

        return new IndexRange(startIndex, source.GetPosition() - startIndex);
    }
}
