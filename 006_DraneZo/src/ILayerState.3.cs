/*
 * Contract with an enabled check, per-DrawFlag Apply, Reset, an int-to-FlagEntry map and a
 * visibility get/set pair.
 */
using System.Collections.Generic;

internal interface ILayerState
{
    bool IsEnabled();
    void Apply(DrawFlag flag, bool value);
    void Reset();
    Dictionary<int, FlagEntry> GetMap();
    bool IsVisible();
    void SetVisible(bool visible);
}
