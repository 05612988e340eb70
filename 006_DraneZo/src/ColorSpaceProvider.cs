/// <summary>
/// Overrides GetColorSpace so this provider always reports the CalRGB color space kind.
/// </summary>
internal sealed class ColorSpaceProvider : ColorSpaceBase
{
    [System.Runtime.CompilerServices.SpecialName]
    public override ColorSpaceKind GetColorSpace()
    {
        return ColorSpaceKind.CalRGB;
    }
}
