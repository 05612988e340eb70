/*
 * Holds mutable text layout options, mostly as plain get and set pairs, with grid shown, kerning
 * on and line spacing 1.5 as defaults. Three checks combine fields instead of returning one.
 * IsEditable and IsPrimaryAligned both need Interactive alignment with the default AlignMode2, and
 * ShouldRefresh also reads the dirty flag of the current TextMeasureContext's layout engine. The
 * interactive flag has only a setter and is read only by IsEditable.
 */
using System.Collections.Generic;
using System.Drawing;

internal sealed class TextLayoutSettings
{
	private AlignMode2 mode;

	private bool autoWrap;

	private bool hyphenate;

	private bool showGrid = true;

	private IErrorFactory style;

	private bool keepTogether;

	private float lineSpacing = 1.5f;

	private bool justify;

	private bool kerning = true;

	private bool underline;

	private bool strikethrough;

	private bool clipToBounds;

	private DisplayMode4 alignment;

	private bool visible;

	private float scale;

	private bool rotated;

	private bool interactive;

	private bool dirty;

	private bool locked;

	private IDictionary<int, List<RectangleF>> regions;

	private float? baseline;

	private bool measured;

	private float tolerance;

	private string fontName;

	private bool bold;

	private bool italic;

	private bool readOnly;

	/// <summary>
	/// Sets the starting tolerance to 0.25; scale, visible and the other unset fields keep type
	/// defaults such as 0 and false.
	/// </summary>
	public TextLayoutSettings()
	{
		SetTolerance(0.25f);
	}

	public void SetMode(AlignMode2 value)
	{
		mode = value;
	}

	public AlignMode2 GetMode()
	{
		return mode;
	}

	public void SetAutoWrap(bool value)
	{
		autoWrap = value;
	}

	public bool GetAutoWrap()
	{
		return autoWrap;
	}

	public void SetHyphenate(bool value)
	{
		hyphenate = value;
	}

	public bool GetHyphenate()
	{
		return hyphenate;
	}

	public bool GetShowGrid()
	{
		return showGrid;
	}

	public void SetShowGrid(bool value)
	{
		showGrid = value;
	}

	public object GetStyle()
	{
		return style;
	}

	/// <summary>
	/// Any value that is not an IErrorFactory is stored as null, so GetStyle then returns null.
	/// </summary>
	public void SetStyle(object value)
	{
		style = value as IErrorFactory;
	}

	public bool GetKeepTogether()
	{
		return keepTogether;
	}

	public void SetKeepTogether(bool value)
	{
		keepTogether = value;
	}

	public float GetLineSpacing()
	{
		return lineSpacing;
	}

	public void SetLineSpacing(float value)
	{
		lineSpacing = value;
	}

	public bool GetJustify()
	{
		return justify;
	}

	public void SetJustify(bool value)
	{
		justify = value;
	}

	public bool GetKerning()
	{
		return kerning;
	}

	public void SetKerning(bool value)
	{
		kerning = value;
	}

	public bool GetUnderline()
	{
		return underline;
	}

	public void SetUnderline(bool value)
	{
		underline = value;
	}

	public bool GetStrikethrough()
	{
		return strikethrough;
	}

	public void SetStrikethrough(bool value)
	{
		strikethrough = value;
	}

	public bool GetClipToBounds()
	{
		return clipToBounds;
	}

	public void SetClipToBounds(bool value)
	{
		clipToBounds = value;
	}

	public DisplayMode4 GetAlignment()
	{
		return alignment;
	}

	public void SetAlignment(DisplayMode4 value)
	{
		alignment = value;
	}

	public bool GetVisible()
	{
		return visible;
	}

	public void SetVisible(bool value)
	{
		visible = value;
	}

	public float GetScale()
	{
		return scale;
	}

	public void SetScale(float value)
	{
		scale = value;
	}

	public bool GetRotated()
	{
		return rotated;
	}

	public void SetRotated(bool value)
	{
		rotated = value;
	}

	/// <summary>
	/// True only when the alignment is Interactive, SetInteractive(true) has been called, and the
	/// mode is the AlignMode2 default. If any one of these fails, the result is false.
	/// </summary>
	public bool IsEditable()
	{
		if (GetAlignment() != DisplayMode4.Interactive)
		{
			return false;
		}
		if (!interactive)
		{
			return false;
		}
		return mode == default(AlignMode2);
	}

	public void SetInteractive(bool value)
	{
		interactive = value;
	}

	public bool GetDirty()
	{
		return dirty;
	}

	public void SetDirty(bool value)
	{
		dirty = value;
	}

	public float GetTolerance()
	{
		return tolerance;
	}

	public void SetTolerance(float value)
	{
		tolerance = value;
	}

	public string GetFontName()
	{
		return fontName;
	}

	public void SetFontName(string value)
	{
		fontName = value;
	}

	public bool GetBold()
	{
		return bold;
	}

	public void SetBold(bool value)
	{
		bold = value;
	}

	public bool GetItalic()
	{
		return italic;
	}

	public void SetItalic(bool value)
	{
		italic = value;
	}

	/// <summary>
	/// Works like IsEditable but ignores the interactive flag, requiring only the default mode and
	/// Interactive alignment.
	/// </summary>
	public bool IsPrimaryAligned()
	{
		if (mode != default(AlignMode2))
		{
			return false;
		}
		return alignment == DisplayMode4.Interactive;
	}

	/// <summary>
	/// Returns true at once for a non-Interactive alignment or a non-default mode. Only for
	/// Interactive alignment with the default mode does it read global state, returning true when
	/// the current layout engine is not dirty.
	/// </summary>
	internal bool ShouldRefresh()
	{
		if (GetAlignment() != DisplayMode4.Interactive)
		{
			return true;
		}
		if (GetMode() != default(AlignMode2))
		{
			return true;
		}
		return !TextMeasureContext.GetCurrent().GetLayoutEngine().GetDirty();
	}

	public bool GetReadOnly()
	{
		return readOnly;
	}

	public void SetReadOnly(bool value)
	{
		readOnly = value;
	}

	public bool GetLocked()
	{
		return locked;
	}

	public void SetLocked(bool value)
	{
		locked = value;
	}

	public IDictionary<int, List<RectangleF>> GetRegions()
	{
		return regions;
	}

	/// <summary>
	/// Keeps the given dictionary itself, so the caller's later changes show through GetRegions.
	/// </summary>
	public void SetRegions(IDictionary<int, List<RectangleF>> value)
	{
		regions = value;
	}

	public float? GetBaseline()
	{
		return baseline;
	}

	/// <summary>
	/// Accepts null, and GetBaseline returns it unchanged, so 0 remains a distinct value.
	/// </summary>
	public void SetBaseline(float? value)
	{
		baseline = value;
	}

	public bool GetMeasured()
	{
		return measured;
	}

	public void SetMeasured(bool value)
	{
		measured = value;
	}
}
