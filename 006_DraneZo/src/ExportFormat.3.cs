/*
 * COM-visible export format choice: SVG (0) or compressed SVGZ (1).
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Binding(DomVersion.Level3)]
internal enum ExportFormat
{
    SVG = 0,
    SVGZ = 1,
}
