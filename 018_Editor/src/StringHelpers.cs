using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;

/// <summary>
/// Represents the utility class for string manipulations.
/// </summary>
internal static class StringHelpers
{
    #region SubString Methods

    /// <summary>
    /// Gets a string from the specified index to the specified end index character.
    /// </summary>
    /// <param name="value">The string to get the substring from.</param>
    /// <param name="startIndex">The start index.</param>
    /// <param name="endIndex">The end index.</param>
    /// <param name="includeStart">Value indicating whether the substring should include the <paramref name="startIndex"/> character.</param>
    /// <param name="includeEnd">Value indicating whether the substring should include the <paramref name="endIndex"/> character.</param>
    /// <param name="lenientEnd">Value indicating whether the substring should be taken up to the end of the string when <paramref name="endIndex"/> overflows.</param>
    /// <returns>
    /// The specified substring, or empty string if nothing is to be included.
    /// </returns>
    internal static string SubstringRange(
        string value,
        int startIndex,
        int endIndex,
        bool includeStart,
        bool includeEnd,
        bool lenientEnd)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069187893));
        }

        int valueLength = value.Length;
        if (valueLength == 0)
        {
            throw new ArgumentException(StringResolver.bsm(-1069187904), StringResolver.bsm(-1069187854));
        }

        if (startIndex < 0)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069187953), startIndex, StringResolver.bsm(-1069187964));
        }

        if (startIndex >= valueLength)
        {
            throw new ArgumentOutOfRangeException(
                StringResolver.bsm(-1069187918),
                startIndex,
                StringResolver.bsm(-1069188017) + startIndex.ToString() + StringResolver.bsm(-1069188014) + valueLength.ToString());
        }

        if (endIndex < startIndex)
        {
            throw new ArgumentOutOfRangeException(
                StringResolver.bsm(-1069188090),
                endIndex,
                StringResolver.bsm(-1069188077) + endIndex.ToString() + StringResolver.bsm(-1069188064) + startIndex.ToString());
        }

        if (startIndex == endIndex)
        {
            // One character to read.
            if (includeStart && includeEnd)
            {
                return value.Substring(startIndex, 1);
            }

            return string.Empty;
        }

        if (endIndex - startIndex == 1)
        {
            // Two characters to read.
            if (includeStart && includeEnd)
            {
                return value.Substring(startIndex, 2);
            }

            if (!includeStart && !includeEnd)
            {
                return string.Empty;
            }

            if (includeStart)
            {
                return value.Substring(startIndex, 1);
            }

            return value.Substring(startIndex + 1, 1);
        }

        // At least three characters to read.
        int xstartIndex;
        if (includeStart)
        {
            xstartIndex = startIndex;
        }
        else
        {
            xstartIndex = startIndex + 1;
        }

        if (!lenientEnd && endIndex >= valueLength)
        {
            throw new ArgumentOutOfRangeException(
                StringResolver.bsm(-1069187108),
                endIndex,
                StringResolver.bsm(-1069188077) + endIndex.ToString() + StringResolver.bsm(-1069188014) + valueLength.ToString());
        }

        int xendIndex;
        if (lenientEnd && endIndex >= valueLength)
        {
            xendIndex = valueLength;
        }
        else
        {
            if (includeEnd)
            {
                xendIndex = endIndex + 1;
            }
            else
            {
                xendIndex = endIndex;
            }
        }

        return value.Substring(xstartIndex, xendIndex - xstartIndex);
    }

    /// <summary>
    /// Gets a string from the specified index up to, but not including, the specified end index
    /// character; an overflowing end index reads up to the end of the string.
    /// </summary>
    /// <param name="value">The string to get the substring from.</param>
    /// <param name="startIndex">The start index.</param>
    /// <param name="endIndex">The end index.</param>
    /// <returns>
    /// The specified substring.
    /// </returns>
    internal static string SubstringBetween(string value, int startIndex, int endIndex)
    {
        return SubstringRange(
            value,
            startIndex,
            endIndex,
            true,
            false,
            true);
    }

    /// <summary>
    /// Removes the specified substring from the beginning of specified string and returns the
    /// result.
    /// </summary>
    /// <param name="source">The source string to remove the token from.</param>
    /// <param name="trimToken">The token to remove.</param>
    /// <param name="comparison">
    /// The value that specifies the culture, case, and sort rules used in this comparison.
    /// </param>
    /// <returns>
    /// A string without the beginning token, or the source itself if it does not start with the
    /// specified token.
    /// </returns>
    internal static string TrimPrefix(string source, string trimToken, StringComparison comparison)
    {
        if (string.IsNullOrEmpty(source))
        {
            throw new ArgumentException(StringResolver.bsm(-1069199834), StringResolver.bsm(-1069187095));
        }

        if (string.IsNullOrEmpty(trimToken))
        {
            return source;
        }

        if (!source.StartsWith(trimToken, comparison))
        {
            return source;
        }

        return source.Substring(trimToken.Length);
    }

    /// <summary>
    /// Removes the specified substring from the end of specified string and returns the result.
    /// </summary>
    /// <param name="source">The source string to remove the token from.</param>
    /// <param name="trimToken">The token to remove.</param>
    /// <param name="comparison">
    /// The value that specifies the culture, case, and sort rules used in this comparison.
    /// </param>
    /// <returns>
    /// A string without the ending token, or the source itself if it does not end with the
    /// specified token.
    /// </returns>
    internal static string TrimSuffix(string source, string trimToken, StringComparison comparison)
    {
        if (string.IsNullOrEmpty(source))
        {
            throw new ArgumentException(StringResolver.bsm(-1069199834), StringResolver.bsm(-1069187098));
        }

        if (string.IsNullOrEmpty(trimToken))
        {
            return source;
        }

        if (!source.EndsWith(trimToken, comparison))
        {
            return source;
        }

        return source.Substring(0, source.Length - trimToken.Length);
    }

    #endregion

    #region Delimiting Methods

    /// <summary>
    /// Performs a replacement operation on a group of ranges on the specified string.
    /// </summary>
    /// <param name="value">The string object that contains substrings to replace.</param>
    /// <param name="mods">
    /// The ranges and replacer pairs with the range as a key.
    /// </param>
    /// <returns>
    /// A string that is returned from the replacement operation.
    /// </returns>
    internal static string ReplaceRanges(string value, IDictionary<TextSpan, string> mods)
    {
        if (value == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069187085));
        }

        if (value.Length == 0)
        {
            throw new ArgumentException(StringResolver.bsm(-1069187192), StringResolver.bsm(-1069187155));
        }

        if (CollectionHelpers.IsEmpty<KeyValuePair<TextSpan, string>>(mods))
        {
            return value;
        }

        TextSpan[] ranges = new TextSpan[mods.Keys.Count];
        mods.Keys.CopyTo(ranges, 0);
        if (ranges.Length > 1 && !TextSpan.bxu(ranges))
        {
            throw new ArgumentException(
                StringResolver.bsm(-1069187142),
                StringResolver.bsm(-1069187314));
        }

        StringBuilder sb = new StringBuilder(value.Length);
        int z = 0;
        TextSpan change = null;

        foreach (KeyValuePair<TextSpan, string> pair in mods)
        {
            if (change != null && TextSpan.bxv(change, pair.Key))
            {
                throw new ArgumentException(
                    StringResolver.bsm(-1069187301),
                    StringResolver.bsm(-1069187365));
            }

            sb.Append(value, z, pair.Key.Start() - z);
            sb.Append(pair.Value);

            z = pair.Key.End() + 1;
            change = pair.Key;
        }

        StringBuilderExtensions.AppendFrom(sb, value, z);
        return sb.ToString();
    }

    /// <summary>
    /// Searches for a substring between two specific strings and returns the range to extract.
    /// </summary>
    /// <param name="source">The string to search the delimiters in.</param>
    /// <param name="startDelim">The start delimiter string to search.</param>
    /// <param name="endDelim">The end delimiter string to search.</param>
    /// <param name="startIndex">The index to start search in the source string.</param>
    /// <param name="length">
    /// The last index to search up to; a non-positive or too large value means the end of the string.
    /// </param>
    /// <param name="inclusive">
    /// Determines whether the returned range should be inclusive of the range of the delimiting
    /// substrings if those are found.
    /// </param>
    /// <param name="direction">
    /// The direction to search the end delimiter in.
    /// </param>
    /// <param name="comparison">
    /// The value that specifies the culture, case, and sort rules used in this comparison.
    /// </param>
    /// <returns>
    /// The specified range in the source string, or <see langword="null"/> if any of the
    /// delimiters is not found in the source string or the enclosed range is empty.
    /// </returns>
    internal static TextSpan FindEnclosedRange(
        string source,
        string startDelim,
        string endDelim,
        int startIndex,
        int length,
        bool inclusive,
        Direction direction,
        StringComparison comparison)
    {
        if (IsBlank(source))
        {
            throw new ArgumentException(StringResolver.bsm(-1069113301), StringResolver.bsm(-1069187376));
        }

        if (string.IsNullOrEmpty(startDelim))
        {
            throw new ArgumentException(
                StringResolver.bsm(-1069187347),
                StringResolver.bsm(-1069187429));
        }

        if (string.IsNullOrEmpty(endDelim))
        {
            throw new ArgumentException(
                StringResolver.bsm(-1069187440),
                StringResolver.bsm(-1069187512));
        }

        if (startIndex < 0)
        {
            throw new ArgumentOutOfRangeException(
                StringResolver.bsm(-1069187515),
                startIndex,
                StringResolver.bsm(-1069188763));
        }

        if (startIndex >= source.Length)
        {
            throw new ArgumentOutOfRangeException(
                StringResolver.bsm(-1069187502),
                startIndex,
                string.Format(
                    StringResolver.bsm(-1069187473),
                    startIndex,
                    source.Length));
        }

        int extent;
        if (length <= 0 || length >= source.Length)
        {
            extent = source.Length - 1;
        }
        else
        {
            extent = length;
        }

        if (extent <= startIndex)
        {
            throw new ArgumentOutOfRangeException(
                StringResolver.bsm(-1069187529),
                length,
                string.Format(
                    StringResolver.bsm(-1069190708),
                    length,
                    startIndex));
        }

        if (!Enum.IsDefined(typeof(StringComparison), (int)comparison))
        {
            throw new InvalidEnumArgumentException(
                StringResolver.bsm(-1069190753),
                (int)comparison,
                typeof(StringComparison));
        }

        int startFound = source.IndexOf(startDelim, startIndex, extent - startIndex + 1, comparison);
        if (startFound == -1)
        {
            return null;
        }

        int searchStart;
        int endFound;
        int count;
        if (direction == Direction.FromStartToEnd)
        {
            searchStart = startFound + startDelim.Length;
            count = extent - searchStart + 1;
            endFound = source.IndexOf(endDelim, searchStart, count, comparison);
        }
        else if (direction == Direction.FromEndToStart)
        {
            searchStart = extent;
            count = extent - (startFound + startDelim.Length);
            endFound = source.LastIndexOf(endDelim, searchStart, count, comparison);
        }
        else
        {
            throw new ArgumentException(
                string.Format(StringResolver.bsm(-1069190746), direction.ToString(), (int)direction),
                StringResolver.bsm(-1069190792));
        }

        if (endFound == -1)
        {
            return null;
        }

        TextSpan returnValue;
        if (!inclusive)
        {
            int x = startFound + startDelim.Length;
            int y = endFound - 1;
            if (x > y)
            {
                returnValue = null;
            }
            else
            {
                returnValue = TextSpan.bxv(source, x, y);
            }
        }
        else
        {
            returnValue = TextSpan.bxv(source, startFound, endFound + endDelim.Length - 1);
        }

        return returnValue;
    }

    /// <summary>
    /// Searches for all substrings between two specific strings.
    /// </summary>
    /// <param name="source">The string to search the delimiters in.</param>
    /// <param name="startDelim">The start delimiter string to search.</param>
    /// <param name="endDelim">The end delimiter string to search.</param>
    /// <param name="startIndex">The index to start search in the source string.</param>
    /// <param name="comparison">
    /// The value that specifies the culture, case, and sort rules used in this comparison.
    /// </param>
    /// <returns>
    /// The ranges between the delimiters; an empty enclosed range is added as <see langword="null"/>.
    /// </returns>
    internal static List<TextSpan> FindAllRanges(
        string source,
        string startDelim,
        string endDelim,
        int startIndex,
        StringComparison comparison)
    {
        if (IsBlank(source))
        {
            throw new ArgumentException(StringResolver.bsm(-1069113301), StringResolver.bsm(-1069190795));
        }

        if (string.IsNullOrEmpty(startDelim))
        {
            throw new ArgumentException(
                StringResolver.bsm(-1069187347),
                StringResolver.bsm(-1069190910));
        }

        if (string.IsNullOrEmpty(endDelim))
        {
            throw new ArgumentException(
                StringResolver.bsm(-1069187440),
                StringResolver.bsm(-1069190881));
        }

        if (startIndex < 0)
        {
            throw new ArgumentOutOfRangeException(
                StringResolver.bsm(-1069190892),
                startIndex,
                StringResolver.bsm(-1069188763));
        }

        if (startIndex >= source.Length)
        {
            throw new ArgumentOutOfRangeException(
                StringResolver.bsm(-1069190879),
                startIndex,
                string.Format(
                    StringResolver.bsm(-1069190850),
                    startIndex,
                    source.Length));
        }

        if (!Enum.IsDefined(typeof(StringComparison), (int)comparison))
        {
            throw new InvalidEnumArgumentException(
                StringResolver.bsm(-1069191010),
                (int)comparison,
                typeof(StringComparison));
        }

        List<TextSpan> ranges = new List<TextSpan>();
        int searchStart = startIndex;
        while (true)
        {
            int startFound = source.IndexOf(startDelim, searchStart, comparison);
            if (startFound == -1)
            {
                return ranges;
            }

            int endFound = source.IndexOf(endDelim, startFound + startDelim.Length, comparison);
            if (endFound == -1)
            {
                return ranges;
            }

            if (startFound + startDelim.Length == endFound)
            {
                ranges.Add(null);
            }
            else
            {
                ranges.Add(TextSpan.bxv(source, startFound + startDelim.Length, endFound - 1));
            }

            searchStart = endFound + endDelim.Length;
        }
    }

    /// <summary>
    /// Searches for a substring between two sequences of delimiters and returns the range to extract.
    /// </summary>
    /// <param name="source">The string to search the delimiters in.</param>
    /// <param name="startDelim">The start delimiters to search in order.</param>
    /// <param name="endDelim">The end delimiters to search in order.</param>
    /// <param name="direction">
    /// The direction to search the end delimiters in.
    /// </param>
    /// <param name="startIndex">The index to start search in the source string.</param>
    /// <param name="comparison">
    /// The value that specifies the culture, case, and sort rules used in this comparison.
    /// </param>
    /// <returns>
    /// The specified range in the source string, or <see langword="null"/> if any of the
    /// delimiters is not found in the source string.
    /// </returns>
    internal static TextSpan FindNestedRange(
        string source,
        string[] startDelim,
        string[] endDelim,
        Direction direction,
        int startIndex,
        StringComparison comparison)
    {
        if (IsBlank(source))
        {
            throw new ArgumentException(StringResolver.bsm(-1069113301), StringResolver.bsm(-1069191000));
        }

        if (CollectionHelpers.IsEmpty<string>(startDelim))
        {
            throw new ArgumentException(
                StringResolver.bsm(-1069191003),
                StringResolver.bsm(-1069191083));
        }

        if (CollectionHelpers.IsEmpty<string>(endDelim))
        {
            throw new ArgumentException(
                StringResolver.bsm(-1069191070),
                StringResolver.bsm(-1069191140));
        }

        if (startIndex < 0)
        {
            throw new ArgumentOutOfRangeException(
                StringResolver.bsm(-1069191127),
                startIndex,
                StringResolver.bsm(-1069188763));
        }

        if (startIndex >= source.Length)
        {
            throw new ArgumentOutOfRangeException(
                StringResolver.bsm(-1069191130),
                startIndex,
                string.Format(
                    StringResolver.bsm(-1069191117),
                    startIndex,
                    source.Length));
        }

        if (!Enum.IsDefined(typeof(Direction), direction))
        {
            throw new InvalidEnumArgumentException(
                StringResolver.bsm(-1069190254),
                (int)direction,
                typeof(Direction));
        }

        if (!Enum.IsDefined(typeof(StringComparison), (int)comparison))
        {
            throw new InvalidEnumArgumentException(
                StringResolver.bsm(-1069191010),
                (int)comparison,
                typeof(StringComparison));
        }

        int searchStart = startIndex;

        for (int i = 0; i < startDelim.Length; i++)
        {
            string startDelimSearchEnd = startDelim[i];
            int cutStartDelim = source.IndexOf(startDelimSearchEnd, searchStart, comparison);

            if (cutStartDelim == -1)
            {
                return null;
            }

            searchStart = cutStartDelim + startDelimSearchEnd.Length;
        }

        int endDelimSearchEndStart = searchStart;
        string endDelimValue;

        if (direction == Direction.FromEndToStart)
        {
            int lastEndDelim = source.Length - 1;
            for (int i = endDelim.Length - 1; i >= 0; i--)
            {
                endDelimValue = endDelim[i];
                int searchStartLength = lastEndDelim - endDelimSearchEndStart;
                int cutLastEndDelim = source.LastIndexOf(
                    endDelimValue,
                    lastEndDelim,
                    searchStartLength,
                    comparison);

                if (cutLastEndDelim == -1)
                {
                    return null;
                }

                lastEndDelim = cutLastEndDelim;
            }

            return TextSpan.bxv(source, endDelimSearchEndStart, lastEndDelim - 1);
        }
        else
        {
            int searchEnd = 0;

            for (int i = 0; i < endDelim.Length; i++)
            {
                endDelimValue = endDelim[i];
                int cutEndDelim = source.IndexOf(endDelimValue, searchStart, comparison);

                if (cutEndDelim == -1)
                {
                    return null;
                }

                searchStart = cutEndDelim + endDelimValue.Length;

                // The first found end delimiter sets the search end.
                if (searchEnd == 0)
                {
                    searchEnd = cutEndDelim;
                }
            }

            return TextSpan.bxv(source, endDelimSearchEndStart, searchEnd - 1);
        }
    }

    /// <summary>
    /// Gets the part of the string before the first marker or after the last marker.
    /// </summary>
    /// <param name="source">
    /// The string to be searched in.
    /// </param>
    /// <param name="delimiterStart">
    /// The marker to search.
    /// </param>
    /// <param name="includeDelim">
    /// Determines whether the marker is included in the result.
    /// </param>
    /// <param name="direction">
    /// The direction to search the marker in.
    /// </param>
    /// <param name="comparison">
    /// The value that specifies the culture, case, and sort rules used in this comparison.
    /// </param>
    /// <returns>
    /// The extracted substring, or the source itself if the marker is not found.
    /// </returns>
    internal static string TruncateAtMarker(string source, string delimiterStart, bool includeDelim, Direction direction, StringComparison comparison)
    {
        if (IsBlank(source))
        {
            throw new ArgumentException(StringResolver.bsm(-1069113301), StringResolver.bsm(-1069190221));
        }

        if (String.IsNullOrEmpty(delimiterStart))
        {
            throw new ArgumentException(StringResolver.bsm(-1069190328), StringResolver.bsm(-1069190292));
        }

        if (String.Compare(source, delimiterStart, comparison) == 0)
        {
            throw new ArgumentException(StringResolver.bsm(-1069190279));
        }

        int delim;
        string substring;
        switch (direction)
        {
            case Direction.FromStartToEnd:
                delim = source.IndexOf(delimiterStart, comparison);
                if (delim < 0)
                {
                    return source;
                }

                substring = source.Substring(0, delim);
                if (!includeDelim)
                {
                    return substring;
                }

                return substring + delimiterStart;

            case Direction.FromEndToStart:
                int len = delimiterStart.Length;
                int lastDelim = source.LastIndexOf(delimiterStart, comparison);
                if (lastDelim < 0)
                {
                    return source;
                }

                int tailLength = source.Length - (lastDelim + len);
                substring = tailLength > 0 ? TakeLast(source, tailLength, true) : string.Empty;
                if (!includeDelim)
                {
                    return substring;
                }

                return delimiterStart + substring;

            default:
                throw new InvalidEnumArgumentException(
                    StringResolver.bsm(-1069074058),
                    (int)direction,
                    direction.GetType());
        }
    }

    /// <summary>
    /// Gets a string from the beginning of the specified string to the first marker found at or
    /// after the specified index.
    /// </summary>
    /// <param name="source">
    /// The string to be searched in.
    /// </param>
    /// <param name="delimiterStart">
    /// The marker to search.
    /// </param>
    /// <param name="includeDelim">
    /// Determines whether the marker is included in the result.
    /// </param>
    /// <param name="startFrom">
    /// The index to start search from.
    /// </param>
    /// <param name="comparison">
    /// The value that specifies the culture, case, and sort rules used in this comparison.
    /// </param>
    /// <returns>
    /// The extracted substring, or <see langword="null"/> if the marker is not found.
    /// </returns>
    internal static string TruncateBeforeMarker(string source, string delimiterStart, bool includeDelim, int startFrom, StringComparison comparison)
    {
        if (IsBlank(source))
        {
            throw new ArgumentException(StringResolver.bsm(-1069113301), StringResolver.bsm(-1069190354));
        }

        if (String.IsNullOrEmpty(delimiterStart))
        {
            throw new ArgumentException(StringResolver.bsm(-1069190328), StringResolver.bsm(-1069190341));
        }

        if (startFrom < 0 || startFrom >= source.Length)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069190352));
        }

        if (source.IndexOf(delimiterStart, startFrom, comparison) == -1)
        {
            return null;
        }

        int index = source.IndexOf(
            delimiterStart,
            startFrom,
            comparison);
        string substring = source.Substring(0, index);

        if (!includeDelim)
        {
            return substring;
        }

        return substring + delimiterStart;
    }

    /// <summary>
    /// Gets the range from the specified index to the first marker found at or after it.
    /// </summary>
    /// <param name="source">
    /// The string to be searched in.
    /// </param>
    /// <param name="delimiterStart">
    /// The marker to search.
    /// </param>
    /// <param name="includeDelim">
    /// Determines whether the marker is included in the range.
    /// </param>
    /// <param name="returnSelfIfNoMatch">
    /// Determines whether the rest of the string is returned when the marker is not found.
    /// </param>
    /// <param name="startFrom">
    /// The index to start search from.
    /// </param>
    /// <param name="comparison">
    /// The value that specifies the culture, case, and sort rules used in this comparison.
    /// </param>
    /// <returns>
    /// The found range, or <see langword="null"/>.
    /// </returns>
    internal static TextSpan FindRangeAt(string source, string delimiterStart, bool includeDelim, bool returnSelfIfNoMatch, int startFrom, StringComparison comparison)
    {
        if (IsBlank(source))
        {
            throw new ArgumentException(StringResolver.bsm(-1069113301), StringResolver.bsm(-1069190451));
        }

        if (String.IsNullOrEmpty(delimiterStart))
        {
            throw new ArgumentException(StringResolver.bsm(-1069190328), StringResolver.bsm(-1069190438));
        }

        if (startFrom < 0 || startFrom >= source.Length)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069190441));
        }

        int lastIndex = source.IndexOf(delimiterStart, startFrom, comparison);
        if (lastIndex < 0)
        {
            if (returnSelfIfNoMatch)
            {
                return TextSpan.bxu(source, startFrom);
            }
            else
            {
                return null;
            }
        }

        if (startFrom == lastIndex)
        {
            if (includeDelim)
            {
                return TextSpan.bxu(source, startFrom, delimiterStart.Length);
            }
            else
            {
                return null;
            }
        }

        return TextSpan.bxv(
            source,
            startFrom,
            includeDelim
                ? lastIndex + delimiterStart.Length - 1
                : lastIndex - 1);
    }

    /// <summary>
    /// Gets the specified last length of the given string.
    /// </summary>
    /// <param name="source">
    /// A string to be searched to.
    /// </param>
    /// <param name="length">
    /// The length of the substring to be retrieved from tail.
    /// </param>
    /// <param name="withinBounds">
    /// Determines whether the whole string is returned when <paramref name="length"/> exceeds it.
    /// </param>
    /// <returns>
    /// The tail of the specified length.
    /// </returns>
    internal static string TakeLast(string source, int length, bool withinBounds)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069190420));
        }

        if (String.IsNullOrEmpty(source))
        {
            throw new ArgumentException(StringResolver.bsm(-1069187192), StringResolver.bsm(-1069190407));
        }

        if (length < 1)
        {
            throw new ArgumentOutOfRangeException(StringResolver.bsm(-1069190410), length, StringResolver.bsm(-1069190525));
        }

        if (!withinBounds && length > source.Length)
        {
            throw new ArgumentOutOfRangeException(
                StringResolver.bsm(-1069190490),
                length,
                StringResolver.bsm(-1069190477) +
                length.ToString() +
                StringResolver.bsm(-1069190589) +
                source.Length.ToString());
        }

        if (withinBounds && length > source.Length)
        {
            return source;
        }

        return source.Substring(source.Length - length);
    }

    /// <summary>
    /// Splits the string with the delimiter set and parses the integer parts.
    /// </summary>
    /// <param name="source">The string to split.</param>
    /// <param name="delims">The delimiters to use in tokenization.</param>
    /// <returns>
    /// The parsed integer values.
    /// </returns>
    internal static List<int> ParseIntegers(string source, string[] delims)
    {
        if (IsBlank(source))
        {
            return new List<int>(0);
        }

        if (CollectionHelpers.IsEmpty<string>(delims))
        {
            throw new ArgumentException(
                StringResolver.bsm(-1069190535),
                StringResolver.bsm(-1069190636));
        }

        string[] split = source.Split(
            delims,
            StringSplitOptions.RemoveEmptyEntries);

        List<int> tokens = new List<int>(split.Length);
        foreach (string part in split)
        {
            int value;
            if (int.TryParse(
                part,
                NumberStyles.Integer,
                CultureInfo.InvariantCulture,
                out value))
            {
                tokens.Add(value);
            }
        }

        return tokens;
    }

    /// <summary>
    /// Returns the found end of the specified string.
    /// </summary>
    /// <param name="source">The source string to search the key in.</param>
    /// <param name="tokens">The tokens to compare to the end to find a match.</param>
    /// <param name="comparison">
    /// The value that specifies the culture, case, and sort rules used in this comparison.
    /// </param>
    /// <returns>
    /// The found token in the end of the source string, or <see langword="null"/> if the source
    /// does not end with any of the tokens.
    /// </returns>
    internal static string FindMatchingEnding(string source, IList<string> tokens, StringComparison comparison)
    {
        if (source == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069190623));
        }

        if (CollectionHelpers.IsEmpty<string>(tokens))
        {
            throw new ArgumentException(StringResolver.bsm(-1069190594), StringResolver.bsm(-1069189664));
        }

        foreach (string end in tokens)
        {
            if (source.EndsWith(end, comparison))
            {
                return end;
            }
        }

        return null;
    }

    #endregion

    #region Utilities

    internal static bool IsBlank(string source)
    {
        if (string.IsNullOrEmpty(source))
        {
            return true;
        }

        for (int i = 0; i < source.Length; i++)
        {
            if (!char.IsWhiteSpace(source[i]))
            {
                return false;
            }
        }

        return true;
    }

    internal static string NormalizeCase(string source)
    {
        if (IsBlank(source))
        {
            return source;
        }

        if (source.Length == 1)
        {
            return source.ToUpperInvariant();
        }

        char[] charray = source.ToCharArray();
        charray[0] = char.ToUpperInvariant(charray[0]);
        for (int i = 1; i < charray.Length; i++)
        {
            charray[i] = char.ToLowerInvariant(charray[i]);
        }

        return new string(charray);
    }

    internal static string Repeat(string source, int count)
    {
        if (string.IsNullOrEmpty(source))
        {
            return source;
        }

        var result = new StringBuilder(source.Length * count);
        for (int i = 1; i <= count; i++)
        {
            result.Append(source);
        }

        return result.ToString();
    }

    internal static int CountLeadingWhitespace(string source)
    {
        if (string.IsNullOrEmpty(source))
        {
            return 0;
        }

        int count = 0;
        for (int j = 0; j < source.Length; j++)
        {
            if (!char.IsWhiteSpace(source[j]))
            {
                break;
            }

            count++;
        }

        return count;
    }

    /// <summary>
    /// Finds every occurrence of each of the given substrings in the specified string.
    /// </summary>
    /// <param name="source">
    /// The string to examine.
    /// </param>
    /// <param name="comparison">
    /// Specifies the culture, case, and sort rules used for substring comparison.
    /// </param>
    /// <param name="tokens">
    /// The set of substrings to search for.
    /// </param>
    /// <returns>
    /// The list of ranges of each found occurrence; it is never <see langword="null"/> but it may be empty.
    /// </returns>
    internal static List<TextSpan> FindAllOccurrences(
        string source,
        StringComparison comparison,
        string[] tokens)
    {
        if (string.IsNullOrEmpty(source))
        {
            throw new ArgumentException(StringResolver.bsm(-1069125147), StringResolver.bsm(-1069189635));
        }

        if (!Enum.IsDefined(comparison.GetType(), comparison))
        {
            throw new InvalidEnumArgumentException(
                StringResolver.bsm(-1069189750),
                (int)comparison,
                comparison.GetType());
        }

        if (tokens == null)
        {
            throw new ArgumentNullException(StringResolver.bsm(-1069189731));
        }

        if (tokens.Length == 0)
        {
            throw new ArgumentException(StringResolver.bsm(-1069189718));
        }

        int i;
        int z;
        string itterator;
        int find;
        List<TextSpan> result = new List<TextSpan>();

        for (z = 0; z < tokens.Length; z++)
        {
            itterator = tokens[z];
            for (i = 0; i < source.Length; i++)
            {
                find = source.IndexOf(itterator, i, comparison);
                if (find == -1)
                {
                    break;
                }

                TextSpan reference = TextSpan.bxu(source, find, itterator.Length);
                result.Add(reference);
                i = find + Math.Max(itterator.Length, 1) - 1;
            }
        }

        return result;
    }

    internal static string FirstNonBlank(string first, string second, string third, string fourth, string fifth, string sixth)
    {
        if (!IsBlank(first))
        {
            return first;
        }

        if (!IsBlank(second))
        {
            return second;
        }

        if (!IsBlank(third))
        {
            return third;
        }

        if (!IsBlank(fourth))
        {
            return fourth;
        }

        if (!IsBlank(fifth))
        {
            return fifth;
        }

        if (!IsBlank(sixth))
        {
            return sixth;
        }

        return null;
    }

    internal static string CapitalizeFirstLetter(string source)
    {
        if (string.IsNullOrEmpty(source))
        {
            return source;
        }

        int i;
        char current;
        char converted;
        StringBuilder builder = StringBuilderPool.AcquireSized(source.Length);
        bool firstLetterFound = false;
        for (i = 0; i < source.Length; i++)
        {
            current = source[i];
            converted = current;
            if (char.IsLetter(current))
            {
                if (!firstLetterFound)
                {
                    converted = char.ToUpperInvariant(current);
                    firstLetterFound = true;
                }
                else
                {
                    converted = char.ToLowerInvariant(current);
                }
            }

            builder.Append(converted);
        }

        return StringBuilderPool.Release(builder);
    }

    internal static bool EqualsChar(string source, char value)
    {
        if (string.IsNullOrEmpty(source) || source.Length != 1)
        {
            return false;
        }

        return source[0] == value;
    }

    internal static bool EqualsEitherChar(string source, char first, char second)
    {
        if (string.IsNullOrEmpty(source) || source.Length != 1)
        {
            return false;
        }

        char c = source[0];
        return c == first || c == second;
    }

    internal static bool EqualsAnyOfThreeChars(string source, char first, char second, char third)
    {
        if (string.IsNullOrEmpty(source) || source.Length != 1)
        {
            return false;
        }

        char c = source[0];
        return c == first || c == second || c == third;
    }

    internal static bool EqualsAnyOfFourChars(string source, char first, char second, char third, char fourth)
    {
        if (string.IsNullOrEmpty(source) || source.Length != 1)
        {
            return false;
        }

        char c = source[0];
        return c == first || c == second || c == third || c == fourth;
    }

    #endregion

    internal enum Direction : byte
    {
        FromStartToEnd = 0,
        FromEndToStart = 1,
    }
}
