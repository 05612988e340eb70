using System.Collections.Generic;
#pragma warning disable
/// <summary>
/// The interpreter that names the value -1.
/// </summary>
internal sealed class NegativeOneNameTable : EnumValueInterpreter<int>
{
    /// <summary>
    /// The value dictionary.
    /// </summary>
    private static readonly Dictionary<int, string> Names = new Dictionary<int, string>
    {
        { -1, StringTable.GetTagName(-510310054) }
    };
}
