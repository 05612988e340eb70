/*
 * Checks names against identifier rules and repairs them. ValidateIdentifier and ValidateKeyword
 * return null when the name passes. Otherwise they return a NamedOwner that pairs a TextSpan over
 * the offending part with a message; the span is null for null or empty input. IsValidIdentifier
 * gives a yes/no answer: its loose mode only forbids whitespace, and its strict mode also wants an
 * ASCII letter first. ToIdentifier builds a repaired copy by swapping disallowed characters for
 * underscores, using a pooled StringBuilder that it returns through Release.
 */
using System;

internal static class CssIdentifierValidator
{
    /// <summary>
    /// Checks run in order and return at the first failure, so only one problem is reported even
    /// when the name has several. With trim true, leading whitespace and then leading dots are
    /// stripped first, so "  .foo" is tested as "foo"; trailing whitespace is kept and fails later
    /// as a non-name character.
    /// </summary>
    internal static NamedOwner ValidateIdentifier(string name, bool trim)
    {
        if (name == null)
        {
            return new NamedOwner(null, StringResolver.Resolve(-1069033188));
        }

        if (trim)
        {
            name = name.TrimStart().TrimStart('.');
        }

        // Compared after trimming, so with trim true a string made only of dots or leading
        // whitespace ends up here rather than at the blank check.
        if (name == string.Empty)
        {
            return new NamedOwner(null, StringResolver.Resolve(-1069033269));
        }

        if (StringHelpers.IsBlank(name))
        {
            return new NamedOwner(TextSpan.Create(name, 0), StringResolver.Resolve(-1069033217));
        }

        char first = name[0];
        // A name may start with an underscore, a hyphen or an ASCII letter; a leading digit fails
        // here with a one-character span at offset 0.
        if (!IsIdentStart(first))
        {
            return new NamedOwner(
                TextSpan.Create(name, 0, 1),
                string.Format(StringResolver.Resolve(-1069033298), first));
        }

        // start is where the general name-character loop begins; it moves to 2 once a leading
        // hyphen has had its second character checked.
        int start = 1;
        if (first == '-')
        {
            // A lone "-" is rejected.
            if (name.Length < 2)
            {
                return new NamedOwner(TextSpan.Create(name, 0), StringResolver.Resolve(-1069033385));
            }

            char second = name[1];
            // After a leading hyphen the next character must be an ASCII letter or underscore, so
            // "-a" and "-_x" pass while "--x" and "-1" fail with a span over both characters.
            if (CharClassifier.IsAsciiLetter(second) || second == '_')
            {
                start = 2;
            }
            else
            {
                return new NamedOwner(
                    TextSpan.Create(name, 0, 2),
                    string.Format(StringResolver.Resolve(-1069033417), second));
            }
        }

        // Later characters may also be digits; the message gets the bad character and its index,
        // e.g. "ab$c" fails at index 2.
        for (int i = start; i < name.Length; ++i)
        {
            char c = name[i];
            if (!IsNameChar(c))
            {
                return new NamedOwner(
                    TextSpan.Create(name, i, 1),
                    string.Format(StringResolver.Resolve(-1069032623), c, i));
            }
        }

        // null means the name is valid.
        return null;
    }

    private static bool IsIdentStart(char c)
    {
        return c == '_' || c == '-' || CharClassifier.IsAsciiLetter(c);
    }

    private static bool IsNameChar(char c)
    {
        return c == '_' || c == '-' || CharClassifier.IsAsciiLetter(c) || CharClassifier.IsDigit(c);
    }

    /// <summary>
    /// Uses the same return convention as ValidateIdentifier but relies on CharClassifier's
    /// NameStart and NameChar tests, with separate rules for one-, two- and three-or-more-character
    /// names. The reserved-word checks at the end are reached only by names of three or more
    /// characters.
    /// </summary>
    internal static NamedOwner ValidateKeyword(string xmlName)
    {
        if (xmlName is null)
        {
            return new NamedOwner(null, "Must be non-null");
        }

        if (xmlName == string.Empty)
        {
            return new NamedOwner(null, "Must not be empty");
        }

        if (StringHelpers.IsBlank(xmlName))
        {
            return new NamedOwner(TextSpan.Create(xmlName, 0), "Must not be whitespace string");
        }

        // A single character passes only if it is a NameStart character.
        if (xmlName.Length == 1)
        {
            if (!CharClassifier.IsNameStart(xmlName[0]))
            {
                return new NamedOwner(
                    TextSpan.Create(xmlName, 0),
                    "Single character should be NameStart char");
            }

            return null;
        }

        if (xmlName.Length == 2)
        {
            // Two characters starting with '-' pass when the second is NameStart or another '-',
            // so "--" is accepted here even though ValidateIdentifier rejects it.
            if (xmlName[0] == '-')
            {
                if (!(CharClassifier.IsNameStart(xmlName[1]) || xmlName[1] == '-'))
                {
                    return new NamedOwner(
                        TextSpan.Create(xmlName, 0),
                        $"First char is '-', but second char '{xmlName[1]}' is not NmDigit or '-'");
                }

                return null;
            }

            // Otherwise the first character must be NameStart and the second NameChar.
            if (CharClassifier.IsNameStart(xmlName[0]) && CharClassifier.IsNameChar(xmlName[1]))
            {
                return null;
            }

            return new NamedOwner(
                TextSpan.Create(xmlName, 0),
                $"First char '{xmlName[0]}' is not '-' or NameStart, or second char '{xmlName[1]}' is not NmDigit");
        }

        // The first three characters are judged together by CssCharacters.IsEscapeOrIdentStart;
        // the loop below then checks every character from index 1 with IsNameChar.
        if (!CssCharacters.IsEscapeOrIdentStart(xmlName[0], xmlName[1], xmlName[2]))
        {
            return new NamedOwner(
                TextSpan.Create(xmlName, 0),
                $"'{xmlName[0]}', '{xmlName[1]}', '{xmlName[2]}' are not '-' or NameStart");
        }

        for (int i = 1; i < xmlName.Length; ++i)
        {
            char c = xmlName[i];
            if (!CharClassifier.IsNameChar(c))
            {
                return new NamedOwner(
                    TextSpan.Create(xmlName, i, 1),
                    $"'{c}' char at {i} position is not NmDigit");
            }
        }

        // Reserved words are matched in full and ignoring case, so "XML" fails but "xmlfoo"
        // passes.
        if (StringComparer.OrdinalIgnoreCase.Equals(xmlName, @"revision"))
        {
            return new NamedOwner(TextSpan.Create(xmlName, 0), "May not be 'revision'");
        }

        if (StringComparer.OrdinalIgnoreCase.Equals(xmlName, @"xml"))
        {
            return new NamedOwner(TextSpan.Create(xmlName, 0), "May not be 'xml'");
        }

        if (StringComparer.OrdinalIgnoreCase.Equals(xmlName, @"xmlns"))
        {
            return new NamedOwner(TextSpan.Create(xmlName, 0), "May not be 'xmlns'");
        }

        if (StringComparer.OrdinalIgnoreCase.Equals(xmlName, @"xsl"))
        {
            return new NamedOwner(TextSpan.Create(xmlName, 0), "May not be 'xsl'");
        }

        return null;
    }

    /// <summary>
    /// Returns false whenever StringHelpers.IsBlank is true. With strict false, any string without
    /// whitespace passes, e.g. "1$" gives true. With strict true, the first character must be an
    /// ASCII letter and the rest letters, digits, '_', '-', ':' or '.', so "a:b.c" gives true and
    /// "_a" gives false.
    /// </summary>
    public static bool IsValidIdentifier(string name, bool strict)
    {
        if (StringHelpers.IsBlank(name))
        {
            return false;
        }

        if (!strict)
        {
            for (int i = 0; i < name.Length; ++i)
            {
                if (char.IsWhiteSpace(name[i]))
                {
                    return false;
                }
            }

            return true;
        }

        if (!CharClassifier.IsAsciiLetter(name[0]))
        {
            return false;
        }

        for (int i = 1; i < name.Length; ++i)
        {
            char c = name[i];
            if (!(IsNameChar(c) || c == ':' || c == '.'))
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// Null or empty input throws. A first character that is not an ASCII letter throws unless trim
    /// is true; with trim, whitespace in first position becomes '_' and any other non-letter, such
    /// as a digit, is kept as it is. Each later character outside letters, digits, '_', '-', ':'
    /// and '.' becomes '_', so "a b/c" gives "a_b_c".
    /// </summary>
    public static string ToIdentifier(string name, bool trim)
    {
        if (string.IsNullOrEmpty(name))
        {
            throw new ArgumentException("Must be non-empty", nameof(name));
        }
        char first = name[0];
        if (!CharClassifier.IsAsciiLetter(first))
        {
            if (!trim)
            {
                throw new ArgumentException(
                    "First character of '" + name + "' must be letter or underscore, not '" + first + "'.",
                    nameof(name));
            }

            if (char.IsWhiteSpace(first))
            {
                first = '_';
            }
        }
        // The output always has the same length as the input, so that length is passed as the
        // capacity hint; Release puts the builder back in the pool and returns the built string.
        System.Text.StringBuilder sb = StringBuilderPool.AcquireSized(name.Length);
        sb.Append(first);
        for (int i = 1; i < name.Length; ++i)
        {
            char c = name[i];
            if (!(IsNameChar(c) || c == ':' || c == '.'))
            {
                sb.Append('_');
            }
            else
                sb.Append(c);
        }

        return StringBuilderPool.Release(sb);
    }
}
