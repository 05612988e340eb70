using System.Collections.Generic;
/// <summary>
/// Only 0 and 1 are mapped; other values have no string in this table.
/// </summary>
internal sealed class FormatNames : EnumValueInterpreter<int>
{
    /// <summary>
    /// The mapping between enum values and corresponding strings.
    /// </summary>
    private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510310959) },
        {
            1,
            StringTable.GetTagName(-510310920)
        }
    };
}
