/*
 * Vector output format, with Svg at 0 as the default value and Svgz at 1.
 */
using System.Runtime.InteropServices;

#pragma warning disable 1591

[ComVisible(true)]
[Config(ElementFlags.Visible | ElementFlags.Scriptable)]
internal enum VectorFormat
{
    Svg,

    Svgz
}
