/// <summary>
/// Offers scripts a choice between plain SVG = 0 and gzip-compressed SVGZ = 1.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true)]
[ComPolicy(CompatibilityMode.Full)]
internal enum SvgFormat
{
    SVG = 0,
    SVGZ = 1,
}
