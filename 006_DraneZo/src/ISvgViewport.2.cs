/// <summary>
/// Exposes read-only viewBox and preserveAspectRatio values under their SVG attribute names.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Expose]
[Marker]
[InteropTarget(InteropVersion.V3)]
internal interface ISvgViewport
{
    [SvgName("viewBox")]
    ViewBoxSpec ViewBox { get; }

    [SvgName("preserveAspectRatio")]
    AspectRatioSpec PreserveAspectRatio { get; }
}
