/// <summary>
/// Draws one Page through the page operator writer passed as size.
/// </summary>
internal interface IPageDrawer
{
    void DrawPage(DraneZo.Page page, IPageOperatorWriter size);
}
