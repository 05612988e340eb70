/*
 * Base class for items placed on a page. Each item keeps its content source plus a page and
 * position set from outside, and ApplyToPage() passes that stored pair to the subclass overload.
 */
using DraneZo;
using System;
internal abstract class PageItem2 : IComparable<PageItem2>
{
    internal PageItem2(ContentSource2 contentSource)
    {
        source = contentSource;
    }
    internal ContentSource2 GetSource()
    {
        return source;
    }
    public Page GetPage()
    {
        return page;
    }
    public void SetPage(Page value)
    {
        page = value;
    }
    public double GetPosition()
    {
        return position;
    }

    public void SetPosition(double value)
    {
        position = value;
    }
    public void ApplyToPage()
    {
        ApplyToPage(page, position);
    }

    protected abstract void ApplyToPage(Page targetPage, double targetPosition);
    /// <summary>
    /// Orders by ComputeBounds().LowerLeftY from high to low, so a sort puts higher items first.
    /// For example, 700 compared with 100 returns -1, and equal values return 0.
    /// </summary>
    public int CompareTo(PageItem2 other)
    {
        if (ComputeBounds().LowerLeftY > other.ComputeBounds().LowerLeftY)
        {
            return -1;
        }
        if (ComputeBounds().LowerLeftY < other.ComputeBounds().LowerLeftY)
        {
            return 1;
        }
        return 0;
    }
    internal abstract Rectangle ComputeBounds();
    private Page page;
    private double position;
    internal ContentSource2 source;
}
