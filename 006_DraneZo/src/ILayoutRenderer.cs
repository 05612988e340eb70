/// <summary>
/// Renders layout through one call that takes an ItemHandler.
/// </summary>
internal interface ILayoutRenderer
{
    void Render(ItemHandler p0);
}
