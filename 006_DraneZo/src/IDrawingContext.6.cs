/*
 * Converts points and lengths into drawing coordinates around a movable origin, reports width and
 * height, keeps a clip flag, and hands out graphics and contexts.
 */
using System.Drawing;

internal interface IDrawingContext
{
    PointF Transform(qbm point);

    double Transform(rze value, bool horizontal);

    void Translate(double x, double y);

    PointF GetOrigin();

    void SetOrigin(PointF origin);

    IMeasureParser GetMeasureParser();

    [elc(true)]
    wbc GetGraphics();

    [elc(true)]
    sca CreateContext(IResolver6 resolver, qzt options);

    double GetWidth();

    double GetHeight();

    bool IsClipped();

    void SetClipped(bool value);
}
