/*
 * Disposable factory that creates color and gradient painters, gradient stops from a color and a
 * float position, and hxs matrices by copy, from six coefficients or with no arguments.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[InteropLevel(InteropLevelKind.Full)]
internal interface IPainterFactory: System.IDisposable
{
	IColorProvider CreateColorPainter(Color color);
	zjf CreateGradientPainter(RectangleF bounds, mlz[] stops);
	hxs CreateMatrix(hxs source);
	hxs CreateMatrix(float m11, float m12, float m21, float m22, float dx, float dy);
	hxs CreateMatrix();
	mlz CreateGradientStop(Color color, float position);
}
