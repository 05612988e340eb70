/// <summary>
/// Supplies tab stops, a style and a content box, and TryLayout reports success as a bool while
/// handing back the resulting text style through an out parameter.
/// </summary>
internal interface ILayoutSource
{
    TabStopList GetTabStopList();

    LayoutStyle GetStyle();

    Spacing GetContentBox();

    bool TryLayout(ICompressionStreamFactory streamFactory, LayoutOptions options, int index, IPageContext pageContext, out ITextStyle2 style);
}
