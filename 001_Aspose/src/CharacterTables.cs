/// <summary>
/// Classifies integer codes into fixed ranges and maps them to names, descriptions and numbers
/// through static arrays and switch tables, with no instance state. Names are found by range: codes
/// 1–41 index primaryNames, 256–260 index secondaryNames, and 512–514 go through GetSpecialName.
/// GetAnyName tries these lookups in that order. GetDescription supplies its own strings for many
/// codes and otherwise falls back to GetAnyName, and FormatDescription wraps that result around the
/// code. The remaining members are range tests and value tables that callers combine, as
/// IsDirectionalChar does with a flag read from a CellFill.
/// </summary>
internal abstract class CharacterTables
{
    /// <summary>
    /// Holds 41 entries, one per code 1–41, read at index code - 1 by GetPrimaryName. Codes 26–28
    /// and 31–33 use the same three table keys, so 26 and 31, 27 and 32, and 28 and 33 each get the
    /// same name.
    /// </summary>
    private static readonly string[] primaryNames = new string[]
    {
        StringTable.xjd(-301757219),
        StringTable.xjd(-301757235),
        StringTable.xjd(-301757379),
        StringTable.xjd(-301757395),
        StringTable.xjd(-301757411),
        StringTable.xjd(-301757427),
        StringTable.xjd(-301757315),
        StringTable.xjd(-301757331),
        StringTable.xjd(-301757347),
        StringTable.xjd(-301757363),
        StringTable.xjd(-301756995),
        StringTable.xjd(-301757011),
        StringTable.xjd(-301757027),
        StringTable.xjd(-301757043),
        StringTable.xjd(-301756467),
        StringTable.xjd(-301756611),
        StringTable.xjd(-301756627),
        StringTable.xjd(-301756643),
        StringTable.xjd(-301756659),
        StringTable.xjd(-301756547),
        StringTable.xjd(-301756563),
        StringTable.xjd(-301756579),
        StringTable.xjd(-301756595),
        StringTable.xjd(-301757251),
        StringTable.xjd(-301757267),
        StringTable.xjd(-301755200),
        StringTable.xjd(-301755288),
        StringTable.xjd(-301755324),
        StringTable.xjd(-301627603),
        StringTable.xjd(-301627624),
        StringTable.xjd(-301755200),
        StringTable.xjd(-301755288),
        StringTable.xjd(-301755324),
        StringTable.xjd(-301984578),
        StringTable.xjd(-301983775),
        StringTable.xjd(-301983808),
        StringTable.xjd(-301983961),
        StringTable.xjd(-301984730),
        StringTable.xjd(-301984648),
        StringTable.xjd(-301984686),
        StringTable.xjd(-301959420)
    };

    /// <summary>
    /// Five entries for codes 256–260, read at index code - 256.
    /// </summary>
    private static readonly string[] secondaryNames = new string[]
    {
        StringTable.xjd(-301647239),
        StringTable.xjd(-301647255),
        StringTable.xjd(-301647271),
        StringTable.xjd(-301647287),
        StringTable.xjd(-301646919)
    };

    /// <summary>
    /// Checks run in a fixed order and the first match wins. Codes 23–25, 29–30 and 256–260 return
    /// true without reading the fill. For other codes the flag from BinaryHelper3.bhlx decides.
    /// Codes 31–33 and 41 and the ranges 512–514 and 4587–4590 return the flag. The other codes in
    /// 1–41, and 65281–65282, return its negation. Anything else is left to IsSpecialPunct.
    /// Example: code 5 with the flag true gives false.
    /// </summary>
    public static bool IsDirectionalChar(int code, CellFill fill)
    {
        if ((code >= 23 && code <= 25) || (code >= 29 && code <= 30))
        {
            return true;
        }
        if (IsSecondaryRange(code))
        {
            return true;
        }
        bool flag = BinaryHelper3.bhlx(fill);
        if (IsPrimaryRange(code))
        {
            if ((code >= 31 && code <= 33) || code == 41)
            {
                return flag;
            }
            return !flag;
        }
        if (IsAlternateRange(code) || IsSpecialRange(code))
        {
            return flag;
        }
        if (code >= 65281 && code <= 65282)
        {
            return !flag;
        }
        return IsSpecialPunct(code);
    }

    /// <summary>
    /// Groups of codes share one value, and any code not listed gives 0; for example 18 and 19 both
    /// give 192, and 42 gives 0.
    /// </summary>
    public static int GetBaseCode(int code)
    {
        return code switch
        {
            15 or 16 or 17 => 160,
            1 or 2 or 3 => 163,
            18 or 19 => 192,
            4 or 5 => 193,
            20 or 21 => 224,
            6 or 7 => 233,
            8 => 239,
            29 => 252,
            22 or 23 or 26 or 31 or 34 or 35 or 36 or 37 or 41 => 256,
            9 or 10 => 283,
            24 or 27 or 32 => 384,
            11 or 12 => 409,
            30 => 446,
            28 or 33 or 38 or 39 or 40 => 512,
            25 => 521,
            13 or 14 => 571,
            _ => 0,
        };
    }

    /// <summary>
    /// Example: code 1 reads primaryNames[0]; 0 or 42 gives null instead of an index error.
    /// </summary>
    public static string GetPrimaryName(int code)
    {
        if (IsPrimaryRange(code))
        {
            return primaryNames[code - 1];
        }
        return null;
    }

    /// <summary>
    /// Codes 256–260 map in turn to 2048, 3072, 4096, 6144 and 8192; every other code gives 0.
    /// </summary>
    public static int GetExtendedValue(int code)
    {
        return code switch
        {
            256 => 2048,
            257 => 3072,
            258 => 4096,
            259 => 6144,
            260 => 8192,
            _ => 0,
        };
    }

    /// <summary>
    /// Example: code 258 reads secondaryNames[2]; outside 256–260 the result is null.
    /// </summary>
    public static string GetSecondaryName(int code)
    {
        if (IsSecondaryRange(code))
        {
            return secondaryNames[code - 256];
        }
        return null;
    }

    /// <summary>
    /// Only the four codes 4587–4590 are mapped, each to a code in the 1–41 or 512–514 range;
    /// others give -1. GetFallbackCode maps the same four codes to a different set, e.g. 4588 gives
    /// 513 here and 29 there.
    /// </summary>
    public static int GetAltCode(int code)
    {
        return code switch
        {
            4587 => 23,
            4588 => 513,
            4589 => 24,
            4590 => 41,
            _ => -1,
        };
    }

    /// <summary>
    /// Pairs with GetAltCode over the same four inputs; -1 marks any other code.
    /// </summary>
    public static int GetFallbackCode(int code)
    {
        return code switch
        {
            4587 => 513,
            4588 => 29,
            4589 => 514,
            4590 => 513,
            _ => -1,
        };
    }

    /// <summary>
    /// Returns -1 for codes other than 23, 24, 41 and 513. GetMinValueAlt gives the same results
    /// except that 513 maps to 1088 instead of 1184.
    /// </summary>
    internal static int GetMinValue(int code)
    {
        return code switch
        {
            23 or 41 => 65,
            24 => 97,
            513 => 1184,
            _ => -1,
        };
    }

    internal static int GetMinValueAlt(int code)
    {
        return code switch
        {
            23 or 41 => 65,
            24 => 97,
            513 => 1088,
            _ => -1,
        };
    }

    /// <summary>
    /// Only 512–514 have a name here; other codes give null, which lets GetAnyName reach its final
    /// null.
    /// </summary>
    public static string GetSpecialName(int code)
    {
        return code switch
        {
            512 => StringTable.xjd(-301849590),
            513 => StringTable.xjd(-301849479),
            514 => StringTable.xjd(-301849496),
            _ => null,
        };
    }

    /// <summary>
    /// Equals GetBaseCode(13) and GetBaseCode(14); GetDefaultCodeB returns the same number.
    /// </summary>
    public static int GetDefaultCodeA()
    {
        return 571;
    }

    public static int GetDefaultCodeB()
    {
        return 571;
    }

    /// <summary>
    /// Equals GetExtendedValue(260).
    /// </summary>
    public static int GetDefaultFlag()
    {
        return 8192;
    }

    /// <summary>
    /// Equals GetBaseCode(25).
    /// </summary>
    public static int GetDefaultSpan()
    {
        return 521;
    }

    /// <summary>
    /// The IsSpecialPunct test comes first, so codes 508–511 and 65024–65279 share one string; none
    /// of the codes in the switch fall in those blocks. Codes without a case, such as 1–28 and
    /// 256–260, use GetAnyName. A code with no name there gets a fixed fallback string.
    /// </summary>
    public static string GetDescription(int code)
    {
        if (IsSpecialPunct(code))
        {
            return StringTable.xjd(-301973878);
        }
        switch (code)
        {
            case 29:
                return StringTable.xjd(-301646935);
            case 30:
                return StringTable.xjd(-301646940);
            case 31:
                return StringTable.xjd(-301646959);
            case 32:
                return StringTable.xjd(-301646850);
            case 33:
                return StringTable.xjd(-301646885);
            case 34:
                return StringTable.xjd(-301646912);
            case 35:
                return StringTable.xjd(-301647053);
            case 36:
                return StringTable.xjd(-301647058);
            case 37:
                return StringTable.xjd(-301647079);
            case 38:
                return StringTable.xjd(-301647084);
            case 39:
                return StringTable.xjd(-301647097);
            case 40:
                return StringTable.xjd(-301646990);
            case 41:
                return StringTable.xjd(-301646995);
            case 512:
                return StringTable.xjd(-301647010);
            case 513:
                return StringTable.xjd(-301647025);
            case 514:
                return StringTable.xjd(-301647688);
            case 4587:
                return StringTable.xjd(-301647704);
            case 4588:
                return StringTable.xjd(-301647728);
            case 4589:
                return StringTable.xjd(-301647621);
            case 4590:
                return StringTable.xjd(-301647646);
            case 65281:
                return StringTable.xjd(-301647669);
            case 65282:
                return StringTable.xjd(-301647827);
            default:
                {
                    string text = GetAnyName(code);
                    if (text != null)
                    {
                        return text;
                    }
                    return StringTable.xjd(-301438206);
                }
        }
    }

    /// <summary>
    /// The three ranges do not overlap, so the lookup order does not change the result; a code in
    /// none of them gives null.
    /// </summary>
    public static string GetAnyName(int code)
    {
        string text = GetPrimaryName(code);
        if (text != null)
        {
            return text;
        }
        string text2 = GetSecondaryName(code);
        if (text2 != null)
        {
            return text2;
        }
        string text3 = GetSpecialName(code);
        if (text3 != null)
        {
            return text3;
        }
        return null;
    }

    /// <summary>
    /// The description is followed by a table string, the decimal code and a second table string.
    /// For example, code 5 yields the description for 5, then the first string, then "5", then the
    /// second string.
    /// </summary>
    public static string FormatDescription(int code)
    {
        return GetDescription(code) + StringTable.xjd(-301355190) + code.ToString() + StringTable.xjd(-301355198);
    }

    /// <summary>
    /// IsLowRange (1–14 and 65282) and IsMidRange (15–41 and 65281) do not overlap, and together
    /// they cover 1–41 and 65281–65282.
    /// </summary>
    public static bool IsLowRange(int code)
    {
        return (code >= 1 && code <= 14) || code == 65282;
    }

    /// <summary>
    /// The int and uint operands are widened to long, so the mask keeps bits 8–31 of the code. The
    /// test holds for 256–511, a wider block than IsSecondaryRange. A negative code has bit 31 set,
    /// so its masked value is never 256.
    /// </summary>
    public static bool IsExtendedBase(int code)
    {
        return (code & 4294967040u) == 256;
    }

    public static bool IsMidRange(int code)
    {
        return (code >= 15 && code <= 41) || code == 65281;
    }

    /// <summary>
    /// code &gt;&gt; 2 == 127 holds for 508–511, and code &gt;&gt; 8 == 254 holds for 65024–65279.
    /// Negative codes shift to negative values and match neither.
    /// </summary>
    public static bool IsSpecialPunct(int code)
    {
        if (code >> 2 != 127)
        {
            return code >> 8 == 254;
        }
        return true;
    }

    /// <summary>
    /// Accepts everything IsKnownCode accepts, plus the IsSpecialPunct blocks and 65281–65282.
    /// </summary>
    public static bool IsAnyKnown(int code)
    {
        if (!IsKnownCode(code) && !IsSpecialPunct(code))
        {
            if (code >= 65281)
            {
                return code <= 65282;
            }
            return false;
        }
        return true;
    }

    /// <summary>
    /// Tests only 1–41, although GetAnyName also names 256–260 and 512–514.
    /// </summary>
    public static bool IsNamedCode(int code)
    {
        return IsPrimaryRange(code);
    }

    /// <summary>
    /// True for 1–28 and 31–41; 29 and 30 are excluded through IsRangeTwo.
    /// </summary>
    public static bool IsPrimaryOnly(int code)
    {
        if (IsPrimaryRange(code))
        {
            return !IsRangeTwo(code);
        }
        return false;
    }

    public static bool IsRangeTwo(int code)
    {
        if (code >= 29)
        {
            return code <= 30;
        }
        return false;
    }

    public static bool IsPrimaryRange(int code)
    {
        if (code >= 1)
        {
            return code <= 41;
        }
        return false;
    }

    public static bool IsSecondaryRange(int code)
    {
        if (code >= 256)
        {
            return code <= 260;
        }
        return false;
    }

    /// <summary>
    /// The union of 1–41, 256–260, 512–514 and 4587–4590; 65281–65282 and the IsSpecialPunct blocks
    /// are not included.
    /// </summary>
    public static bool IsKnownCode(int code)
    {
        if (!IsPrimaryRange(code) && !IsSecondaryRange(code) && !IsAlternateRange(code))
        {
            return IsSpecialRange(code);
        }
        return true;
    }

    public static bool IsAlternateRange(int code)
    {
        if (code >= 4587 && code <= 4590)
        {
            return true;
        }
        return false;
    }

    public static bool IsSpecialRange(int code)
    {
        if (code >= 512 && code <= 514)
        {
            return true;
        }
        return false;
    }
}
