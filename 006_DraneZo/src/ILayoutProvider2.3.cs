/// <summary>
/// Supplies a LayoutInfo value through a single getter.
/// </summary>
internal interface ILayoutProvider2
{
    LayoutInfo GetLayout();
}
