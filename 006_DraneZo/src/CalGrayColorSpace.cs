/// <summary>
/// Gray color space variant whose root kind is reported as CalGray.
/// </summary>
internal sealed class CalGrayColorSpace : GrayColor
{
    [System.Runtime.CompilerServices.SpecialName]
    public override ColorSpaceKind GetRoot() => ColorSpaceKind.CalGray;
}
