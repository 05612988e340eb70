/// <summary>
/// Extends EnumValueInterpreter&lt;int&gt; with a static table that maps codes 0 and 1 to names
/// from StringTable.
/// </summary>
internal sealed class PageTextTableOne : EnumValueInterpreter<int> {
    private static readonly System.Collections.Generic.Dictionary<int, string> Names = new System.Collections.Generic.Dictionary<int, string>{{0, StringTable.GetTagName(-510310054)}, {1, StringTable.GetTagName(-510310112)}};
}
