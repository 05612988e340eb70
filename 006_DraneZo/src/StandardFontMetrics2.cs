/*
 * Supplies fixed metrics for one horizontal font with single-byte codes: its names, vertical
 * measures, per-code widths and kerning pairs, all held in static fields shared by every instance.
 * At type initialization, BuildWidths turns a flat list of code/width pairs into a 256-slot array;
 * Width indexes that array directly and Widths copies the slice for codes 32 through 255. Each
 * size-taking accessor multiplies a stored value by the size it is given, so no scaled values are
 * kept. Only the symbolic flag passed to the constructor and the encoding entry are per instance.
 * MapChar and HasGlyph both look characters up in that encoding, and MapChar also records the
 * characters it cannot map.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Most members override FontMetricsBase and return constants, while FirstCode and LastCode are new
/// public methods rather than overrides, so they are reachable only through this type and not
/// through a base-class reference.
/// </summary>
internal sealed class StandardFontMetrics2 : FontMetricsBase
{
    /// <summary>
    /// Resolved once when the type is initialized, then returned by FontName and, through it, by
    /// Name.
    /// </summary>
    private static string fontName = StringDecoder2.GetString(1580665181);

    /// <summary>
    /// Only reported by EncodingName; the encoding used for character mapping is the per-instance
    /// encoding field, which is built separately.
    /// </summary>
    private static string encodingName = StringDecoder2.GetString(1579545255);

    /// <summary>
    /// A one-element list that Aliases returns as-is, so every instance and every caller share this
    /// same list object.
    /// </summary>
    private static List<string> aliases = new List<string> { StringDecoder2.GetString(1580224417) };

    private static string familyName = StringDecoder2.GetString(1580230329);

    /// <summary>
    /// Cap height and x-height are stored unscaled, like every metric here, and become sized values
    /// only through CapHeight and XHeight.
    /// </summary>
    private static int capHeight = 669;

    private static int xHeight = 462;

    private static int ascent = 699;

    /// <summary>
    /// Negative because it is measured downward from the baseline; Descent(10) returns 10 * -205 =
    /// -2050.
    /// </summary>
    private static int descent = -205;

    /// <summary>
    /// Together with lastCode, this sets the slice that Widths returns: codes 32 through 255, which
    /// is 224 entries.
    /// </summary>
    private static int firstCode = 32;

    private static int lastCode = 255;

    /// <summary>
    /// Reported through MaxWidth only; Width and Widths read the widths table and never consult
    /// this value.
    /// </summary>
    private static int maxWidth = 928;

    /// <summary>
    /// Scaled by StemWidth in the same way as the other metrics, e.g. size 2 gives 586.
    /// </summary>
    private static int stemWidth = 293;

    // Pairs of character code and glyph width.
    private static int[] widths = BuildWidths(new int[]
    {
        65, 667, 198, 944, 193, 667, 194, 667, 196, 667,
        192, 667, 197, 667, 195, 667, 66, 667, 67, 667,
        199, 667, 68, 722, 69, 667, 201, 667, 202, 667,
        203, 667, 200, 667, 208, 722, 128, 500, 70, 667,
        71, 722, 72, 778, 73, 389, 205, 389, 206, 389,
        207, 389, 204, 389, 74, 500, 75, 667, 76, 611,
        77, 889, 78, 722, 209, 722, 79, 722, 140, 944,
        211, 722, 212, 722, 214, 722, 210, 722, 216, 722,
        213, 722, 80, 611, 81, 722, 82, 667, 83, 556,
        138, 556, 84, 611, 222, 611, 85, 722, 218, 722,
        219, 722, 220, 722, 217, 722, 86, 667, 87, 889,
        88, 667, 89, 611, 221, 611, 159, 611, 90, 611,
        142, 611, 97, 500, 225, 500, 226, 500, 180, 333,
        228, 500, 230, 722, 224, 500, 38, 778, 229, 500,
        94, 570, 126, 570, 42, 500, 64, 832, 227, 500,
        98, 500, 92, 278, 124, 220, 123, 348, 125, 348,
        91, 333, 93, 333, 166, 220, 149, 350, 99, 444,
        231, 444, 184, 333, 162, 500, 136, 333, 58, 333,
        44, 250, 169, 747, 164, 500, 100, 500, 134, 500,
        135, 500, 176, 400, 168, 333, 247, 570, 36, 500,
        101, 444, 233, 444, 234, 444, 235, 444, 232, 444,
        56, 500, 133, 1000, 151, 1000, 150, 500, 61, 570,
        240, 500, 33, 389, 161, 389, 102, 333, 53, 500,
        131, 500, 52, 500, 103, 500, 223, 500, 96, 333,
        62, 570, 171, 500, 187, 500, 139, 333, 155, 333,
        104, 556, 45, 333, 105, 278, 237, 278, 238, 278,
        239, 278, 236, 278, 106, 278, 107, 500, 108, 278,
        60, 570, 172, 606, 109, 778, 175, 333, 181, 576,
        215, 570, 110, 556, 57, 500, 241, 556, 35, 500,
        111, 500, 243, 500, 244, 500, 246, 500, 156, 722,
        242, 500, 49, 500, 189, 750, 188, 750, 185, 300,
        170, 266, 186, 300, 248, 500, 245, 500, 112, 500,
        182, 500, 40, 333, 41, 333, 37, 833, 46, 250,
        183, 250, 137, 1000, 43, 570, 177, 570, 113, 500,
        63, 500, 191, 500, 34, 555, 132, 500, 147, 500,
        148, 500, 145, 333, 146, 333, 130, 333, 39, 278,
        114, 389, 174, 747, 115, 389, 154, 389, 167, 500,
        59, 333, 55, 500, 54, 500, 47, 278, 32, 250,
        163, 500, 116, 278, 254, 500, 51, 500, 190, 750,
        179, 300, 152, 333, 153, 1000, 50, 500, 178, 300,
        117, 556, 250, 556, 251, 556, 252, 556, 249, 556,
        95, 500, 118, 444, 119, 667, 120, 500, 121, 444,
        253, 444, 255, 444, 165, 500, 122, 389, 158, 389,
        48, 500
    });

    /// <summary>
    /// Kerning adjustments keyed first by the left character code, then by the right one, in the
    /// same unscaled units as the widths. Many pairs are stored explicitly with 0, so a present
    /// zero entry and an absent pair give the same adjustment. For example, the left 65, right 86
    /// entry is -95, and the left 102, right 146 entry is +55.
    /// </summary>
    private static Dictionary<int, Dictionary<int, int>> kerningPairs = new Dictionary<int, Dictionary<int, int>>
    {
        { 79, new Dictionary<int, int> 
            {
                { 65, -40 },
                { 87, -50 },
                { 89, -50 },
                { 84, -40 },
                { 46, 0 },
                { 86, -50 },
                { 88, -40 },
                { 44, 0 },
            }
        },
        { 107, new Dictionary<int, int> 
            {
                { 111, -10 },
                { 121, 0 },
                { 101, -30 },
            }
        },
        { 112, new Dictionary<int, int> 
            {
                { 121, 0 },
            }
        },
        { 80, new Dictionary<int, int> 
            {
                { 111, -55 },
                { 97, -40 },
                { 65, -85 },
                { 46, -129 },
                { 101, -50 },
                { 44, -129 },
            }
        },
        { 86, new Dictionary<int, int> 
            {
                { 111, -111 },
                { 79, -30 },
                { 58, -74 },
                { 71, -10 },
                { 44, -129 },
                { 59, -74 },
                { 45, -70 },
                { 105, -55 },
                { 65, -85 },
                { 97, -111 },
                { 117, -55 },
                { 46, -129 },
                { 101, -111 },
            }
        },
        { 118, new Dictionary<int, int> 
            {
                { 111, -15 },
                { 97, 0 },
                { 46, -37 },
                { 101, -15 },
                { 44, -37 },
            }
        },
        { 32, new Dictionary<int, int> 
            {
                { 65, -37 },
                { 87, -70 },
                { 147, 0 },
                { 89, -70 },
                { 84, 0 },
                { 145, 0 },
                { 86, -70 },
            }
        },
        { 97, new Dictionary<int, int> 
            {
                { 119, 0 },
                { 116, 0 },
                { 121, 0 },
                { 112, 0 },
                { 103, 0 },
                { 98, 0 },
                { 118, 0 },
            }
        },
        { 70, new Dictionary<int, int> 
            {
                { 111, -70 },
                { 105, -40 },
                { 114, -50 },
                { 97, -95 },
                { 65, -100 },
                { 46, -129 },
                { 101, -100 },
                { 44, -129 },
            }
        },
        { 85, new Dictionary<int, int> 
            {
                { 65, -45 },
                { 46, 0 },
                { 44, 0 },
            }
        },
        { 100, new Dictionary<int, int> 
            {
                { 100, 0 },
                { 119, 0 },
                { 121, 0 },
                { 46, 0 },
                { 118, 0 },
                { 44, 0 },
            }
        },
        { 83, new Dictionary<int, int> 
            {
                { 46, 0 },
                { 44, 0 },
            }
        },
        { 122, new Dictionary<int, int> 
            {
                { 111, 0 },
                { 101, 0 },
            }
        },
        { 68, new Dictionary<int, int> 
            {
                { 65, -25 },
                { 87, -40 },
                { 89, -50 },
                { 46, 0 },
                { 86, -50 },
                { 44, 0 },
            }
        },
        { 146, new Dictionary<int, int> 
            {
                { 148, 0 },
                { 100, -15 },
                { 32, -74 },
                { 146, -74 },
                { 114, -15 },
                { 116, -37 },
                { 108, 0 },
                { 115, -74 },
                { 118, -15 },
            }
        },
        { 58, new Dictionary<int, int> 
            {
                { 32, 0 },
            }
        },
        { 119, new Dictionary<int, int> 
            {
                { 111, -15 },
                { 97, -10 },
                { 104, 0 },
                { 46, -37 },
                { 101, -10 },
                { 44, -37 },
            }
        },
        { 75, new Dictionary<int, int> 
            {
                { 111, -25 },
                { 79, -30 },
                { 117, -20 },
                { 121, -20 },
                { 101, -25 },
            }
        },
        { 82, new Dictionary<int, int> 
            {
                { 79, -40 },
                { 87, -18 },
                { 85, -40 },
                { 89, -18 },
                { 84, -30 },
                { 86, -18 },
            }
        },
        { 145, new Dictionary<int, int> 
            {
                { 65, 0 },
                { 145, -74 },
            }
        },
        { 103, new Dictionary<int, int> 
            {
                { 111, 0 },
                { 105, 0 },
                { 114, 0 },
                { 97, 0 },
                { 121, 0 },
                { 46, 0 },
                { 103, 0 },
                { 101, 0 },
                { 44, 0 },
            }
        },
        { 66, new Dictionary<int, int> 
            {
                { 65, -25 },
                { 85, -10 },
                { 46, 0 },
                { 44, 0 },
            }
        },
        { 98, new Dictionary<int, int> 
            {
                { 117, -20 },
                { 121, 0 },
                { 46, -40 },
                { 108, 0 },
                { 98, -10 },
                { 118, 0 },
                { 44, 0 },
            }
        },
        { 81, new Dictionary<int, int> 
            {
                { 85, -10 },
                { 46, 0 },
                { 44, 0 },
            }
        },
        { 44, new Dictionary<int, int> 
            {
                { 148, -95 },
                { 32, 0 },
                { 146, -95 },
            }
        },
        { 102, new Dictionary<int, int> 
            {
                { 148, 0 },
                { 111, -10 },
                { 105, 0 },
                { 146, 55 },
                { 97, 0 },
                { 102, -18 },
                { 46, -10 },
                { 108, 0 },
                { 101, -10 },
                { 44, -10 },
            }
        },
        { 84, new Dictionary<int, int> 
            {
                { 111, -95 },
                { 79, -18 },
                { 119, -37 },
                { 58, -74 },
                { 114, -37 },
                { 104, 0 },
                { 44, -92 },
                { 59, -74 },
                { 45, -92 },
                { 105, -37 },
                { 65, -55 },
                { 97, -92 },
                { 117, -37 },
                { 121, -37 },
                { 46, -92 },
                { 101, -92 },
            }
        },
        { 121, new Dictionary<int, int> 
            {
                { 111, 0 },
                { 97, 0 },
                { 46, -37 },
                { 101, 0 },
                { 44, -37 },
            }
        },
        { 120, new Dictionary<int, int> 
            {
                { 101, -10 },
            }
        },
        { 101, new Dictionary<int, int> 
            {
                { 119, 0 },
                { 121, 0 },
                { 112, 0 },
                { 46, 0 },
                { 103, 0 },
                { 98, -10 },
                { 120, 0 },
                { 118, 0 },
                { 44, 0 },
            }
        },
        { 99, new Dictionary<int, int> 
            {
                { 107, -10 },
                { 104, -10 },
                { 121, 0 },
                { 46, 0 },
                { 108, 0 },
                { 44, 0 },
            }
        },
        { 87, new Dictionary<int, int> 
            {
                { 111, -80 },
                { 79, -15 },
                { 58, -55 },
                { 104, 0 },
                { 44, -74 },
                { 59, -55 },
                { 45, -50 },
                { 105, -37 },
                { 65, -74 },
                { 97, -85 },
                { 117, -55 },
                { 121, -55 },
                { 46, -74 },
                { 101, -90 },
            }
        },
        { 104, new Dictionary<int, int> 
            {
                { 121, 0 },
            }
        },
        { 71, new Dictionary<int, int> 
            {
                { 46, 0 },
                { 44, 0 },
            }
        },
        { 105, new Dictionary<int, int> 
            {
                { 118, 0 },
            }
        },
        { 65, new Dictionary<int, int> 
            {
                { 79, -50 },
                { 146, -74 },
                { 119, -74 },
                { 87, -100 },
                { 67, -65 },
                { 112, 0 },
                { 81, -55 },
                { 71, -60 },
                { 86, -95 },
                { 118, -74 },
                { 148, 0 },
                { 85, -50 },
                { 117, -30 },
                { 89, -70 },
                { 121, -74 },
                { 84, -55 },
            }
        },
        { 147, new Dictionary<int, int> 
            {
                { 65, 0 },
                { 145, 0 },
            }
        },
        { 78, new Dictionary<int, int> 
            {
                { 65, -30 },
                { 46, 0 },
                { 44, 0 },
            }
        },
        { 115, new Dictionary<int, int> 
            {
                { 119, 0 },
            }
        },
        { 111, new Dictionary<int, int> 
            {
                { 119, -25 },
                { 121, -10 },
                { 103, 0 },
                { 120, -10 },
                { 118, -15 },
            }
        },
        { 114, new Dictionary<int, int> 
            {
                { 111, 0 },
                { 100, 0 },
                { 107, 0 },
                { 114, 0 },
                { 99, 0 },
                { 112, 0 },
                { 103, 0 },
                { 108, 0 },
                { 113, 0 },
                { 118, 0 },
                { 44, -65 },
                { 45, 0 },
                { 105, 0 },
                { 109, 0 },
                { 97, 0 },
                { 117, 0 },
                { 116, 0 },
                { 121, 0 },
                { 46, -65 },
                { 110, 0 },
                { 115, 0 },
                { 101, 0 },
            }
        },
        { 108, new Dictionary<int, int> 
            {
                { 119, 0 },
                { 121, 0 },
            }
        },
        { 76, new Dictionary<int, int> 
            {
                { 148, 0 },
                { 146, -55 },
                { 87, -37 },
                { 89, -37 },
                { 121, -37 },
                { 84, -18 },
                { 86, -37 },
            }
        },
        { 148, new Dictionary<int, int> 
            {
                { 32, 0 },
            }
        },
        { 109, new Dictionary<int, int> 
            {
                { 117, 0 },
                { 121, 0 },
            }
        },
        { 89, new Dictionary<int, int> 
            {
                { 111, -111 },
                { 45, -92 },
                { 105, -55 },
                { 79, -25 },
                { 58, -92 },
                { 97, -92 },
                { 65, -74 },
                { 117, -92 },
                { 46, -74 },
                { 101, -111 },
                { 59, -92 },
                { 44, -92 },
            }
        },
        { 74, new Dictionary<int, int> 
            {
                { 111, -40 },
                { 97, -40 },
                { 65, -25 },
                { 117, -40 },
                { 46, -10 },
                { 101, -40 },
                { 44, -10 },
            }
        },
        { 46, new Dictionary<int, int> 
            {
                { 148, -95 },
                { 146, -95 },
            }
        },
        { 110, new Dictionary<int, int> 
            {
                { 117, 0 },
                { 121, 0 },
                { 118, -40 },
            }
        },
    };

    /// <summary>
    /// Set only by the constructor and returned by IsSymbolic; it plays no part in widths, kerning
    /// or character mapping.
    /// </summary>
    private bool isSymbolic;

    /// <summary>
    /// Created for each instance as it is constructed. MapChar and HasGlyph both treat a result of
    /// '\0' from its MapChar as meaning the character has no mapping.
    /// </summary>
    private EncodingEntry encoding = EncodingEntry.FromName(StringDecoder2.GetString(1580230329));

    /// <summary>
    /// The symbolic flag is the only input; every other value comes from the static tables.
    /// </summary>
    public StandardFontMetrics2(bool symbolic)
    {
        isSymbolic = symbolic;
    }

    /// <summary>
    /// Expands a flat list of alternating code and width values into a table indexed by code, so
    /// width lookups need no search.
    /// </summary>
    private static int[] BuildWidths(int[] pairs)
    {
        // Using 256 slots covers every single-byte code. Codes missing from the pair list keep
        // width 0, for example 127 and every code below 32.
        int[] result = new int[256];
        // Stepping by two while i + 1 < Length pairs each code with the value after it, so an odd
        // trailing value would be ignored.
        for (int i = 0; i + 1 < pairs.Length; i += 2)
        {
            // If a code appeared twice, the later pair would overwrite the earlier one. A code
            // outside 0..255 would throw here during static initialization and would surface as a
            // TypeInitializationException on first use of the type.
            result[pairs[i]] = pairs[i + 1];
        }

        return result;
    }

    public override string FamilyName()
    {
        return familyName;
    }

    public override string FontName()
    {
        return fontName;
    }

    /// <summary>
    /// Delegates to FontName, so the two can never return different values.
    /// </summary>
    public override string Name()
    {
        return FontName();
    }

    public override string EncodingName()
    {
        return encodingName;
    }

    /// <summary>
    /// Callers get the shared static list itself, so anything they add to or remove from it is seen
    /// by every instance.
    /// </summary>
    public override List<string> Aliases()
    {
        return aliases;
    }

    /// <summary>
    /// A fixed value for all instances; nothing here handles vertical layout.
    /// </summary>
    public override TypeKind Kind()
    {
        return TypeKind.Horizontal;
    }

    /// <summary>
    /// Multiplies the unscaled ascent by the size; Ascent(12) returns 12 * 699 = 8388.
    /// </summary>
    public override int Ascent(int size)
    {
        return size * ascent;
    }

    /// <summary>
    /// CapHeight(12) returns 12 * 669 = 8028.
    /// </summary>
    public override int CapHeight(int size)
    {
        return size * capHeight;
    }

    public override int Descent(int size)
    {
        return size * descent;
    }

    /// <summary>
    /// XHeight(12) returns 12 * 462 = 5544.
    /// </summary>
    public override int XHeight(int size)
    {
        return size * xHeight;
    }

    /// <summary>
    /// Returns 32, the first code included in the Widths slice.
    /// </summary>
    public int FirstCode()
    {
        return firstCode;
    }

    /// <summary>
    /// Returns 255, the last code included in the Widths slice, which is also the last slot of the
    /// widths table.
    /// </summary>
    public int LastCode()
    {
        return lastCode;
    }

    public override int StemWidth(int size)
    {
        return size * stemWidth;
    }

    /// <summary>
    /// MaxWidth(12) returns 12 * 928 = 11136.
    /// </summary>
    public override int MaxWidth(int size)
    {
        return size * maxWidth;
    }

    /// <summary>
    /// Looks up the code directly in the 256-slot table with no range check. A code below 0 or
    /// above 255 throws IndexOutOfRangeException, and an unlisted code within range returns 0 at
    /// every size. For example, Width(65, 12) returns 12 * 667 = 8004.
    /// </summary>
    public override int Width(int code, int size)
    {
        return size * widths[code];
    }

    /// <summary>
    /// Returns a new array on each call, so callers may change it without affecting the shared
    /// table, unlike the lists returned by Aliases and KerningPairs.
    /// </summary>
    public override int[] Widths()
    {
        // With the fixed bounds, the length is 255 - 32 + 1 = 224.
        int[] array = new int[LastCode() - FirstCode() + 1];
        // Copies the table from index 32 onward, so the result is offset by FirstCode: array[0]
        // holds code 32 (250) and array[33] holds code 65 (667).
        Array.Copy(widths, FirstCode(), array, 0, LastCode() - FirstCode() + 1);
        return array;
    }

    public override bool IsSymbolic()
    {
        return isSymbolic;
    }

    /// <summary>
    /// Returns the shared static dictionary, unscaled. Looking up a left code that has no entry
    /// throws KeyNotFoundException with the indexer, so callers need TryGetValue or ContainsKey.
    /// </summary>
    public override Dictionary<int, Dictionary<int, int>> KerningPairs()
    {
        return kerningPairs;
    }

    /// <summary>
    /// Maps a character through this instance's encoding, and records any character that has no
    /// mapping instead of passing it through.
    /// </summary>
    public override char MapChar(char value)
    {
        // Runs on every call, before the lookup, so it counts characters whether or not they map.
        Increment();
        char c = encoding.MapChar(value);
        // A zero result from the encoding means no mapping, so any nonzero character is returned
        // unchanged.
        if (c != 0)
        {
            return c;
        }

        // The unmapped input is recorded through AddGuess, and GuessGame.Separator is returned in
        // its place, so the original character does not reach the caller.
        AddGuess(value);
        return GuessGame.Separator;
    }

    /// <summary>
    /// Runs the same encoding test as MapChar but calls neither Increment nor AddGuess, so checking
    /// a character here changes no counts or records.
    /// </summary>
    public override bool HasGlyph(char value)
    {
        return encoding.MapChar(value) > '\0';
    }
}
