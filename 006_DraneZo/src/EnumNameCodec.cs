/*
 * Maps each NodeKind3 value to a name fetched from StringDecoder2, and parses such names back.
 * ToName and both parsers use the same decoder id for each of the 22 values, so a name from ToName
 * parses back to its own value as long as it fits the length and character key of its branch. Each
 * parser first switches on the string length and then on one character position to narrow the
 * candidates. Only then does it compare the whole string, so a call makes at most two full
 * comparisons. A failed parse returns false and sets NodeKind3.None.
 */
using System;

internal static class EnumNameCodec
{
    /// <summary>
    /// The name is decoded on every call and is not cached. Any value outside the 22 named members,
    /// such as an integer cast to NodeKind3, reaches the discard arm and throws ArgumentException
    /// with a decoded message.
    /// </summary>
    public static string ToName(NodeKind3 value)
    {
        return value switch
        {
            NodeKind3.None => StringDecoder2.GetString(1580664456),
            NodeKind3.AcroComment => StringDecoder2.GetString(1580669769),
            NodeKind3.AcroCircle => StringDecoder2.GetString(1580438456),
            NodeKind3.AcroInk => StringDecoder2.GetString(1580653276),
            NodeKind3.Button => StringDecoder2.GetString(1580438103),
            NodeKind3.CheckBox => StringDecoder2.GetString(1580360806),
            NodeKind3.ComboBox => StringDecoder2.GetString(1580472800),
            NodeKind3.FieldText => StringDecoder2.GetString(1580670740),
            NodeKind3.EllipseExtended => StringDecoder2.GetString(1580360826),
            NodeKind3.Extended => StringDecoder2.GetString(1580360718),
            NodeKind3.Form => StringDecoder2.GetString(1580375630),
            NodeKind3.Hyperlink => StringDecoder2.GetString(1580360707),
            NodeKind3.ListBox => StringDecoder2.GetString(1580383480),
            NodeKind3.Link => StringDecoder2.GetString(1580360750),
            NodeKind3.ListExtended => StringDecoder2.GetString(1580696711),
            NodeKind3.Line => StringDecoder2.GetString(1580486855),
            NodeKind3.MarkupExtended => StringDecoder2.GetString(1580448946),
            NodeKind3.PathExtended => StringDecoder2.GetString(1580696739),
            NodeKind3.Polygon => StringDecoder2.GetString(1580486674),
            NodeKind3.Popup => StringDecoder2.GetString(1580688911),
            NodeKind3.PolyLine => StringDecoder2.GetString(1580486689),
            NodeKind3.PolygonExtended => StringDecoder2.GetString(1580487071),
            _ => throw new ArgumentException(StringDecoder2.GetString(1580446610))
        };
    }

    /// <summary>
    /// Matching is case-sensitive, because both the character switches and string == compare
    /// ordinally. Input that differs only in case fails here; TryParseIgnoreCase covers that case.
    /// </summary>
    public static bool TryParse(string s, out NodeKind3 annotationType)
    {
        // Only lengths 3, 4, 5, 6, 8 and 14 have branches. Null input or any other length matches
        // no case and goes straight to the false result.
        switch (s?.Length)
        {
            // There are five four-character names, told apart by their third character. Input
            // reaches a comparison only when both its length and that character agree with the
            // branch. So if a name returned by ToName changes, its case label and character label
            // here must change too, or that name stops parsing.
            case 4:
                // Reading index 2 is in range because this branch only runs for strings of length
                // 4.
                switch (s[2])
                {
                    case 'l':
                        if (s == StringDecoder2.GetString(1580696739))
                        {
                            annotationType = NodeKind3.PathExtended;
                            return true;
                        }

                        break;
                    case 't':
                        if (s == StringDecoder2.GetString(1580670740))
                        {
                            annotationType = NodeKind3.FieldText;
                            return true;
                        }

                        break;
                    // Example: a four-character input with 'x' at index 2 is compared only with
                    // the AcroComment name. One with 'q' at index 2 matches no inner case and
                    // returns false without any full comparison.
                    case 'x':
                        if (s == StringDecoder2.GetString(1580669769))
                        {
                            annotationType = NodeKind3.AcroComment;
                            return true;
                        }

                        break;
                    case 'e':
                        if (s == StringDecoder2.GetString(1580360718))
                        {
                            annotationType = NodeKind3.Extended;
                            return true;
                        }

                        break;
                    case 'm':
                        if (s == StringDecoder2.GetString(1580375630))
                        {
                            annotationType = NodeKind3.Form;
                            return true;
                        }

                        break;
                }

                break;
            // There are two eight-character names, split on their first character.
            case 8:
                switch (s[0])
                {
                    case 'c':
                        if (s == StringDecoder2.GetString(1580486855))
                        {
                            annotationType = NodeKind3.Line;
                            return true;
                        }

                        break;
                    case 'p':
                        if (s == StringDecoder2.GetString(1580472800))
                        {
                            annotationType = NodeKind3.ComboBox;
                            return true;
                        }

                        break;
                }

                break;
            // There are two three-character names, split on their first character.
            case 3:
                switch (s[0])
                {
                    case 't':
                        if (s == StringDecoder2.GetString(1580653276))
                        {
                            annotationType = NodeKind3.AcroInk;
                            return true;
                        }

                        break;
                    case 'u':
                        if (s == StringDecoder2.GetString(1580438103))
                        {
                            annotationType = NodeKind3.Button;
                            return true;
                        }

                        break;
                }

                break;
            // There are seven five-character names, split on their last character, which index 4
            // safely reads because the length is 5.
            case 5:
                switch (s[4])
                {
                    case 'l':
                        if (s == StringDecoder2.GetString(1580360806))
                        {
                            annotationType = NodeKind3.CheckBox;
                            return true;
                        }

                        break;
                    case 'h':
                        if (s == StringDecoder2.GetString(1580360826))
                        {
                            annotationType = NodeKind3.EllipseExtended;
                            return true;
                        }

                        break;
                    // Link and Popup share this character, so this branch tries Link first and
                    // then Popup before giving up.
                    case 'e':
                        if (s == StringDecoder2.GetString(1580360750))
                        {
                            annotationType = NodeKind3.Link;
                            return true;
                        }

                        if (s == StringDecoder2.GetString(1580688911))
                        {
                            annotationType = NodeKind3.Popup;
                            return true;
                        }

                        break;
                    case 'r':
                        if (s == StringDecoder2.GetString(1580696711))
                        {
                            annotationType = NodeKind3.ListExtended;
                            return true;
                        }

                        break;
                    case 'o':
                        if (s == StringDecoder2.GetString(1580448946))
                        {
                            annotationType = NodeKind3.MarkupExtended;
                            return true;
                        }

                        break;
                    case 't':
                        if (s == StringDecoder2.GetString(1580486689))
                        {
                            annotationType = NodeKind3.PolyLine;
                            return true;
                        }
                        break;
                }

                break;
            // There are five six-character names, split on their third character.
            case 6:
                switch (s[2])
                {
                    case 'd':
                        // A match here returns true with None, which is also the value set on
                        // failure, so callers must check the bool rather than the out value.
                        if (s == StringDecoder2.GetString(1580664456))
                        {
                            annotationType = NodeKind3.None;
                            return true;
                        }

                        break;
                    case 'a':
                        if (s == StringDecoder2.GetString(1580438456))
                        {
                            annotationType = NodeKind3.AcroCircle;
                            return true;
                        }

                        break;
                    case 'm':
                        if (s == StringDecoder2.GetString(1580383480))
                        {
                            annotationType = NodeKind3.ListBox;
                            return true;
                        }

                        break;
                    case 'b':
                        if (s == StringDecoder2.GetString(1580486674))
                        {
                            annotationType = NodeKind3.Polygon;
                            return true;
                        }

                        break;
                    case 't':
                        if (s == StringDecoder2.GetString(1580487071))
                        {
                            annotationType = NodeKind3.PolygonExtended;
                            return true;
                        }

                        break;
                }

                break;
            // Only one name has fourteen characters, so no character switch is needed.
            case 14:
                if (s == StringDecoder2.GetString(1580360707))
                {
                    annotationType = NodeKind3.Hyperlink;
                    return true;
                }

                break;
        }

        // Reached on every miss, including input whose length and character matched but whose full
        // comparison failed. The out parameter must be assigned on this path, and it gets None.
        annotationType = NodeKind3.None;
        return false;
    }

    /// <summary>
    /// Same table as TryParse, but the input is lowercased first. Matching only works because the
    /// compared names are lowercase. ToLowerInvariant does not depend on the current culture.
    /// </summary>
    public static bool TryParseIgnoreCase(string s, out NodeKind3 annotationType)
    {
        string lower = s?.ToLowerInvariant();
        // A null s gives a null lower, which matches no case and falls through to the false result.
        switch (lower?.Length)
        {
            // Uses the same branch layout as TryParse. Each parser keeps its own copy of the
            // table, so any change to one parser's length or character labels must be made in the
            // other as well.
            case 4:
                switch (lower[2])
                {
                    case 'l':
                        if (lower == StringDecoder2.GetString(1580696739))
                        {
                            annotationType = NodeKind3.PathExtended;
                            return true;
                        }

                        break;
                    case 't':
                        if (lower == StringDecoder2.GetString(1580670740))
                        {
                            annotationType = NodeKind3.FieldText;
                            return true;
                        }

                        break;
                    case 'x':
                        if (lower == StringDecoder2.GetString(1580669769))
                        {
                            annotationType = NodeKind3.AcroComment;
                            return true;
                        }

                        break;
                    case 'e':
                        if (lower == StringDecoder2.GetString(1580360718))
                        {
                            annotationType = NodeKind3.Extended;
                            return true;
                        }

                        break;
                    case 'm':
                        if (lower == StringDecoder2.GetString(1580375630))
                        {
                            annotationType = NodeKind3.Form;
                            return true;
                        }

                        break;
                }

                break;
            case 8:
                switch (lower[0])
                {
                    case 'c':
                        if (lower == StringDecoder2.GetString(1580486855))
                        {
                            annotationType = NodeKind3.Line;
                            return true;
                        }

                        break;
                    case 'p':
                        if (lower == StringDecoder2.GetString(1580472800))
                        {
                            annotationType = NodeKind3.ComboBox;
                            return true;
                        }

                        break;
                }

                break;
            case 3:
                switch (lower[0])
                {
                    case 't':
                        if (lower == StringDecoder2.GetString(1580653276))
                        {
                            annotationType = NodeKind3.AcroInk;
                            return true;
                        }

                        break;
                    case 'u':
                        if (lower == StringDecoder2.GetString(1580438103))
                        {
                            annotationType = NodeKind3.Button;
                            return true;
                        }

                        break;
                }

                break;
            // Mixed-case input reaches the same branch as its lowercase form, because lower, not
            // s, feeds every switch and comparison.
            case 5:
                switch (lower[4])
                {
                    case 'l':
                        if (lower == StringDecoder2.GetString(1580360806))
                        {
                            annotationType = NodeKind3.CheckBox;
                            return true;
                        }

                        break;
                    case 'h':
                        if (lower == StringDecoder2.GetString(1580360826))
                        {
                            annotationType = NodeKind3.EllipseExtended;
                            return true;
                        }

                        break;
                    // Link and Popup share this branch here too, checked in the same order as in
                    // TryParse.
                    case 'e':
                        if (lower == StringDecoder2.GetString(1580360750))
                        {
                            annotationType = NodeKind3.Link;
                            return true;
                        }

                        if (lower == StringDecoder2.GetString(1580688911))
                        {
                            annotationType = NodeKind3.Popup;
                            return true;
                        }

                        break;
                    case 'r':
                        if (lower == StringDecoder2.GetString(1580696711))
                        {
                            annotationType = NodeKind3.ListExtended;
                            return true;
                        }

                        break;
                    case 'o':
                        if (lower == StringDecoder2.GetString(1580448946))
                        {
                            annotationType = NodeKind3.MarkupExtended;
                            return true;
                        }

                        break;
                    case 't':
                        if (lower == StringDecoder2.GetString(1580486689))
                        {
                            annotationType = NodeKind3.PolyLine;
                            return true;
                        }
                        break;
                }

                break;
            case 6:
                switch (lower[2])
                {
                    case 'd':
                        if (lower == StringDecoder2.GetString(1580664456))
                        {
                            annotationType = NodeKind3.None;
                            return true;
                        }

                        break;
                    case 'a':
                        if (lower == StringDecoder2.GetString(1580438456))
                        {
                            annotationType = NodeKind3.AcroCircle;
                            return true;
                        }

                        break;
                    case 'm':
                        if (lower == StringDecoder2.GetString(1580383480))
                        {
                            annotationType = NodeKind3.ListBox;
                            return true;
                        }

                        break;
                    case 'b':
                        if (lower == StringDecoder2.GetString(1580486674))
                        {
                            annotationType = NodeKind3.Polygon;
                            return true;
                        }

                        break;
                    case 't':
                        if (lower == StringDecoder2.GetString(1580487071))
                        {
                            annotationType = NodeKind3.PolygonExtended;
                            return true;
                        }

                        break;
                }

                break;
            case 14:
                if (lower == StringDecoder2.GetString(1580360707))
                {
                    annotationType = NodeKind3.Hyperlink;
                    return true;
                }

                break;
        }

        // Reached on a miss, just as in TryParse.
        annotationType = NodeKind3.None;
        return false;
    }
}
