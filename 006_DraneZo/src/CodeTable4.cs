/// <summary>
/// Maps between a fixed set of names and integer codes, and classifies codes by bit fields. Names
/// and Codes are parallel arrays, so lookups in either direction scan linearly and return the entry
/// at the same index as the first match. The predicates read bits 13 to 15 for the kind and bits 5
/// to 7 for the kind-two subtype. The threshold tests compare bits 3 to 7, and every code of
/// another kind ranks as 0 in them.
/// </summary>
internal sealed class CodeTable4 {
    public static readonly string[] Names = {StringDecoder2.GetString(1580722651), StringDecoder2.GetString(1580722662), StringDecoder2.GetString(1580722685), StringDecoder2.GetString(1580722656), StringDecoder2.GetString(1580722621), StringDecoder2.GetString(1580722626), StringDecoder2.GetString(1580722635), StringDecoder2.GetString(1580722644), StringDecoder2.GetString(1580722803), StringDecoder2.GetString(1580722822), StringDecoder2.GetString(1580722777), StringDecoder2.GetString(1580722794), StringDecoder2.GetString(1580722849), StringDecoder2.GetString(1580722862), StringDecoder2.GetString(1580722267), StringDecoder2.GetString(1580722232), StringDecoder2.GetString(1580722247), StringDecoder2.GetString(1580722994), StringDecoder2.GetString(1580722985), StringDecoder2.GetString(1580722228), StringDecoder2.GetString(1580722255)};
    /// <summary>
    /// Must keep the length and order of Names.
    /// </summary>
    public static readonly int[] Codes = {CodeConstants.Primary, CodeConstants.Secondary, 16392, 16417, 16432, 16456, 0, 64, 2052, 2056, 2067, 2072, 8, 16, 40961, 32769, 40969, 40987, 40999, 32776, 73728};
    private static readonly char[] TrimChars = StringDecoder2.GetString(1580722268).ToCharArray();
    public static bool IsKindOne(int code) {
        int value = code;
        // Of bits 13 to 15, only bit 13 may be set: 8192 and 8200 qualify, but 16392 does not.
        if (8192 == (value & 57344)) {
            return true;
        }
        return false;
    }

    public static bool IsKindOneSupported(int code) {
        if (CodeTable4.IsKindOne(code)) {
            // The low byte must be at least 16, so 8192 fails and 8208 passes.
            return (code & 255) >= 16;
        }
        return false;
    }

    public static bool IsKindTwo(int code) {
        return (code & 57344) == 16384;
    }

    public static bool IsKindTwoPlain(int code) {
        if (CodeTable4.IsKindTwo(code)) {
            // 224 keeps bits 5 to 7; the subtype tests check that field for 0, 128, 96, 64 and 32.
            return (code & 224) == 0;
        }
        return false;
    }

    public static bool IsKindTwoHigh(int code) {
        if (CodeTable4.IsKindTwo(code)) {
            return (code & 224) == 128;
        }
        return false;
    }

    public static bool IsKindTwoMid(int code) {
        if (CodeTable4.IsKindTwo(code)) {
            return (code & 224) == 96;
        }
        return false;
    }

    public static bool IsKindTwoLow(int code) {
        if (CodeTable4.IsKindTwo(code)) {
            return (code & 224) == 64;
        }
        return false;
    }

    public static bool IsKindTwoQuarter(int code) {
        if (CodeTable4.IsKindTwo(code)) {
            return (code & 224) == 32;
        }
        return false;
    }

    public static bool IsBelowThreshold(int code) {
        // 16417 ranks 32, so kind-two codes ranking 0 to 24 pass, and so does every code of
        // another kind.
        return CodeTable4.MaskValue(code) < CodeTable4.MaskValue(16417);
    }

    public static bool IsAtOrAboveUpper(int code) {
        // The thresholds rank 96 here and 72, 80 and 88 below; 16464 ranks 80, so it passes the 72
        // and 80 tests but not the 88 one.
        return CodeTable4.MaskValue(code) >= CodeTable4.MaskValue(16481);
    }

    public static bool IsAtOrAboveMid(int code) {
        return CodeTable4.MaskValue(code) >= CodeTable4.MaskValue(16417);
    }

    public static bool IsAboveLower(int code) {
        return CodeTable4.MaskValue(code) >= CodeTable4.MaskValue(16457);
    }

    public static bool IsAboveMinor(int code) {
        return CodeTable4.MaskValue(code) >= CodeTable4.MaskValue(16466);
    }

    public static bool IsAboveFloor(int code) {
        return CodeTable4.MaskValue(code) >= CodeTable4.MaskValue(16475);
    }

    public static int MaskValue(int code) {
        if (CodeTable4.IsKindTwo(code)) {
            return code & 248;
        }
        return 0;
    }

    public static bool IsKnownName(string name) {
        // Case and leading or trailing TrimChars are ignored; a null name throws.
        name = name.ToLower().Trim(CodeTable4.TrimChars);
        for (int i = 0; i < CodeTable4.Names.Length; i++) {
            if (CodeTable4.Names[i].ToLower() == name) {
                return true;
            }
        }
        return false;
    }

    public static string GetName(int code) {
        for (int i = 0; i < CodeTable4.Codes.Length; i++) {
            if (CodeTable4.Codes[i] == code) {
                return CodeTable4.Names[i];
            }
        }
        // An unlisted code throws rather than returning null.
        throw new System.InvalidOperationException(StringDecoder2.GetString(1580483622));
    }

    public static int GetCode(string name) {
        name = name.ToLower().Trim(CodeTable4.TrimChars);
        for (int i = 0; i < CodeTable4.Names.Length; i++) {
            if (CodeTable4.Names[i].ToLower() == name) {
                return CodeTable4.Codes[i];
            }
        }
        // The message holds the normalized name, not the caller's original text.
        throw new System.ArgumentException(StringDecoder2.GetString(1580483777) + name + StringDecoder2.GetString(1580483796));
    }
}
