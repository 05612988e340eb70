/// <summary>
/// Turns one ColorValue into another and can produce a copy of itself through Clone.
/// </summary>
internal interface IColorTransform
{
    ColorValue Transform(ColorValue value);

    IColorTransform Clone();
}
