/*
 * Pen-like settings with width and geometry setters, cap and join getters, and a dash reset.
 */
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
interface IBrushSettings
{
    void SetWidth(double p0);
    void SetGeometry(IGeometryOptions p0);
    aip GetCap();
    void ResetDash();
    lqd GetJoin();
}
