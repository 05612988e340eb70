/*
 * Abstract base that, once Initialize gets a font source and string formatter, records the glyph
 * bounding box, fills 256-entry code-to-name and code-to-character tables, and then runs the
 * subclass hooks ResetState, LoadFormat and OnInitialized in that order.
 */
using System;
using System.Drawing;

internal abstract class TextLayoutBase
{
	private RectangleF bounds;

	private FontWrapper font;

	private string name;

	private IStringFormatter2 formatter;

	protected char[] chars;

	protected string[] strings;

	private int validCount;

	protected internal abstract void ResetState();

	protected internal abstract void LoadFormat(IStringFormatter2 formatter);

	public TextLayoutBase()
	{
		// Stays -1 until Initialize runs; after that it counts the codes that map to a usable
		// name.
		validCount = -1;
	}

	protected internal virtual void OnInitialized()
	{
	}

	protected internal virtual string GetName()
	{
		return name;
	}

	protected internal virtual FontWrapper GetSource()
	{
		return font;
	}

	protected internal virtual IStringFormatter2 GetFormatter()
	{
		return formatter;
	}

	protected internal virtual RectangleF GetBounds()
	{
		return bounds;
	}

	protected internal virtual string GetString(int code)
	{
		return strings[code];
	}

	protected internal virtual char GetChar(int code)
	{
		return chars[code];
	}

	protected internal virtual char[] GetChars()
	{
		return chars;
	}

	protected internal virtual int GetValidCount()
	{
		return validCount;
	}

	public virtual void Initialize(FontWrapper source, IStringFormatter2 stringFormatter, string fontName)
	{
		chars = null;
		strings = null;
		font = source;
		formatter = stringFormatter;
		name = fontName;
		ItemSettings box = source.GetGlyphMetrics().GetBoundingBox();
		// The box becomes x = weight, y = offset, width = anchor - weight and height = limit -
		// offset, so weight 10 and anchor 110 give width 100.
		bounds = new RectangleF((float)box.GetWeight(), (float)box.GetOffset(), (float)(box.GetAnchor() - box.GetWeight()), (float)(box.GetLimit() - box.GetOffset()));
		validCount = 0;
		// BuildTables adds to validCount, so the reset above must come first.
		BuildTables();
		ResetState();
		LoadFormat(stringFormatter);
		OnInitialized();
	}

	protected internal virtual void BuildTables()
	{
		chars = new char[256];
		strings = new string[256];
		for (int i = 0; i < chars.Length; i++)
		{
			strings[i] = formatter.NameForCode(i);
			// Codes with no name, or with a name equal to one decoded string, map to '\0' and are
			// not counted.
			if (strings[i] != null && !strings[i].Equals(StringDecoder2.GetString(1580668227)))
			{
				chars[i] = formatter.LookupChar(strings[i]);
				validCount++;
			}
			else
			{
				chars[i] = '\0';
			}
		}
	}

	protected internal virtual float GetScale()
	{
		return 1000f;
	}
}
