/*
 * Disposable, COM-visible factory for solid brushes, gradient brushes and pens, plus a matrix that
 * can be set from six floats, multiplied by another matrix, or read back.
 */
using System;
using System.Drawing;

[System.Runtime.InteropServices.ComVisible(true)]
[Scope(ElementKind.All)]
internal interface IGraphicsFactory : IDisposable
{
	IColorProvider CreateSolidBrush(Color color);
	IBoundedElement CreateGradientBrush(RectangleF bounds, IColorSetting[] stops);
	IPathBuilder4 MultiplyMatrix(IPathBuilder4 matrix);
	IPathBuilder4 SetMatrix(float m11, float m12, float m21, float m22, float dx, float dy);
	IPathBuilder4 GetMatrix();
	IColorSetting CreatePen(Color color, float width);
}
