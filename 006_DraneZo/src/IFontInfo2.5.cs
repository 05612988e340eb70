/*
 * Describes a font through its families, names, weight, style, size, GDI+ Font, em size and
 * transform, and gives character widths and outline paths.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal interface IFontInfo2
{
	Dictionary<string, ICoordinateSource> GetFontFamilies();

	string[] GetFontNames();

	string GetFamilyName();

	int GetWeight();

	string GetStyleName();

	int GetSize();

	Font GetFont();

	float GetEmSize();

	FontStyle GetFontStyle();

	Matrix GetTransform();

	FontDescriptor Clone();

	/// <summary>
	/// The four Derive overloads build a new FontDescriptor from a float size, a float and a
	/// FontStyle, a FontStyle alone, or a Matrix.
	/// </summary>
	FontDescriptor Derive(float A_0);

	FontDescriptor Derive(float A_0, FontStyle A_1);

	FontDescriptor Derive(FontStyle A_0);

	FontDescriptor Derive(Matrix A_0);

	float GetCharWidth(char A_0);

	GraphicsPath GetCharPath(char A_0, float A_1, float A_2);
}
