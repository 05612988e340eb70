/// <summary>
/// Maps the type codes 0 through 3 to names from StringTable, so 0 is a named value rather than an
/// absent one.
/// </summary>
internal sealed class ImageResourceTypeNames : EnumValueInterpreter<int> {
    private static readonly System.Collections.Generic.Dictionary<int, string> names = new System.Collections.Generic.Dictionary<int, string>(){{ 0, StringTable.GetTagName(-510341924) }, { 1, StringTable.GetTagName(-510322165) }, { 2, StringTable.GetTagName(-510341971) }, { 3, StringTable.GetTagName(-510342006) }};
}
