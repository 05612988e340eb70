/*
 * Gradient brush contract with fill and stroke brush info, a width and a dashed flag. It also
 * holds a list of gradient stops; stops can be added one at a time or from a list, and removed one
 * at a time.
 */
using System.Collections.Generic;

internal interface IGradientBrush
{
    BrushInfo GetFill();
    void SetFill(BrushInfo fill);
    BrushInfo GetStroke();
    void SetStroke(BrushInfo stroke);
    float GetWidth();
    void SetWidth(float width);
    bool IsDashed();
    void SetDashed(bool dashed);
    void AddStops(List<GradientStop> stops);
    void AddStop(GradientStop stop);
    GradientStopList GetStops();
    void RemoveStop(GradientStop stop);
}
