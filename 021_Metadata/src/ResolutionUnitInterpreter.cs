/// <summary>
/// Represents any resolution unit reinterpreter.
/// </summary>
internal sealed class ResolutionUnitInterpreter : EnumValueInterpreter<int> {
    /// <summary>
    /// Maps only codes 0 and 1 to names from StringTable; any other unit code has no entry here.
    /// </summary>
    private static readonly System.Collections.Generic.Dictionary<int, string> ResolutionUnits = new System.Collections.Generic.Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510326249) }, { 1, StringTable.GetTagName(-510326296) }};
}
