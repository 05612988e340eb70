/*
 * Maps the integer codes 0 through 5 to description strings taken from the shared string table,
 * for use through the EnumValueInterpreter<int> base type.
 */
using System.Collections.Generic;

internal sealed class CodeDescriptions2 : EnumValueInterpreter<int>
{
    #region Private Fields

    private static readonly Dictionary<int, string> descriptions = new Dictionary<int, string> { { 0, StringTable.GetTagName(-510310068) }, { 1, StringTable.GetTagName(-510326907) }, { 2, StringTable.GetTagName(-510322138) }, { 3, StringTable.GetTagName(-510320829) }, { 4, StringTable.GetTagName(-510326896) }, { 5, StringTable.GetTagName(-510326883) } };

    #endregion Private Fields
}
