/*
 * Script-visible fill paint with a settable GDI+ color and a separately settable float opacity.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComPolicy(CompatibilityMode.Both)]
internal interface IFillColor
{
	Color GetColor();

	void SetColor(Color color);

	float GetOpacity();

	void SetOpacity(float opacity);
}
