/// <summary>
/// Mutable record of one placed glyph: a character, a GlyphInfo, a CoordinatePair2, a scale and two
/// integer indices, plus an optional CharBuffer3 kerning value that starts null and changes only
/// through SetKerning. The constructor stores charCode as the line index and groupIndex as the
/// column index, which LineIndex and __nf88ebce98bcb57e1bec81f20 return. SetFontSize writes the
/// scale that GetScale reads; every other setter pairs with the getter of the same field.
/// </summary>
internal sealed class GlyphInfo3 : IColorSpace
{
	private char character;

	private GlyphInfo font;

	private CoordinatePair2 fill;

	private double scale;

	private int lineIndex;

	private int columnIndex;

	private CharBuffer3? kerning = null;

	public GlyphInfo3(int charCode, int groupIndex, char ch, GlyphInfo fontMatrix, CoordinatePair2 glyphs, double scale)
	{
		character = ch;
		font = fontMatrix;
		fill = glyphs;
		this.scale = scale;
		lineIndex = charCode;
		columnIndex = groupIndex;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public char GetComponentChar()
	{
		return character;
	}

	public void SetCharacter(char value)
	{
		character = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public GlyphInfo __n1a3bbec46ae717d3d9cebf87()
	{
		return font;
	}

	public void SetFont(GlyphInfo value)
	{
		font = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public CoordinatePair2 Fill()
	{
		return fill;
	}

	public void SetFill(CoordinatePair2 value)
	{
		fill = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public double GetScale()
	{
		return scale;
	}

	public void SetFontSize(double value)
	{
		scale = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int __nf88ebce98bcb57e1bec81f20()
	{
		return columnIndex;
	}

	public void SetColumnIndex(int value)
	{
		columnIndex = value;
	}

	[System.Runtime.CompilerServices.SpecialName]
	public int LineIndex()
	{
		return lineIndex;
	}

	public void SetLineIndex(int value)
	{
		lineIndex = value;
	}

	public CharBuffer3? GetKerning()
	{
		return kerning;
	}

	public void SetKerning(CharBuffer3? value)
	{
		kerning = value;
	}
}
