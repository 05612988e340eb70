/*
 * Disposable paint factory for COM hosts. It sets solid colors, builds gradients over a rectangle
 * from color stops made by CreateStop, and appends matrix transforms given as an object, as six
 * affine numbers, or with no arguments.
 */
using System;
using System.Runtime.InteropServices;
[ComVisible(true)]
[Flags2(DispatchKind.All)]
internal interface IPaintFactory : IDisposable {
    IColorSource SetColor(System.Drawing.Color color);
    IBoundedRenderable CreateGradient(System.Drawing.RectangleF bounds, IColorState[] stops);
    IMatrixTransform Append(IMatrixTransform transform);
    IMatrixTransform Append(float m11, float m12, float m21, float m22, float dx, float dy);
    IMatrixTransform Append();
    IColorState CreateStop(System.Drawing.Color color, float offset);
}
