/// <summary>
/// Extends EnumValueInterpreter&lt;int&gt; with a static table that names codes 0 through 6 plus
/// 255, using names fetched from StringTable when the type initializes; codes 7 to 254 have no
/// entry.
/// </summary>
internal sealed class ResultMessageTable : EnumValueInterpreter<int> {
    private static readonly System.Collections.Generic.Dictionary<int, string> Names = new System.Collections.Generic.Dictionary<int, string>{{0, StringTable.GetTagName(-510359657)}, {1, StringTable.GetTagName(-510322165)}, {2, StringTable.GetTagName(-510322186)}, {3, StringTable.GetTagName(-510322114)}, {4, StringTable.GetTagName(-510365053)}, {5, StringTable.GetTagName(-510365038)}, {6, StringTable.GetTagName(-510322204)}, {255, StringTable.GetTagName(-510308675)}};
}
