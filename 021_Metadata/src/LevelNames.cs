using System.Collections.Generic;
/// <summary>
/// Keys run from 0 to 2; values beyond that range find no name.
/// </summary>
internal sealed class LevelNames : EnumValueInterpreter<int>
{
    /// <summary>
    /// The mapping between enum values and corresponding strings.
    /// </summary>
    private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510310708) },
        { 1, StringTable.GetTagName(-510326780) },
        {
            2,
            StringTable.GetTagName(-510324746)
        }
    };
}
