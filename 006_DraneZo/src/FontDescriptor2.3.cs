/*
 * Abstract font description behind IFontInfo2. It reports weight, em size, names and families,
 * glyph metrics, a GDI+ Font, a transform matrix, size and style, and holds a settable IDecoder
 * renderer. The With methods take one or two changed properties and return a FontDescriptor2, and
 * Clone returns another one; subclasses decide whether the result is new. Per-character width and
 * outline queries complete the contract.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

internal abstract class FontDescriptor2 : IFontInfo2
{
	/// <summary>
	/// SpecialName flags these getters as special to tools, but callers still call them as ordinary
	/// methods.
	/// </summary>
	[System.Runtime.CompilerServices.SpecialName]
	public abstract int GetWeight();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract int GetEmSize();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string GetName();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string GetFamily();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract string[] GetFamilies();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract Dictionary<string, IGlyphMetrics> GetGlyphs();

	/// <summary>
	/// The renderer accessors are internal, unlike the public getters, so only code in this
	/// assembly can read or swap the decoder.
	/// </summary>
	internal abstract IDecoder GetRenderer();

	internal abstract void SetRenderer(IDecoder renderer);

	[System.Runtime.CompilerServices.SpecialName]
	public abstract Font GetFont();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract Matrix GetTransform();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract float GetSize();

	[System.Runtime.CompilerServices.SpecialName]
	public abstract FontStyle GetStyle();

	public abstract FontDescriptor2 WithSize(float size);

	public abstract FontDescriptor2 WithStyle(FontStyle style);

	public abstract FontDescriptor2 WithSizeAndStyle(float size, FontStyle style);

	public abstract FontDescriptor2 WithTransform(Matrix transform);

	public abstract float GetCharWidth(char character);

	/// <summary>
	/// Takes the character together with x and y coordinates and returns its outline as a GDI+
	/// GraphicsPath.
	/// </summary>
	public abstract GraphicsPath GetCharPath(char character, float x, float y);

	public abstract FontDescriptor2 Clone();
}
