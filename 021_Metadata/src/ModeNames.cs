using System.Collections.Generic;
/// <summary>
/// Holds names for values 0 and 1 only; other values are not mapped.
/// </summary>
internal sealed class ModeNames : EnumValueInterpreter<int>
{
    /// <summary>
    /// The mapping between enum values and corresponding strings.
    /// </summary>
    private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510310054) },
        {
            1,
            StringTable.GetTagName(-510310112)
        }
    };
}
