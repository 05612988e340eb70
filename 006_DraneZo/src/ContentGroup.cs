/*
 * Holds a primary timing item, an integer priority and two colours as plain get/set pairs, with no
 * checks and no derived state.
 */
using System.Drawing;

internal sealed class ContentGroup : StyledElement3
{
    private ITimingValues primaryItem;
    private int priority;
    /// <summary>
    /// Both colours start as Color.Empty, which callers can tell from any set colour through
    /// Color.IsEmpty.
    /// </summary>
    private Color primaryColor = Color.Empty;
    private Color secondaryColor = Color.Empty;

    public ContentGroup()
    {
    }

    public ITimingValues GetPrimaryItem()
    {
        return primaryItem;
    }

    public void SetPrimaryItem(ITimingValues value)
    {
        primaryItem = value;
    }

    public int GetPriority()
    {
        return priority;
    }

    public void SetPriority(int value)
    {
        priority = value;
    }

    public Color GetPrimaryColor()
    {
        return primaryColor;
    }

    public void SetPrimaryColor(Color value)
    {
        primaryColor = value;
    }

    public Color GetSecondaryColor()
    {
        return secondaryColor;
    }

    public void SetSecondaryColor(Color value)
    {
        secondaryColor = value;
    }
}
