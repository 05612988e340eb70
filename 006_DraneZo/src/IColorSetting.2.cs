/*
 * COM-visible contract, open to remote read and write access, that exposes a color and a float
 * width through getter and setter pairs.
 */
using System.Drawing;
using System.Runtime.InteropServices;

[ComVisible(true)]
[RemoteAccess(AccessFlags.ReadWrite)]
internal interface IColorSetting
{
	Color GetColor();

	void SetColor(Color color);

	float GetWidth();

	void SetWidth(float width);
}
