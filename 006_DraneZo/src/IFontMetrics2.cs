/*
 * Gives a font's family and style names, a path, an openable stream, ascent, bounds, and float
 * scaling of device x and y.
 */
using System.Runtime.InteropServices;
using DraneZo.Operators;
using DraneZo;
using System.IO;

[ComVisible(true)]
[Scope(ElementKind.All)]
internal interface IFontMetrics2
{
	string GetFamilyName();
	string GetStyleName();
	string GetPath();
	System.IO.Stream OpenStream();
	float GetAscent();
	FontStyle3 GetBounds();
	float ScaleWidth(float deviceX);
	float ScaleHeight(float deviceY);
}
