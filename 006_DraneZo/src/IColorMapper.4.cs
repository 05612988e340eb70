/// <summary>
/// Maps color keys to color values within a reported color space, with set, presence check and get.
/// </summary>
internal interface IColorMapper
{
    ColorSpaceKind GetColorSpace();
    void SetColor(ColorKey p0, ColorValue p1);
    bool HasColor(ColorKey p0);
    ColorValue GetColor(ColorKey p0);
}
