using System.Collections.Generic;
/// <summary>
/// Three entries, keys 0 to 2; any other value has no name here.
/// </summary>
internal sealed class StatusNames : EnumValueInterpreter<int>
{
    /// <summary>
    /// The mapping between enum values and corresponding strings.
    /// </summary>
    private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510311088) },
        { 1, StringTable.GetTagName(-510309957) },
        {
            2,
            StringTable.GetTagName(-510335358)
        }
    };
}
