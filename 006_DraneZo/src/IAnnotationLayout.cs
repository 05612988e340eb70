/// <summary>
/// Lays out page content at a given width and returns the used width and height, line breaks and an
/// overflow flag through out parameters; one overload adds a measureOnly flag.
/// </summary>
internal interface IAnnotationLayout
{
    void ComputeLayout(IPageContent content, LayoutSettings settings, double width, out double usedWidth, out double usedHeight, out LineBreak[] breaks, out bool overflow, bool measureOnly);
    void ComputeLayout(IPageContent content, LayoutSettings settings, double width, out double usedWidth, out double usedHeight, out LineBreak[] breaks, out bool overflow);
}
