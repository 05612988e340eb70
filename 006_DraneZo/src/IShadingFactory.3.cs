/*
 * Builds a shading from two coordinate-and-radius triples, resolving colours through a
 * string-to-Color callback.
 */
using System;
using System.Drawing;

[InterfaceVersion(VersionKind.Version2)]
internal interface IShadingFactory
{
    IShading CreateShading(double x0, double y0, double r0, double x1, double y1, double r1, Func<string, Color> colorLookup);
}
