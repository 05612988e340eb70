/*
 * Shading source with current and background jvr colors, a color space, a function set, an alpha
 * flag and Blend. Sample takes an etx, a color space and a jvr array.
 */
using System.Drawing.Drawing2D;

interface IShadingSource
{
	bool HasAlpha();

	jvr GetColor();

	void SetColor(jvr p0);

	ldw GetColorSpace();

	ytg GetFunctionSet();

	jvr GetBackground();

	jvr Blend(jvr p0);

	void Sample(etx p0, ldw p1, jvr[] p2);
}
