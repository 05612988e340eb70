/*
 * Converts ControlSetup.OperatorKind values 0 to 13 to operator names and converts names back to
 * kinds. ToOperatorName returns a string from StringDecoder2 for kinds 0 to 12, returns null for
 * kind 13, and throws for any other value. Both parsers narrow candidates first by the name's
 * length and then by one character at a fixed index, and only then do a full ordinal string
 * comparison. The case-insensitive parser lowercases its input first and compares with its own set
 * of strings. When nothing matches, both return false with kind 0.
 */
namespace DraneZo;

using System;

internal static class OperatorNames
{
    public static string ToOperatorName(ControlSetup.OperatorKind kind)
    {
        // Kinds 0 to 12 each get their own string, using the same ID that TryParseOperatorName
        // compares against for that kind.
        switch (kind)
        {
            case (ControlSetup.OperatorKind)0:
                return StringDecoder2.GetString(1580300753);
            case (ControlSetup.OperatorKind)1:
                return StringDecoder2.GetString(1580300768);
            case (ControlSetup.OperatorKind)2:
                return StringDecoder2.GetString(1580300785);
            case (ControlSetup.OperatorKind)3:
                return StringDecoder2.GetString(1580300679);
            case (ControlSetup.OperatorKind)4:
                return StringDecoder2.GetString(1580300692);
            case (ControlSetup.OperatorKind)5:
                return StringDecoder2.GetString(1580300714);
            case (ControlSetup.OperatorKind)6:
                return StringDecoder2.GetString(1580300730);
            case (ControlSetup.OperatorKind)7:
                return StringDecoder2.GetString(1580300362);
            case (ControlSetup.OperatorKind)8:
                return StringDecoder2.GetString(1580300378);
            case (ControlSetup.OperatorKind)9:
                return StringDecoder2.GetString(1580300394);
            case (ControlSetup.OperatorKind)10:
                return StringDecoder2.GetString(1580300409);
            case (ControlSetup.OperatorKind)11:
                return StringDecoder2.GetString(1580300300);
            case (ControlSetup.OperatorKind)12:
                return StringDecoder2.GetString(1580300291);
            // Kind 13 yields null, so callers must handle a null name; TryParseOperatorName can
            // still produce kind 13 from a length-10 name starting with 'n'.
            case (ControlSetup.OperatorKind)13:
                return null;
        }

        // Reached for any value outside 0 to 13, such as an integer 14 cast to the enum.
        throw new ArgumentException(StringDecoder2.GetString(1580446610));
    }

    public static bool TryParseOperatorName(string name, out ControlSetup.OperatorKind kind)
    {
        // A null name skips every comparison and falls through to the false result.
        if (name != null)
        {
            // Only lengths 10, 8, 7, 9 and 6 are tested; a name of any other length fails without
            // any string comparison.
            switch (name.Length)
            {
                case 10:
                    // For length 10, the first character chooses between kind 13 on 'n' and kind 0
                    // on 'w'.
                    switch (name[0])
                    {
                        case 'n':
                            if (name == StringDecoder2.GetString(1580666726))
                            {
                                kind = (ControlSetup.OperatorKind)13;
                                return true;
                            }

                            // When a dispatch character matches but the full string differs, the
                            // code breaks out and ends in the false result.
                            break;
                        case 'w':
                            if (name == StringDecoder2.GetString(1580300753))
                            {
                                kind = (ControlSetup.OperatorKind)0;
                                return true;
                            }

                            break;
                    }

                    break;
                case 8:
                    // Length-8 names are told apart at index 5: 'C' tries kind 3 and 'R' tries
                    // kind 1.
                    switch (name[5])
                    {
                        case 'C':
                            if (name == StringDecoder2.GetString(1580300679))
                            {
                                kind = (ControlSetup.OperatorKind)3;
                                return true;
                            }

                            break;
                        case 'R':
                            if (name == StringDecoder2.GetString(1580300768))
                            {
                                kind = (ControlSetup.OperatorKind)1;
                                return true;
                            }

                            break;
                    }

                    break;
                case 7:
                    // Length-7 names use index 4: 'C' tries kind 4 and 'R' tries kind 2.
                    switch (name[4])
                    {
                        case 'C':
                            if (name == StringDecoder2.GetString(1580300692))
                            {
                                kind = (ControlSetup.OperatorKind)4;
                                return true;
                            }

                            break;
                        case 'R':
                            if (name == StringDecoder2.GetString(1580300785))
                            {
                                kind = (ControlSetup.OperatorKind)2;
                                return true;
                            }

                            break;
                    }

                    break;
                case 9:
                    // At length 9, pairs of kinds share the index-4 character, so '1' tries kinds
                    // 5 then 7 and '2' tries kinds 6 then 8, with up to two full comparisons each.
                    switch (name[4])
                    {
                        case '1':
                            if (name == StringDecoder2.GetString(1580300714))
                            {
                                kind = (ControlSetup.OperatorKind)5;
                                return true;
                            }

                            if (name == StringDecoder2.GetString(1580300362))
                            {
                                kind = (ControlSetup.OperatorKind)7;
                                return true;
                            }

                            break;
                        case '2':
                            if (name == StringDecoder2.GetString(1580300730))
                            {
                                kind = (ControlSetup.OperatorKind)6;
                                return true;
                            }

                            if (name == StringDecoder2.GetString(1580300378))
                            {
                                kind = (ControlSetup.OperatorKind)8;
                                return true;
                            }

                            break;
                    }

                    break;
                case 6:
                    // Length-6 names dispatch on the first character: 'n' tries kinds 9 then 10,
                    // and 's' tries kinds 11 then 12.
                    switch (name[0])
                    {
                        case 'n':
                            if (name == StringDecoder2.GetString(1580300394))
                            {
                                kind = (ControlSetup.OperatorKind)9;
                                return true;
                            }

                            if (name == StringDecoder2.GetString(1580300409))
                            {
                                kind = (ControlSetup.OperatorKind)10;
                                return true;
                            }

                            break;
                        case 's':
                            if (name == StringDecoder2.GetString(1580300300))
                            {
                                kind = (ControlSetup.OperatorKind)11;
                                return true;
                            }

                            if (name == StringDecoder2.GetString(1580300291))
                            {
                                kind = (ControlSetup.OperatorKind)12;
                                return true;
                            }

                            break;
                    }

                    break;
            }
        }

        // On failure the out value is 0, which is itself a valid kind, so callers must check the
        // return value rather than kind.
        kind = (ControlSetup.OperatorKind)0;
        return false;
    }

    public static bool TryParseOperatorNameIgnoreCase(string name, out ControlSetup.OperatorKind kind)
    {
        // Unlike TryParseOperatorName, a null name throws NullReferenceException from ToLower
        // instead of returning false, and lowering follows the current culture.
        string text = name.ToLower();
        if (text != null)
        {
            // Uses the same length and index layout as the case-sensitive parser, with lowercase
            // 'c' and 'r' as dispatch letters because the input has already been lowercased.
            switch (text.Length)
            {
                case 10:
                    // A first character of 'n' leads to kind 13, and 'w' leads to kind 0.
                    switch (text[0])
                    {
                        case 'n':
                            // Kind 13 is compared with the same string ID as in the case-sensitive
                            // parser; every other kind here uses a different ID from its
                            // case-sensitive counterpart.
                            if (text == StringDecoder2.GetString(1580666726))
                            {
                                kind = (ControlSetup.OperatorKind)13;
                                return true;
                            }

                            break;
                        case 'w':
                            if (text == StringDecoder2.GetString(1580300310))
                            {
                                kind = (ControlSetup.OperatorKind)0;
                                return true;
                            }

                            break;
                    }

                    break;
                case 8:
                    // Index 5 decides length-8 names: 'c' for kind 3, 'r' for kind 1.
                    switch (text[5])
                    {
                        case 'c':
                            if (text == StringDecoder2.GetString(1580300342))
                            {
                                kind = (ControlSetup.OperatorKind)3;
                                return true;
                            }

                            break;
                        case 'r':
                            if (text == StringDecoder2.GetString(1580300321))
                            {
                                kind = (ControlSetup.OperatorKind)1;
                                return true;
                            }

                            break;
                    }

                    break;
                case 7:
                    // Index 4 decides length-7 names: 'c' for kind 4, 'r' for kind 2.
                    switch (text[4])
                    {
                        case 'c':
                            if (text == StringDecoder2.GetString(1580300501))
                            {
                                kind = (ControlSetup.OperatorKind)4;
                                return true;
                            }

                            break;
                        case 'r':
                            if (text == StringDecoder2.GetString(1580300487))
                            {
                                kind = (ControlSetup.OperatorKind)2;
                                return true;
                            }

                            break;
                    }

                    break;
                case 9:
                    // As above, '1' at index 4 tries kinds 5 then 7, and '2' tries kinds 6 then 8.
                    switch (text[4])
                    {
                        case '1':
                            if (text == StringDecoder2.GetString(1580300523))
                            {
                                kind = (ControlSetup.OperatorKind)5;
                                return true;
                            }

                            if (text == StringDecoder2.GetString(1580300539))
                            {
                                kind = (ControlSetup.OperatorKind)7;
                                return true;
                            }

                            break;
                        case '2':
                            if (text == StringDecoder2.GetString(1580300427))
                            {
                                kind = (ControlSetup.OperatorKind)6;
                                return true;
                            }

                            if (text == StringDecoder2.GetString(1580300443))
                            {
                                kind = (ControlSetup.OperatorKind)8;
                                return true;
                            }

                            break;
                    }

                    break;
                case 6:
                    // Lowercase length-6 names split on the first character: 'n' for kinds 9 and
                    // 10, 's' for kinds 11 and 12.
                    switch (text[0])
                    {
                        case 'n':
                            if (text == StringDecoder2.GetString(1580300459))
                            {
                                kind = (ControlSetup.OperatorKind)9;
                                return true;
                            }

                            if (text == StringDecoder2.GetString(1580300478))
                            {
                                kind = (ControlSetup.OperatorKind)10;
                                return true;
                            }

                            break;
                        case 's':
                            if (text == StringDecoder2.GetString(1580301133))
                            {
                                kind = (ControlSetup.OperatorKind)11;
                                return true;
                            }

                            if (text == StringDecoder2.GetString(1580301120))
                            {
                                kind = (ControlSetup.OperatorKind)12;
                                return true;
                            }

                            break;
                    }

                    break;
            }
        }

        // Same failure result as TryParseOperatorName: false with kind 0.
        kind = (ControlSetup.OperatorKind)0;
        return false;
    }
}
