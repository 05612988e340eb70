/// <summary>
/// Exposes a read-only Link target, tagged with the SVG name href.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[Expose]
[Marker]
[InteropTarget(InteropVersion.V3)]
internal interface ILinkable
{
    [SvgName("href")]
    ILinkTarget Link { get; }
}
