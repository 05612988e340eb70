/// <summary>
/// Represents any orientation reinterpreter.
/// </summary>
internal sealed class CustomRenderedInterpreter : EnumValueInterpreter<int> {
    /// <summary>
    /// Maps integer codes to names fetched from StringTable; the keys run from 0 through 8 except
    /// 5, which has no entry in this table.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<int, string> Values = new System.Collections.Generic.Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510308464) }, { 1, StringTable.GetTagName(-510322263) }, { 2, StringTable.GetTagName(-510358704) }, { 3, StringTable.GetTagName(-510358734) }, { 4, StringTable.GetTagName(-510358769) }, { 6, StringTable.GetTagName(-510358810) }, { 7, StringTable.GetTagName(-510358793) }, { 8, StringTable.GetTagName(-510308806) }};
}
