using System.Collections.Generic;
/// <summary>
/// Only keys 0 and 1 have names; any other value has no entry here.
/// </summary>
internal sealed class ScopeNames : EnumValueInterpreter<int>
{
    /// <summary>
    /// The mapping between enum values and corresponding strings.
    /// </summary>
    private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510310863) },
        {
            1,
            StringTable.GetTagName(-510310899)
        }
    };
}
