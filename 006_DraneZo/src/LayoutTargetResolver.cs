/// <summary>
/// Picks where content goes on a page: the content box if set, else the target box, else the page
/// box. The page box is returned even when it is null.
/// </summary>
internal static class LayoutTargetResolver
{
    public static PagePlacement ResolveTarget(PageLayout4 layout)
    {
        if (layout.GetContentBox() != null)
        {
            return layout.GetContentBox();
        }
        if (layout.GetTargetBox() != null)
        {
            return layout.GetTargetBox();
        }
        return layout.GetPageBox();
    }
}
