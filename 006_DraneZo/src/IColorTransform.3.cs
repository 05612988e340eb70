/// <summary>
/// Converts one ColorValue to another, and can return a copy of itself through Clone.
/// </summary>
internal interface IColorTransform
{
    ColorValue Convert(ColorValue color);
    IColorTransform Clone();
}
