/*
 * Describes a font through abstract members that subclasses fill in: size, weight, style name,
 * family, font names, encodings, a GDI+ Font, a transform Matrix, a scale and a FontStyle. The
 * Derive overloads and Clone each return a FontMetricsBase. MeasureChar and GetCharPath give the
 * width and outline of single characters.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract class FontMetricsBase : IFontSettings
{
	/// <summary>
	/// SpecialName sets the metadata flag on each getter; the getter is still an ordinary method in
	/// C#, not a property.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public abstract int GetSize();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract int GetWeight();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string GetStyleName();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string GetFamily();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string[] GetFontNames();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract Dictionary<string, IColorSource3> GetEncodings();

	/// <summary>
	/// GetState and SetState exchange an imi value; the getter and setter are paired.
	/// </summary>
	internal abstract imi GetState();

	internal abstract void SetState(imi p0);

	[System.Runtime.CompilerServices.SpecialName]
	public abstract Font GetFont();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract Matrix GetTransform();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract float GetScale();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract FontStyle GetFontStyle();

	/// <summary>
	/// The Derive overloads take a size, a style, both, or a Matrix, and each returns a
	/// FontMetricsBase.
	/// </summary>
	public abstract FontMetricsBase Derive(float emSize);

	public abstract FontMetricsBase Derive(FontStyle newStyle);

	public abstract FontMetricsBase Derive(float emSize, FontStyle newStyle);

	public abstract FontMetricsBase Derive(Matrix matrix);

	public abstract float MeasureChar(char c);

	/// <summary>
	/// Returns the outline of one character, placed at (x, y), as a GraphicsPath.
	/// </summary>
	public abstract GraphicsPath GetCharPath(char text, float x, float y);

	public abstract FontMetricsBase Clone();
}
