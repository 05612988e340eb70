/*
 * Script-exposed gradient stop with a color and a float offset that can both be set.
 */
using System.Drawing;

[System.Runtime.InteropServices.ComVisible(true)]
[ElementType(ElementKind.Exposed)]
internal interface IGradientStop2
{
	Color GetColor();

	void SetColor(Color color);

	float GetOffset();

	void SetOffset(float offset);
}
