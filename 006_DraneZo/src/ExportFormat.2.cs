/*
 * COM-visible enumeration of two export formats, with Svg as 0 and Svgz as 1.
 */
using System.Linq;
using System.Runtime.InteropServices;

[ComVisible(true)]
[Exposure(ExposureLevel.All)]
internal enum ExportFormat : int
{
    Svg = 0,
    Svgz = 1
}
