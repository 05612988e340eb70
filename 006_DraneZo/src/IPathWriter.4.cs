/*
 * Graphics-state writer in which every method returns an IPathWriter, so calls can be chained. It
 * covers save and restore, transforms, line width, miter limit, dash, flatness, shadow, rendering
 * intent and a named state.
 */
using System.Configuration.Assemblies;
using System.Runtime.InteropServices.Expando;
using System.Runtime.InteropServices.ComTypes;
using System.ComponentModel.Design;
using Microsoft.Win32;

internal interface IPathWriter : IObjectFactory2
{
    IPathWriter Save();

    IPathWriter Restore();

    /// <summary>
    /// Takes six doubles, the same count as the components of a 2D affine matrix. ApplyMatrix
    /// accepts a matrix object instead.
    /// </summary>
    IPathWriter Transform(double m11, double m12, double m21, double m22, double dx, double dy);

    IPathWriter SetLineWidth(double width);

    IPathWriter ApplyMatrix(TransformMatrix2 matrix);

    IPathWriter SetShadow(ShadowEffect shadow);

    IPathWriter SetMiterLimit(double limit);

    IPathWriter SetDash(double[] dashArray, double dashPhase);

    IPathWriter SetRenderingIntent(RenderingIntent intent);

    IPathWriter SetFlatness(double flatness);

    IPathWriter SetGraphicsStateName(string name);
}
