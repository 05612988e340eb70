/*
 * Transforms points, and lengths with a flag choosing horizontal or vertical, using an offset, an
 * origin, a matrix, scale factors and a rotation flag. GetContainer and CreateShape carry
 * ohi(true).
 */
using System.Drawing;

internal interface IShapeTransform
{
    PointF Transform(ilf point);
    double Transform(ws value, bool horizontal);
    void SetOffset(double x, double y);
    PointF GetOffset();
    void SetOrigin(PointF origin);
    INumberParser GetMatrix();
    [ohi(true)]
    jie GetContainer();
    [ohi(true)]
    dvd CreateShape(IChainable chain, jfc options);
    double GetScaleX();
    double GetScaleY();
    bool IsRotated();
    void SetRotated(bool rotated);
}
