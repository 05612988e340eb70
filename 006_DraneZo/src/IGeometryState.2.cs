/// <summary>
/// Geometry record bound through Bind to render settings and a measurable target, holding its
/// position, width, height, depth and angle as doubles.
/// </summary>
internal interface IGeometryState
{
    void Bind(IRenderSettings3 settings, IMeasurable target);
    void SetX(double value);
    void SetY(double value);
    void SetTarget(IRenderSettings3 settings);
    double GetX();
    void SetWidth(double value);
    double GetWidth();
    void SetHeight(double value);
    double GetHeight();
    void SetDepth(double value);
    double GetDepth();
    void SetAngle(double value);
    double GetAngle();
}
