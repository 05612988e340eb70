/// <summary>
/// Brush source exposing a color, an opacity getter and setter pair, and application to a path
/// builder at x, y.
/// </summary>
internal interface IBrushSource
{
    ColorRef Brush();
    float Opacity();
    void Opacity(float value);
    void ApplyTo(IPathBuilder4 builder, float x, float y);
}
