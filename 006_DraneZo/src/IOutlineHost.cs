/// <summary>
/// Accepts a gdw outline and returns the outline items as a list of IDimension values.
/// </summary>
internal interface IOutlineHost
{
    void SetOutline(gdw outline);
    System.Collections.Generic.List<IDimension> GetOutlineItems();
}
