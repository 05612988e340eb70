using System.Collections.Generic;
/// <summary>
/// Two entries, for 0 and 1; a value outside them finds no name.
/// </summary>
internal sealed class KindNames : EnumValueInterpreter<int>
{
    /// <summary>
    /// The mapping between enum values and corresponding strings.
    /// </summary>
    private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510336530) },
        {
            1,
            StringTable.GetTagName(-510336558)
        }
    };
}
