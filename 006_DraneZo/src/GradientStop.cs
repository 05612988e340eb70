/*
 * COM-visible gradient stop with a settable System.Drawing colour and a float position.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ApiVersion((ApiVersionKind)3)]
internal interface GradientStop
{
	Color Color();

	void Color(Color value);

	float Position();

	void Position(float value);
}
