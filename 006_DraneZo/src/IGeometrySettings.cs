/// <summary>
/// Sets width, height and a locked flag, and returns aasy bounds.
/// </summary>
internal interface IGeometrySettings
{
    void SetWidth(double p0);
    void SetHeight(double p0);
    void SetLocked(bool p0);
    aasy GetBounds();
}
