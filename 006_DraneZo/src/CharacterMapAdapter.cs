/*
 * Converts between numeric codes and characters for a font, delegating both directions to the
 * font's code map. The constructor takes that map and keeps it as an IUintIndexMap, and each
 * lookup casts the mapped integer straight to a char.
 */
using System.Collections.Generic;

internal sealed class CharacterMapAdapter : TextEncoding
{
	private IUintIndexMap glyphMap;

	public CharacterMapAdapter(FontBase font)
	{
		this.Table = font;
		this.SetGlyphMap(font.GetCodeMap());
	}

	private void SetGlyphMap(IObjectIdPool pool)
	{
		// The "as" cast leaves the field null, rather than throwing here, when the pool does not
		// implement IUintIndexMap.
		this.glyphMap = (pool as IUintIndexMap);
	}

	public FontBase GetSource()
	{
		return (FontBase)this.Table;
	}

	public IUintIndexMap GetGlyphMap()
	{
		return this.glyphMap;
	}

	protected override char GetCharacter(uint code)
	{
		return (char)this.glyphMap.ToInt(code);
	}

	protected override List<uint> GetCodes(char character)
	{
		return this.glyphMap.ToCodeList(character);
	}

	public override string GetText(char code)
	{
		return ((char)this.glyphMap.ToInt(code)).ToString();
	}
}
