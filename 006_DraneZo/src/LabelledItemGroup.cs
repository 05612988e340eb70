/*
 * Holds a list of glyph items together with their label text and an enabled flag.
 */
using System.Collections.Generic;

internal sealed class LabelledItemGroup
{
	private List<GlyphItem> items;

	private string text;

	private bool enabled;

	public List<GlyphItem> GetItems()
	{
		return this.items;
	}

	public void SetItems(List<GlyphItem> value)
	{
		this.items = value;
	}

	public string GetText()
	{
		return this.text;
	}

	public void SetText(string value)
	{
		this.text = value;
	}

	public bool IsEnabled()
	{
		return this.enabled;
	}

	public void SetEnabled(bool value)
	{
		this.enabled = value;
	}

	public void ApplyGlyphs(IFontDescriptor font)
	{
		// The i-th glyph of the text goes to the i-th item, so the font must return at least as
		// many glyphs as there are items. Extra glyphs are ignored.
		Glyph[] array = font.AsHost().GetGlyphs(this.GetText());
		for (int i = 0; i < this.GetItems().Count; i++)
		{
			this.GetItems()[i].SetGlyph(array[i]);
		}
	}
}
