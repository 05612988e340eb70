/// <summary>
/// Lays out a page onto a surface to produce a drawing context, and provides page begin, page end,
/// finish and release calls.
/// </summary>
internal interface IPageLayout2
{
    IDrawingContext2 Layout(IPageContext page, IRenderSurface surface, vvb options, bool isFirst);

    void BeginPage();

    void EndPage();

    void Finish();

    void Release(IDrawingContext2 context);
}
