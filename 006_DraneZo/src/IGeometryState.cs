/// <summary>
/// Geometric state with a transform matrix, path, bounds, horizontal scale, settable angle and
/// opacity, and a string form.
/// </summary>
internal interface IGeometryState
{
    TransformMatrix GetMatrix();

    double GetAngle();

    void SetAngle(double value);

    double GetScaleX();

    PathData GetPath();

    NormalizeInput GetBounds();

    double GetOpacity();

    void SetOpacity(double value);

    string ToString();
}
