/*
 * COM-visible gradient stop holding a Color and a float offset, each with a getter and setter.
 */
using System.Drawing;
using System.Runtime.InteropServices;
[ComVisible(true)]
[jcd((oad)3)]
internal interface IGradientStop2
{
	Color GetColor();
	void SetColor(Color color);
	float GetOffset();
	void SetOffset(float offset);
}
