using System.Collections.Generic;
#pragma warning disable
/// <summary>
/// The interpreter that names the values 0 and 1.
/// </summary>
internal sealed class LabelNameTable : EnumValueInterpreter<int>
{
    /// <summary>
    /// The value dictionary.
    /// </summary>
    private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510330407) },
        { 1, StringTable.GetTagName(-510311188) }
    };
}
