/// <summary>
/// Settable width and height, read-only depth, and a hook taking an IColorState and a gsd.
/// </summary>
internal interface IBoundsAccessor
{
    void ApplyStyle(IColorState arg0, gsd arg1);

    void SetWidth(double arg0);

    void SetHeight(double arg0);

    double GetWidth();

    double GetHeight();

    double GetDepth();
}
