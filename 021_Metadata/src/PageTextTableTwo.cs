/// <summary>
/// Extends EnumValueInterpreter&lt;int&gt; with a static table that maps codes 0, 1 and 2 to names
/// fetched from StringTable when the type initializes.
/// </summary>
internal sealed class PageTextTableTwo : EnumValueInterpreter<int> {
    private static readonly System.Collections.Generic.Dictionary<int, string> Names = new System.Collections.Generic.Dictionary<int, string>{{0, StringTable.GetTagName(-510310708)}, {1, StringTable.GetTagName(-510335262)}, {2, StringTable.GetTagName(-510324826)}};
}
