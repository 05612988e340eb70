using System.Collections.Generic;
/// <summary>
/// Two entries, 0 and 1; other channel values have no name here.
/// </summary>
internal sealed class ChannelNames : EnumValueInterpreter<int>
{
    /// <summary>
    /// The mapping between enum values and corresponding strings.
    /// </summary>
    private static readonly Dictionary<int, string> ValueNames = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510358143) },
        {
            1,
            StringTable.GetTagName(-510358153)
        }
    };
}
