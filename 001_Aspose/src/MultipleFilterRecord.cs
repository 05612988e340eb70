/*
 * Builds a record with type code 165 and an 8-byte payload from a FilterValueCollection, and maps
 * a filter text to an integer code. The constructor fills the payload directly. ParseFilterCode
 * narrows on the string's length and first character before comparing it with table strings.
 */
using System;

internal sealed class MultipleFilterRecord : RecordBase
{
    internal MultipleFilterRecord(Aspose.Cells.FilterValueCollection p_0)
    {
        syh = 165;
        // Payload layout: byte 0 is 1 when MatchBlank is set, and bytes 4 to 7 hold the code from
        // ParseFilterCode in BitConverter's byte order. All other bytes stay zero.
        syg = new byte[8];
        if (p_0.MatchBlank)
        {
            syg[0] = 1;
        }
        // When cfdh is null the code bytes stay zero, the same as for an unrecognised text.
        if (p_0.cfdh != null)
        {
            Array.Copy(BitConverter.GetBytes(ParseFilterCode(p_0.cfdh)), 0, syg, 4, 4);
        }
    }

    internal static int ParseFilterCode(string operatorType1)
    {
        if (operatorType1 != null)
        {
            // Length and first character only narrow the candidates; a full equality test against
            // the table string still decides. For example, a five-character text starting with 'j'
            // returns 3 only on an exact match and otherwise falls through to 0.
            switch (operatorType1.Length)
            {
                case 5:
                    switch (operatorType1[0])
                    {
                        case 'h':
                            if (operatorType1 == StringTable.xjd(-301095456))
                            {
                                return 6;
                            }
                            break;
                        case 'j':
                            if (operatorType1 == StringTable.xjd(-301095432))
                            {
                                return 3;
                            }
                            break;
                        case 'k':
                            if (operatorType1 == StringTable.xjd(-301095436))
                            {
                                return 5;
                            }
                            break;
                    }
                    break;
                case 6:
                    switch (operatorType1[0])
                    {
                        case 'h':
                            if (operatorType1 == StringTable.xjd(-301095473))
                            {
                                return 8;
                            }
                            break;
                        case 't':
                            if (operatorType1 == StringTable.xjd(-301095460))
                            {
                                return 4;
                            }
                            break;
                    }
                    break;
                // From here each length has a single candidate string. Across the whole switch,
                // each code from 1 to 12 belongs to exactly one string.
                case 9:
                    if (operatorType1 == StringTable.xjd(-301095526))
                    {
                        return 1;
                    }
                    break;
                case 11:
                    if (operatorType1 == StringTable.xjd(-301095542))
                    {
                        return 2;
                    }
                    break;
                case 4:
                    if (operatorType1 == StringTable.xjd(-301095622))
                    {
                        return 7;
                    }
                    break;
                case 17:
                    if (operatorType1 == StringTable.xjd(-301095625))
                    {
                        return 9;
                    }
                    break;
                case 15:
                    if (operatorType1 == StringTable.xjd(-301095649))
                    {
                        return 10;
                    }
                    break;
                case 20:
                    if (operatorType1 == StringTable.xjd(-301095679))
                    {
                        return 11;
                    }
                    break;
                case 19:
                    if (operatorType1 == StringTable.xjd(-301095570))
                    {
                        return 12;
                    }
                    break;
            }
        }
        // Null, or any text without an exact case-sensitive match, returns 0.
        return 0;
    }
}
