/// <summary>
/// Maps the flag codes 1 and 2 to display names fetched from StringTable.
/// </summary>
internal sealed class ImageResourceFlagNames : EnumValueInterpreter<int> {
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>(){{ 1, StringTable.GetTagName(-510316303) }, { 2, StringTable.GetTagName(-510316291) }};
}
