/*
 * Lists route segments. It reports visibility from the first segment and enablement from the last.
 * GetOpacity returns the sum of leadings and, as a side effect, shifts segment positions down.
 */
using System.Diagnostics.CodeAnalysis;

internal sealed class RouteSegmentList : SegmentListBase, IOpacityState
{
    public bool IsVisible()
    {
        if (this[0] is RouteSegment)
        {
            return ((RouteSegment)this[0]).IsVisible();
        }
        return false;
    }
    
    public bool IsEnabled()
    {
        if (this[this.GetCount() - 1] is RouteSegment)
        {
            return ((RouteSegment)this[this.GetCount() - 1]).IsEnabled();
        }
        return false;
    }

    public float GetOpacity()
    {
        RouteSegment lay = this[0] as RouteSegment;
        RouteSegment lay_N = this[this.GetCount() - 1] as RouteSegment;
        float firstLineLead = 0;
        if (lay != null && lay.IsVisible())
        {
            // When the first segment is visible, it and every later segment move down by its
            // leading. For example, a leading of 4 adds 4 to each Y.
            lay.GetPosition().Y += lay.GetLeading();
            firstLineLead += lay.GetLeading();
            for (int k = 1; k < this.GetCount(); ++k)
            {
                ((RouteSegment)this[k]).GetPosition().Y += firstLineLead;
            }
        }
        // The last segment's leading is added to the result only, and no positions move for it.
        if (lay_N != null && lay_N.IsEnabled())
        {
            firstLineLead += lay_N.GetLeading();
        }

        return firstLineLead;
    }
}
