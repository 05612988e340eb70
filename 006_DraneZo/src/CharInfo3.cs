/// <summary>
/// Looks up names and byte codes in static tables. The name getters take 1-based indices and return
/// null for 0 or anything past the array end. GetCharCode picks table a / 128 and offset a % 128,
/// so char 200 reads table 1 at offset 72; there are three tables, so chars from 384 upward are out
/// of range. GetCodeByte also takes 1-based indices.
/// </summary>
internal sealed class CharInfo3
{
    private static byte[][] codeTable = new byte[][]{CharTables.CodeTable1, CharTables.CodeTable2};

    private static byte[][] charTable = new byte[][]{CharTables.CharTable1, CharTables.CharTable2, CharTables.CharTable3};

    private static string[] primaryNames = new string[]{StringTable5.Lookup(-845126261), StringTable5.Lookup(-845125182), StringTable5.Lookup(-845124166)};

    private static string[] secondaryNames = new string[]{StringTable5.Lookup(-845124225), StringTable5.Lookup(-845123170)};

    public static string GetPrimaryName(byte a)
    {
        if (a <= 0 || a > primaryNames.Length) {
            return null;
        }

        return primaryNames[a - 1];
    }

    public static string GetSecondaryName(byte a)
    {
        if (a <= 0 || a > secondaryNames.Length) {
            return null;
        }

        return secondaryNames[a - 1];
    }

    public static byte GetCharCode(char a)
    {
        return charTable[a / 128][a % 128];
    }

    public static byte GetCodeByte(int a, int b)
    {
        return codeTable[a - 1][b - 1];
    }
}
