/// <summary>
/// Maps the state codes 1 and 2 to names fetched from StringTable.
/// </summary>
internal sealed class ImageResourceStateNames : EnumValueInterpreter<int> {
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>(){{ 1, StringTable.GetTagName(-510362741) }, { 2, StringTable.GetTagName(-510362732) }};
}
