/// <summary>
/// Picks the page layout by precedence: the background if it is non-null, then the footer if it is
/// non-null, and otherwise the paper, which may itself be null.
/// </summary>
internal static class ElementResolver2
{
    public static PageLayout2 ResolveDefault(PageSettings3 value)
    {
        if (value.GetBackground() != null)
        {
            return value.GetBackground();
        }
        else if (value.GetFooter() != null)
        {
            return value.GetFooter();
        }
        else
        {
            return value.GetPaper();
        }
    }
}
