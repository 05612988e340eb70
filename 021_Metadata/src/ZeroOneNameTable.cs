using System.Collections.Generic;
#pragma warning disable
/// <summary>
/// The interpreter that names the values 0 and 1.
/// </summary>
internal sealed class ZeroOneNameTable : EnumValueInterpreter<int>
{
    /// <summary>
    /// The value dictionary.
    /// </summary>
    private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
    {
        { 0, StringTable.GetTagName(-510310054) },
        { 1, StringTable.GetTagName(-510310112) }
    };
}
