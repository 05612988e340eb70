/*
 * COM-visible choice between SVG as 0 and SVGZ as 1.
 */
using System.Runtime.InteropServices;

[ComVisible(true)]
[Flags2(DispatchKind.Public)]
internal enum VectorFormat
{
    SVG = 0,
    SVGZ = 1,
}
