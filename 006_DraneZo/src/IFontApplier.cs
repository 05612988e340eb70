/// <summary>
/// Applies a font to a path drawer, optionally with a float offset.
/// </summary>
internal interface IFontApplier
{
    void SetFont(IPathDrawer bexpGrid);


    void SetFont(IPathDrawer bexpGrid, float offset);
}
