using System;

using System.Drawing;

using System.Runtime.InteropServices;

using DraneZo.LogicalStructure;

/// <summary>
/// CreateMatrix comes in three forms: copying an existing value, from six floats, or with no
/// arguments. A gradient needs a bounding RectangleF plus an array of stops.
/// </summary>
[System.Runtime.InteropServices.ComVisible(true), ElementType(ElementKind.Dom)]
internal interface IGraphicsFactory : System.IDisposable {
    IColorSource2 CreateColor(System.Drawing.Color arg0);

    IDrawingSurface2 CreateGradient(System.Drawing.RectangleF arg0, IGradientStop2[] arg1);

    Spacing CreateMatrix(Spacing arg0);

    Spacing CreateMatrix(float arg0, float arg1, float arg2, float arg3, float arg4, float arg5);

    Spacing CreateMatrix();

    IGradientStop2 CreateStop(System.Drawing.Color arg0, float arg1);
}
