/*
 * COM-visible format choice between SVG (0, the default) and SVGZ (1).
 */
using System.Runtime.InteropServices;

#nullable disable
[ComVisible(true)]
[Scope(ElementKind.Level3)]
internal enum ImageFormat4
{
  SVG = 0,
  SVGZ = 1,
}
