/*
 * COM-visible stroke settings: a System.Drawing color and a float thickness, each with getter and
 * setter.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[ComponentVersion(AttributeTarget.Level3)]
internal interface IStrokeStyle
{
	Color GetColor();

	void SetColor(Color color);

	float GetThickness();

	void SetThickness(float thickness);
}
