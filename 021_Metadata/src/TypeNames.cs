using System.Collections.Generic;
/// <summary>
/// Maps just 0 and 1; any other value has no entry.
/// </summary>
internal sealed class TypeNames : EnumValueInterpreter<int>
{
    /// <summary>
    /// The mapping between enum values and corresponding strings.
    /// </summary>
    private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510310708) },
        {
            1,
            StringTable.GetTagName(-510310719)
        }
    };
}
