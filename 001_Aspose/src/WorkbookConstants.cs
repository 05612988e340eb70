/*
 * Holds shared constants and parsing of comma-separated option tokens from environment variables.
 * DefaultMemorySetting and IsCompactMode are read once at type initialization from the same
 * table-named variable, so later changes to it are not seen. ContainsOptionToken does the matching
 * for all of these, and only whole comma-delimited tokens count.
 */
using System;

internal sealed class WorkbookConstants
{
    internal static readonly char[] AmMarkers = new char[] { '上', '午' };

    internal static readonly char[] PmMarkers = new char[] { '下', '午' };

    internal static readonly double[] ScratchDoubles = new double[2];

    internal static object BoxedTrue = true;

    internal static object BoxedFalse = false;

    internal static object BoxedZero = 0;

    internal static object BoxedZeroDouble = 0d;

    internal static object BoxedOne = 1d;

    internal static object BoxedMinusOne = -1;

    internal static int MillisecondsPerMinute = 60000;

    internal static int CellCountLimit = 100000;

    internal static readonly DateTime MaxDate = new DateTime(2099, 1, 1);

    internal static readonly DateTime LeapBugCutoff1900 = new DateTime(1900, 3, 1);

    internal static readonly DateTime Epoch1904 = new DateTime(1904, 1, 1);

    internal static readonly DateTime Epoch1899Dec30 = new DateTime(1899, 12, 30);

    internal static readonly DateTime Epoch1899Dec31 = new DateTime(1899, 12, 31);

    internal static readonly DateTime Epoch1900 = new DateTime(1900, 1, 1);

    internal static readonly int MaxSerial1900 = 2958466;

    internal static readonly int MaxSerial1904 = 2957004;

    internal static readonly DateTime DosEpoch1980 = new DateTime(1980, 1, 1);

    public static readonly Aspose.Cells.MemorySetting DefaultMemorySetting = GetDefaultMemorySetting();

    public static readonly bool IsCompactMode = ContainsOptionToken(EnvironmentReader.GetVariable(StringTable.GetString(-301370782)), StringTable.GetString(-301370801));

    /// <summary>
    /// MemoryPreference is checked before FileCache, so if both tokens appear, MemoryPreference
    /// wins. Without either token the result is Normal.
    /// </summary>
    private static Aspose.Cells.MemorySetting GetDefaultMemorySetting()
    {
        string options = EnvironmentReader.GetVariable(StringTable.GetString(-301370782));
        if (ContainsOptionToken(options, StringTable.GetString(-301370442)))
        {
            return Aspose.Cells.MemorySetting.MemoryPreference;
        }
        if (ContainsOptionToken(options, StringTable.GetString(-301370465)))
        {
            return Aspose.Cells.MemorySetting.FileCache;
        }
        return Aspose.Cells.MemorySetting.Normal;
    }

    internal static bool HasEnvironmentOption(string option)
    {
        return ContainsOptionToken(EnvironmentReader.GetVariable(StringTable.GetString(-301370782)), option);
    }

    /// <summary>
    /// Same token test as HasEnvironmentOption, but on any named variable.
    /// </summary>
    internal static bool HasOptionIn(string variable, string option)
    {
        return ContainsOptionToken(EnvironmentReader.GetVariable(variable), option);
    }

    /// <summary>
    /// Example: options "x,b,y" contain token "b", while "ab,c" does not. A null options string
    /// returns false. A string no longer than option matches only when it is exactly equal.
    /// </summary>
    internal static bool ContainsOptionToken(string options, string option)
    {
        if (options == null)
        {
            return false;
        }
        if (options == option)
        {
            return true;
        }
        if (options.Length <= option.Length)
        {
            return false;
        }
        // Prefix case: the option must be followed directly by a comma.
        if (options.StartsWith(option) && options[option.Length] == ',')
        {
            return true;
        }
        // Suffix case: the option must be preceded directly by a comma.
        if (options.EndsWith(option) && options[options.Length - option.Length - 1] == ',')
        {
            return true;
        }
        // Interior search starts at index 1 because the prefix case is already handled. Each hit
        // needs commas on both sides, and a miss moves one character past it.
        int index = options.IndexOf(option, 1);
        while (index > 0 && index + option.Length < options.Length)
        {
            if (options[index - 1] == ',' && options[index + option.Length] == ',')
            {
                return true;
            }
            index = options.IndexOf(option, index + 1);
        }
        return false;
    }
}
