/*
 * Five sealed tables map small integer codes to strings fetched from StringTable by numeric id.
 * Each table derives from EnumValueInterpreter<int> and holds a private static readonly dictionary
 * that is built once per type, when that type is first used. The tables share no state, though two
 * string ids appear in more than one table.
 */
using System.Collections.Generic;

/// <summary>
/// Represents a table of status messages.
/// </summary>
internal sealed class StatusMessageTable : EnumValueInterpreter<int>
{
    /// <summary>
    /// Codes 0, 1, 3 and 4 have entries and 2 has none, so an indexer lookup of 2 throws
    /// KeyNotFoundException while TryGetValue returns false. String id -510311088 is also used by
    /// code 0 of CodeDescriptionTable.
    /// </summary>
    private static readonly Dictionary<int, string> Values = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510310054) },
        { 1, StringTable.GetTagName(-510320797) },
        { 3, StringTable.GetTagName(-510310112) },
        { 4, StringTable.GetTagName(-510311088) }
    };
}

/// <summary>
/// Represents a table of order names.
/// </summary>
internal sealed class OrderNameTable : EnumValueInterpreter<int>
{
    /// <summary>
    /// Only codes 0 and 1 have entries.
    /// </summary>
    private static readonly Dictionary<int, string> Values = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510332901) },
        { 1, StringTable.GetTagName(-510330905) }
    };
}

/// <summary>
/// Represents a table of code descriptions.
/// </summary>
internal sealed class CodeDescriptionTable : EnumValueInterpreter<int>
{
    /// <summary>
    /// Twenty-two codes, 0 to 23 without 13 and 22, are listed out of order. Lookup is by key, so
    /// the listing order does not matter, but a repeated key would make Add throw and fail this
    /// type's static initialization.
    /// </summary>
    private static readonly Dictionary<int, string> Values = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510311088) },
        { 8, StringTable.GetTagName(-510348605) },
        { 17, StringTable.GetTagName(-510309048) },
        { 1, StringTable.GetTagName(-510348593) },
        { 9, StringTable.GetTagName(-510348584) },
        { 18, StringTable.GetTagName(-510348610) },
        { 2, StringTable.GetTagName(-510348657) },
        { 10, StringTable.GetTagName(-510348646) },
        { 19, StringTable.GetTagName(-510348700) },
        { 3, StringTable.GetTagName(-510348683) },
        { 11, StringTable.GetTagName(-510348730) },
        { 20, StringTable.GetTagName(-510348720) },
        { 4, StringTable.GetTagName(-510348766) },
        { 12, StringTable.GetTagName(-510348752) },
        { 21, StringTable.GetTagName(-510348798) },
        { 5, StringTable.GetTagName(-510348788) },
        { 14, StringTable.GetTagName(-510348776) },
        { 23, StringTable.GetTagName(-510348812) },
        { 6, StringTable.GetTagName(-510322263) },
        { 15, StringTable.GetTagName(-510348843) },
        { 7, StringTable.GetTagName(-510348890) },
        { 16, StringTable.GetTagName(-510348871) }
    };
}

/// <summary>
/// Represents a table of severity messages.
/// </summary>
internal sealed class SeverityMessageTable : EnumValueInterpreter<int>
{
    /// <summary>
    /// Code 2 reuses string id -510322263, the same id as code 6 in CodeDescriptionTable.
    /// </summary>
    private static readonly Dictionary<int, string> Values = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510320829) },
        { 1, StringTable.GetTagName(-510309957) },
        { 2, StringTable.GetTagName(-510322263) }
    };
}

/// <summary>
/// Represents a table of mode names.
/// </summary>
internal sealed class ModeNameTable : EnumValueInterpreter<int>
{
    private static readonly Dictionary<int, string> Values = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510331798) },
        { 1, StringTable.GetTagName(-510331781) }
    };
}
