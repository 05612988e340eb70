/*
 * COM-visible choice between plain SVG and SVGZ, the gzip-compressed SVG form.
 */
using System.Runtime.InteropServices;

namespace DraneZo;

#pragma warning disable CS1591

[ComVisible(true)]
[RemoteAccess(AccessFlags.All)]
internal enum SvgFormat
{
    SVG,
    SVGZ
}
