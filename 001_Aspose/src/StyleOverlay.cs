/*
 * Collects font and text settings and records each one it is given by calling ChangeFlags.bltu
 * with that property's OptionFlags2 value. MergeFrom fills this overlay from another one, mostly
 * only for properties not yet recorded here, so the first overlay to supply a value keeps it.
 * ApplyToFont then writes the recorded properties onto a Font, skipping any that the font's cfel
 * check reports for the matching StyleModifyFlag. ApplyFontBasics writes them without that check.
 * Paired setters keep strikeout and double strike, subscript and superscript, and small caps and
 * all caps from both being true.
 */
using System;
using Aspose.Cells;
using Aspose.Cells.Drawing;
using Aspose.Cells.Drawing.Texts;

internal sealed class StyleOverlay
{
	internal bool IsEnabled;

	internal icl ChangeFlags = new icl();

	private string customFormat;

	private bool italic;

	private bool bold;

	private FontUnderlineType underlineType;

	private string fontSchemeName;

	private int fontScriptId;

	private string textContent;

	/// <summary>
	/// -1 marks an unset size; ApplyToFont writes only sizes from 1 to 409, and ApplyFontBasics
	/// writes any value other than -1.
	/// </summary>
	private double fontSize = -1.0;

	/// <summary>
	/// -1 means unset here, as it does for schemeIndex and charset; the apply methods skip a family
	/// or charset of -1.
	/// </summary>
	private int fontFamily = -1;

	private string fontName;

	internal LineFormat TextLineFormat = null;

	private CellColor2 fontColor = new CellColor2(false);

	private int schemeIndex = -1;

	private int charset = -1;

	private bool strikeout;

	private bool doubleStrike;

	private bool subscript;

	private bool superscript;

	private bool normalizeHeights;

	private bool smallCaps;

	private bool allCaps;

	private int rotation;

	private int indent;

	/// <summary>
	/// ApplyToFont reads this field directly, so once GetRichTextRuns has created it, even empty,
	/// the rich-text branch there runs.
	/// </summary>
	internal TypedItemCollection RichTextRuns;

	public StyleOverlay()
	{
	}

	internal string GetCustomFormat()
	{
		return this.customFormat;
	}

	internal void SetCustomFormat(string c)
	{
		this.customFormat = c;
		this.ChangeFlags.bltu(OptionFlags2.CustomFormat);
	}

	internal bool GetItalic()
	{
		return this.italic;
	}

	internal void SetItalic(bool c)
	{
		this.italic = c;
		this.ChangeFlags.bltu(OptionFlags2.Italic);
	}

	internal bool GetBold()
	{
		return this.bold;
	}

	internal void SetBold(bool c)
	{
		this.bold = c;
		this.ChangeFlags.bltu(OptionFlags2.Bold);
	}

	internal FontUnderlineType GetUnderlineType()
	{
		return this.underlineType;
	}

	internal void SetUnderlineType(FontUnderlineType c)
	{
		this.underlineType = c;
		this.ChangeFlags.bltu(OptionFlags2.Underline);
	}

	internal string GetFontSchemeName()
	{
		return this.fontSchemeName;
	}

	internal void SetFontSchemeName(string c)
	{
		// Like SetTextContent, SetSchemeIndex and SetCharset, this setter leaves ChangeFlags
		// untouched, so MergeFrom copies the scheme name whenever the source has a non-empty one.
		this.fontSchemeName = c;
	}

	internal int GetFontScriptId()
	{
		return this.fontScriptId;
	}

	internal void SetFontScriptId(int c)
	{
		this.fontScriptId = c;
		this.ChangeFlags.bltu(OptionFlags2.FontScript);
	}

	internal string GetTextContent()
	{
		return this.textContent;
	}

	internal void SetTextContent(string c)
	{
		this.textContent = c;
	}

	internal double GetFontSize()
	{
		if (this.fontSize == -1.0)
		{
			return -1.0;
		}
		return this.fontSize;
	}

	internal void SetFontSize(double c)
	{
		this.fontSize = c;
		this.ChangeFlags.bltu(OptionFlags2.FontSize);
	}

	internal int GetFontFamily()
	{
		return this.fontFamily;
	}

	internal void SetFontFamily(int c)
	{
		this.fontFamily = c;
		this.ChangeFlags.bltu(OptionFlags2.FontFamily);
	}

	internal string GetFontName()
	{
		return this.fontName;
	}

	internal void SetFontName(string c)
	{
		// An empty name is ignored, which keeps the previous name and leaves the FontName flag as
		// it was.
		if (c == "")
		{
			return;
		}
		this.fontName = c;
		this.ChangeFlags.bltu(OptionFlags2.FontName);
	}

	internal CellColor2 GetFontColor()
	{
		return this.fontColor;
	}

	internal void SetFontColor(CellColor2 c)
	{
		this.fontColor = c;
		this.ChangeFlags.bltu(OptionFlags2.FontColor);
	}

	internal int GetSchemeIndex()
	{
		return this.schemeIndex;
	}

	internal void SetSchemeIndex(int c)
	{
		this.schemeIndex = c;
	}

	internal int GetCharset()
	{
		return this.charset;
	}

	internal void SetCharset(int c)
	{
		this.charset = c;
	}

	internal bool GetStrikeout()
	{
		return this.strikeout;
	}

	internal void SetStrikeout(bool c)
	{
		this.strikeout = c;
		// Setting strikeout clears double strike, and both setters record the same Strikeout flag,
		// so the pair acts as one three-way choice: none, single or double.
		if (this.strikeout)
		{
			this.doubleStrike = false;
		}
		this.ChangeFlags.bltu(OptionFlags2.Strikeout);
	}

	internal bool GetDoubleStrike()
	{
		return this.doubleStrike;
	}

	internal void SetDoubleStrike(bool c)
	{
		this.doubleStrike = c;
		if (this.doubleStrike)
		{
			this.strikeout = false;
		}
		this.ChangeFlags.bltu(OptionFlags2.Strikeout);
	}

	internal bool GetSubscript()
	{
		return this.subscript;
	}

	internal void SetSubscript(bool c)
	{
		this.subscript = c;
		// Subscript and superscript clear each other when set to true; setting either one to false
		// leaves the other alone.
		if (this.subscript)
		{
			this.superscript = false;
		}
		this.ChangeFlags.bltu(OptionFlags2.Subscript);
	}

	internal bool GetSuperscript()
	{
		return this.superscript;
	}

	internal void SetSuperscript(bool c)
	{
		this.superscript = c;
		if (this.superscript)
		{
			this.subscript = false;
		}
		this.ChangeFlags.bltu(OptionFlags2.Superscript);
	}

	public bool GetNormalizeHeights()
	{
		return this.normalizeHeights;
	}

	public void SetNormalizeHeights(bool c)
	{
		this.normalizeHeights = c;
		this.ChangeFlags.bltu(OptionFlags2.NormalizeHeights);
	}

	internal bool GetSmallCaps()
	{
		return this.smallCaps;
	}

	internal void SetSmallCaps(bool c)
	{
		this.smallCaps = c;
		// The caps pair follows the same exclusion and shares the Caps flag.
		if (this.smallCaps)
		{
			this.allCaps = false;
		}
		this.ChangeFlags.bltu(OptionFlags2.Caps);
	}

	internal bool GetAllCaps()
	{
		return this.allCaps;
	}

	internal void SetAllCaps(bool c)
	{
		this.allCaps = c;
		if (this.allCaps)
		{
			this.smallCaps = false;
		}
		this.ChangeFlags.bltu(OptionFlags2.Caps);
	}

	internal int GetRotation()
	{
		return this.rotation;
	}

	internal void SetRotation(int c)
	{
		this.rotation = c;
		this.ChangeFlags.bltu(OptionFlags2.Rotation);
	}

	internal int GetIndent()
	{
		return this.indent;
	}

	internal void SetIndent(int c)
	{
		this.indent = c;
		this.ChangeFlags.bltu(OptionFlags2.Indent);
	}

	internal TypedItemCollection GetRichTextRuns()
	{
		// The collection is created on first access, so merely reading it through this method
		// turns on the rich-text handling in ApplyToFont.
		if (this.RichTextRuns == null)
		{
			this.RichTextRuns = new TypedItemCollection();
		}
		return this.RichTextRuns;
	}

	internal void MergeFrom(StyleOverlay c, double e)
	{
		// Nothing is merged when there is no source or when this overlay's font colour is hidden.
		if (c == null)
		{
			return;
		}
		if (this.GetFontColor().GetHidden())
		{
			return;
		}
		// Each block copies a property only when the source recorded it and this overlay has not.
		// The setter then records it here, so a later merge from another overlay will not replace
		// it.
		if (c.ChangeFlags.bltt(OptionFlags2.FontScript) && !this.ChangeFlags.bltt(OptionFlags2.FontScript))
		{
			this.SetFontScriptId(c.GetFontScriptId());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.FontColor) && !this.ChangeFlags.bltt(OptionFlags2.FontColor))
		{
			// The colour is copied into this overlay's existing CellColor2 object rather than
			// replacing it. The flag is recorded separately because no setter runs.
			this.GetFontColor().CopyFields(c.GetFontColor());
			this.ChangeFlags.bltu(OptionFlags2.FontColor);
		}
		if (c.ChangeFlags.bltt(OptionFlags2.FontFamily) && !this.ChangeFlags.bltt(OptionFlags2.FontFamily))
		{
			this.SetFontFamily(c.GetFontFamily());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.Bold) && !this.ChangeFlags.bltt(OptionFlags2.Bold))
		{
			this.SetBold(c.GetBold());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.Italic) && !this.ChangeFlags.bltt(OptionFlags2.Italic))
		{
			this.SetItalic(c.GetItalic());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.Underline) && !this.ChangeFlags.bltt(OptionFlags2.Underline))
		{
			this.SetUnderlineType(c.GetUnderlineType());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.Strikeout) && !this.ChangeFlags.bltt(OptionFlags2.Strikeout))
		{
			// Strikeout is set first and double strike second. A source of (false, true) yields
			// double only. A source of (true, false) keeps single, because setting double strike
			// to false does not touch strikeout.
			this.SetStrikeout(c.GetStrikeout());
			this.SetDoubleStrike(c.GetDoubleStrike());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.Strikeout) && !this.ChangeFlags.bltt(OptionFlags2.Strikeout))
		{
			this.SetStrikeout(c.GetStrikeout());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.Subscript) && !this.ChangeFlags.bltt(OptionFlags2.Subscript))
		{
			this.SetSubscript(c.GetSubscript());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.Superscript) && !this.ChangeFlags.bltt(OptionFlags2.Superscript))
		{
			this.SetSuperscript(c.GetSuperscript());
		}
		// NormalizeHeights, Caps and Indent are copied whenever the source recorded them,
		// overriding values already set here.
		if (c.ChangeFlags.bltt(OptionFlags2.NormalizeHeights))
		{
			this.SetNormalizeHeights(c.GetNormalizeHeights());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.Caps))
		{
			// Small caps is set before all caps, so a source with all caps on ends with all caps
			// on and small caps off.
			this.SetSmallCaps(c.GetSmallCaps());
			this.SetAllCaps(c.GetAllCaps());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.FontName) && !this.ChangeFlags.bltt(OptionFlags2.FontName))
		{
			this.SetFontName(c.GetFontName());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.FontSize) && !this.ChangeFlags.bltt(OptionFlags2.FontSize))
		{
			// The size is scaled by e: a source size of 10 merged with e = 1.5 gives 15 here.
			this.SetFontSize(c.GetFontSize() * e);
		}
		if (c.ChangeFlags.bltt(OptionFlags2.CustomFormat) && !this.ChangeFlags.bltt(OptionFlags2.CustomFormat))
		{
			this.SetCustomFormat(c.GetCustomFormat());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.Rotation) && !this.ChangeFlags.bltt(OptionFlags2.Rotation))
		{
			this.SetRotation(c.GetRotation());
		}
		// This runs after the guarded copy above and is guarded the same way, so a rotation already
		// on this overlay is kept.
		if (c.ChangeFlags.bltt(OptionFlags2.Rotation) && !this.ChangeFlags.bltt(OptionFlags2.Rotation))
		{
			this.SetRotation(c.GetRotation());
		}
		if (c.ChangeFlags.bltt(OptionFlags2.Indent))
		{
			this.SetIndent(c.GetIndent());
		}
		// The scheme name and text line format are not flagged, so any non-empty or non-null
		// source value always overwrites this one.
		if (!string.IsNullOrEmpty(c.fontSchemeName))
		{
			this.fontSchemeName = c.fontSchemeName;
		}
		if (c.TextLineFormat != null)
		{
			this.TextLineFormat = c.TextLineFormat;
		}
	}

	internal void ApplyToStyle(Style c)
	{
		// Only the style's Font is touched; a style without one is left as it is.
		Font font = c.Font;
		if (font == null)
		{
			return;
		}
		this.ApplyToFont(font);
	}

	internal void ApplyToFont(Font c)
	{
		if (c == null)
		{
			return;
		}
		// Each property is written only if it is recorded here and the font's cfel check for the
		// matching StyleModifyFlag returns false. A font that reports that flag keeps its own
		// value.
		if (this.ChangeFlags.bltt(OptionFlags2.FontColor) && !c.cfel(StyleModifyFlag.FontColor))
		{
			c.cfeq(this.GetFontColor());
			c.cfeq(StyleModifyFlag.FontColor);
		}
		// A hidden colour is pushed onto the font's cetw() colour even when the FontColor flag is
		// not recorded.
		if (this.GetFontColor().GetHidden())
		{
			c.cetw().SetHidden(this.GetFontColor().GetHidden());
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Bold) && !c.cfel(StyleModifyFlag.FontWeight))
		{
			c.IsBold = this.GetBold();
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Italic) && !c.cfel(StyleModifyFlag.FontItalic))
		{
			c.IsItalic = this.GetItalic();
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Underline) && !c.cfel(StyleModifyFlag.FontUnderline))
		{
			c.Underline = this.GetUnderlineType();
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Strikeout) && !c.cfel(StyleModifyFlag.FontStrike))
		{
			// Double strike takes precedence over single; when neither is set, the strike type is
			// reset to None.
			if (this.GetDoubleStrike())
			{
				c.StrikeType = TextStrikeType.Double;
			}
			else if (this.GetStrikeout())
			{
				c.IsStrikeout = this.GetStrikeout();
			}
			else
			{
				c.StrikeType = TextStrikeType.None;
			}
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Subscript) && !c.cfel(StyleModifyFlag.FontScript))
		{
			c.IsSubscript = this.GetSubscript();
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Superscript) && !c.cfel(StyleModifyFlag.FontScript))
		{
			c.IsSuperscript = this.GetSuperscript();
		}
		if (this.GetFontName() != null && this.ChangeFlags.bltt(OptionFlags2.FontName) && !c.cfel(StyleModifyFlag.FontName))
		{
			if (!(c is TextOptions))
			{
				if (-1 == this.GetFontName().IndexOf("\u0015"))
				{
					c.cetl(this.GetFontName(), false, FontSchemeType.None);
				}
				string text = this.GetFontName();
				if (text == "" || text == "")
				{
					c.IsBold = true;
				}
				else if (text == "")
				{
					c.IsItalic = true;
				}
			}
			else if (this.GetFontName() == "Arial")
			{
				c.cetl(this.GetFontName(), false, FontSchemeType.None);
			}
		}
		if (this.GetFontFamily() != -1 && this.ChangeFlags.bltt(OptionFlags2.FontFamily) && !c.cfel(StyleModifyFlag.FontFamily))
		{
			c.cfel(Convert.ToByte(this.GetFontFamily()));
		}
		if (this.GetCharset() != -1 && !c.cfel(StyleModifyFlag.FontCharset))
		{
			c.Charset = this.GetCharset();
		}
		// Sizes outside 1 to 409, including the unset -1, are not written; for example, 0.5 and
		// 410 are both skipped.
		if (this.GetFontSize() >= 1.0 && this.GetFontSize() <= 409.0 && this.ChangeFlags.bltt(OptionFlags2.FontSize) && !c.cfel(StyleModifyFlag.FontSize))
		{
			c.DoubleSize = this.GetFontSize();
		}
		// The custom format is applied whenever present, with no flag or cfel check.
		if (this.GetCustomFormat() != null)
		{
			c.cfel(this.GetCustomFormat());
		}
		if (this.GetFontSize() != -1.0 && this.ChangeFlags.bltt(OptionFlags2.FontScript) && !c.cfel(StyleModifyFlag.FontScript))
		{
			c.cfel(this.GetFontScriptId());
		}
		if (this.ChangeFlags.bltt(OptionFlags2.NormalizeHeights))
		{
			c.IsNormalizeHeights = this.GetNormalizeHeights();
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Caps))
		{
			// All caps wins if both caps values are set, and neither gives None.
			if (this.GetAllCaps())
			{
				c.CapsType = TextCapsType.All;
			}
			else if (this.GetSmallCaps())
			{
				c.CapsType = TextCapsType.Small;
			}
			else
			{
				c.CapsType = TextCapsType.None;
			}
		}
		if (c is TextOptions)
		{
			TextOptions textOptions = (TextOptions)c;
			if (!string.IsNullOrEmpty(this.GetFontSchemeName()))
			{
				textOptions.cetr(LocaleCodeMapper.CultureNameToLcid(this.GetFontSchemeName()));
			}
			if (!string.IsNullOrEmpty(this.GetTextContent()))
			{
				textOptions.cetp(LocaleCodeMapper.CultureNameToLcid(this.GetTextContent()));
			}
			// With rich-text runs present, the target's cett() list is cleared unless the font
			// name is "Arial" and the list's first entry is absent, null or already has that wby.
			// The runs are then merged in, and in this method rotation and indent are applied only
			// inside this branch.
			if (this.RichTextRuns != null)
			{
				if (this.GetFontName() == "Arial")
				{
					if (textOptions.cett().Count > 0)
					{
						BulletFormat first = textOptions.cett()[0];
						if (first != null && first.wby != this.GetFontName())
						{
							textOptions.cett().Clear();
						}
					}
				}
				else
				{
					textOptions.cett().Clear();
				}
				textOptions.cett().MergeFrom(this.RichTextRuns);
				if (this.ChangeFlags.bltt(OptionFlags2.Rotation))
				{
					textOptions.ceua(this.GetRotation());
				}
				if (this.ChangeFlags.bltt(OptionFlags2.Indent))
				{
					textOptions.cety(this.GetIndent());
				}
			}
			if (this.TextLineFormat != null)
			{
				textOptions.cetu().bhmv = this.TextLineFormat;
			}
		}
	}

	/// <summary>
	/// Writes every recorded property straight onto the font without consulting its cfel flags, so
	/// values already on the font are overwritten.
	/// </summary>
	internal void ApplyFontBasics(Font c)
	{
		if (c == null)
		{
			return;
		}
		if (this.ChangeFlags.bltt(OptionFlags2.FontColor))
		{
			c.cfeq(this.GetFontColor());
			c.cfeq(StyleModifyFlag.FontColor);
		}
		if (this.GetFontFamily() != -1 && this.ChangeFlags.bltt(OptionFlags2.FontFamily))
		{
			c.cfel(Convert.ToByte(this.GetFontFamily()));
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Bold))
		{
			c.IsBold = this.GetBold();
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Italic))
		{
			c.IsItalic = this.GetItalic();
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Underline))
		{
			c.Underline = this.GetUnderlineType();
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Strikeout))
		{
			// IsStrikeout is written first and then overridden by double strike when that is set.
			c.IsStrikeout = this.GetStrikeout();
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Strikeout) && this.GetDoubleStrike())
		{
			c.StrikeType = TextStrikeType.Double;
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Subscript))
		{
			c.IsSubscript = this.GetSubscript();
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Superscript))
		{
			c.IsSuperscript = this.GetSuperscript();
		}
		if (this.GetFontName() != null && this.ChangeFlags.bltt(OptionFlags2.FontName))
		{
			c.cetl(this.GetFontName(), false, FontSchemeType.None);
			string text = this.GetFontName();
			if (text == "" || text == "")
			{
				c.IsBold = true;
			}
			else if (text == "")
			{
				c.IsItalic = true;
			}
		}
		// Any recorded size other than -1 is written, with no 1 to 409 range check as in
		// ApplyToFont.
		if (this.GetFontSize() != -1.0 && this.ChangeFlags.bltt(OptionFlags2.FontSize))
		{
			c.DoubleSize = this.GetFontSize();
		}
		if (this.GetCustomFormat() != null)
		{
			c.cfel(this.GetCustomFormat());
		}
		// A script id of 0 is not written even when it is recorded.
		if (this.GetFontScriptId() != 0 && this.ChangeFlags.bltt(OptionFlags2.FontScript))
		{
			c.cfel(this.GetFontScriptId());
		}
		if (this.ChangeFlags.bltt(OptionFlags2.NormalizeHeights))
		{
			c.IsNormalizeHeights = this.GetNormalizeHeights();
		}
		if (this.ChangeFlags.bltt(OptionFlags2.Caps))
		{
			if (this.GetAllCaps())
			{
				c.CapsType = TextCapsType.All;
			}
			else if (this.GetSmallCaps())
			{
				c.CapsType = TextCapsType.Small;
			}
			else
			{
				c.CapsType = TextCapsType.None;
			}
		}
		// Unlike ApplyToFont, this method applies rotation and indent whenever they are recorded,
		// whether or not rich-text runs exist. It also passes on a non-null scheme name even when
		// that name is empty.
		if (c.cetj())
		{
			TextOptions textOptions = (TextOptions)c;
			if (this.ChangeFlags.bltt(OptionFlags2.Rotation))
			{
				textOptions.ceua(this.GetRotation());
			}
			if (this.ChangeFlags.bltt(OptionFlags2.Indent))
			{
				textOptions.cety(this.GetIndent());
			}
			if (this.fontSchemeName != null)
			{
				textOptions.cetr(LocaleCodeMapper.CultureNameToLcid(this.fontSchemeName));
			}
		}
	}

	internal bool HasAnyChange()
	{
		return !this.ChangeFlags.bltt(OptionFlags2.All);
	}
}
