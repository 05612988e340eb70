/*
 * Visibility and enabled flags, a refresh call, and per-int VisibilityState lookup.
 */
using System.Collections.Generic;
interface IVisibilityController
{
    bool IsVisible();
    void SetVisible(FontMetrics2 p0, bool p1);
    void Refresh();
    Dictionary<int, VisibilityState>
        GetStates();
    bool IsEnabled();
    void SetEnabled(bool p0);
}
