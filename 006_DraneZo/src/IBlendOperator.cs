/// <summary>
/// Blends a source ColorScheme over a backdrop, either returning the result or filling a supplied
/// one.
/// </summary>
internal interface IBlendOperator
{
    ColorScheme Blend(ColorScheme source, ColorScheme backdrop);

    void Blend(ColorScheme source, ColorScheme backdrop, ColorScheme result);
}
