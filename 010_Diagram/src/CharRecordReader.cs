/*
 * Fills Char entries of a CharCollection from source attributes. OnEnd walks token names from a
 * TokenReader, maps each name through a shared 24-entry table to an index, and calls the matching
 * Read method. ReadCharIndex picks or creates the Char that every later Read writes into through
 * currentChar. It must therefore run before the others, or currentChar is null. Most Read methods
 * hand a cell of that Char to the base class's ApplyValue or ApplyFormulaError. The font readers
 * also resolve names against the diagram's font list, and ReadFont can add a font to it.
 * RegisterHandlers binds the same 24 names to MethodInvoker instances on this reader.
 */
using System.Collections.Generic;
using Aspose.Diagram;

internal sealed class CharRecordReader : TextSheetWriter
{
	/// <summary>
	/// Target collection; ReadCharIndex either reuses an entry from it or appends a new one.
	/// </summary>
	private CharCollection chars;

	/// <summary>
	/// Char chosen by the last ReadCharIndex; it is null until then, and every other Read method
	/// dereferences it.
	/// </summary>
	private Aspose.Diagram.Char currentChar;

	/// <summary>
	/// Supplies the font list that ReadFont, ReadAsianFont and ReadComplexScriptFont search, and
	/// that ReadFont may extend.
	/// </summary>
	private Aspose.Diagram.Diagram diagram;

	public CharRecordReader(ParentContext parent, Aspose.Diagram.Diagram diagram, CharCollection chars, DisposableBase options)
		: base(parent, options)
	{
		this.diagram = diagram;
		this.chars = chars;
	}

	protected override void OnEnd()
	{
		TokenReader reader = new TokenReader();
		reader.ooh(string.Empty);
		// Loops while ReaderHelper.dst returns true for the reader and a table string; each pass
		// takes the current name from reader.ooh() and skips a null name.
		while (ReaderHelper.dst(reader, StringTable.GetString2(-231419257)))
		{
			string text = reader.ooh();
			if (text == null)
			{
				continue;
			}
			// The name-to-index table is built once and kept in the static
			// LookupTables.LookupTable071, so later readers reuse it; its entries run in the same
			// order as the switch cases and RegisterHandlers.
			if (LookupTables.LookupTable071 == null)
			{
				Dictionary<string, int> dictionary = new Dictionary<string, int>(24);
				dictionary.Add(StringTable.GetString2(-231419251), 0);
				dictionary.Add(StringTable.GetString2(-231422044), 1);
				dictionary.Add(StringTable.GetString2(-231422051), 2);
				dictionary.Add(StringTable.GetString2(-231422351), 3);
				dictionary.Add(StringTable.GetString2(-231422427), 4);
				dictionary.Add(StringTable.GetString2(-231422434), 5);
				dictionary.Add(StringTable.GetString2(-231422220), 6);
				dictionary.Add(StringTable.GetString2(-231422276), 7);
				dictionary.Add(StringTable.GetString2(-231422334), 8);
				dictionary.Add(StringTable.GetString2(-231422597), 9);
				dictionary.Add(StringTable.GetString2(-231422668), 10);
				dictionary.Add(StringTable.GetString2(-231422495), 11);
				dictionary.Add(StringTable.GetString2(-231422556), 12);
				dictionary.Add(StringTable.GetString2(-231422868), 13);
				dictionary.Add(StringTable.GetString2(-231422912), 14);
				dictionary.Add(StringTable.GetString2(-231422738), 15);
				dictionary.Add(StringTable.GetString2(-231422760), 16);
				dictionary.Add(StringTable.GetString2(-231422818), 17);
				dictionary.Add(StringTable.GetString2(-231423140), 18);
				dictionary.Add(StringTable.GetString2(-231423225), 19);
				dictionary.Add(StringTable.GetString2(-231423025), 20);
				dictionary.Add(StringTable.GetString2(-231423073), 21);
				dictionary.Add(StringTable.GetString2(-231423400), 22);
				dictionary.Add(StringTable.GetString2(-231420599), 23);
				LookupTables.LookupTable071 = dictionary;
			}
			// Names missing from the table are ignored, and so is any index outside 0 to 23,
			// through the default branch.
			if (LookupTables.LookupTable071.TryGetValue(text, out var value))
			{
				switch (value)
				{
					case 0:
						this.ReadCharIndex();
						continue;
					case 1:
						this.ReadFont();
						continue;
					case 2:
						this.ReadColor();
						continue;
					case 3:
						this.ReadStyle();
						continue;
					case 4:
						this.ReadCase();
						continue;
					case 5:
						this.ReadPos();
						continue;
					case 6:
						this.ReadFontScale();
						continue;
					case 7:
						this.ReadLocale();
						continue;
					case 8:
						this.ReadSize();
						continue;
					case 9:
						this.ReadDblUnderline();
						continue;
					case 10:
						this.ReadOverline();
						continue;
					case 11:
						this.ReadStrikethru();
						continue;
					case 12:
						this.ReadHighlight();
						continue;
					case 13:
						this.ReadPerpendicular();
						continue;
					case 14:
						this.ReadDoubleStrikethrough();
						continue;
					case 15:
						this.ReadRtlText();
						continue;
					case 16:
						this.ReadUseVertical();
						continue;
					case 17:
						this.ReadLetterspace();
						continue;
					case 18:
						this.ReadColorTrans();
						continue;
					case 19:
						this.ReadAsianFont();
						continue;
					case 20:
						this.ReadComplexScriptFont();
						continue;
					case 21:
						this.ReadLocalizeFont();
						continue;
					case 22:
						this.ReadComplexScriptSize();
						continue;
					// Index 23 leaves the switch with break instead of continue, which is the only
					// path to the ReadLangId call after it.
					case 23:
						break;
					default:
						continue;
				}
				this.ReadLangId();
			}
		}
	}

	protected void RegisterHandlers()
	{
		// Registers the same 24 keys in the same order as the OnEnd table, each with a one-element
		// MethodInvoker array on this reader.
		GetOptions().Register(StringTable.GetString2(-231419251), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423245)) });
		GetOptions().Register(StringTable.GetString2(-231422044), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422017)) });
		GetOptions().Register(StringTable.GetString2(-231422051), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422063)) });
		GetOptions().Register(StringTable.GetString2(-231422351), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422395)) });
		GetOptions().Register(StringTable.GetString2(-231422427), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422408)) });
		GetOptions().Register(StringTable.GetString2(-231422434), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422448)) });
		GetOptions().Register(StringTable.GetString2(-231422220), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422268)) });
		GetOptions().Register(StringTable.GetString2(-231422276), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422287)) });
		GetOptions().Register(StringTable.GetString2(-231422334), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422315)) });
		GetOptions().Register(StringTable.GetString2(-231422597), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422650)) });
		GetOptions().Register(StringTable.GetString2(-231422668), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422709)) });
		GetOptions().Register(StringTable.GetString2(-231422495), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422478)) });
		GetOptions().Register(StringTable.GetString2(-231422556), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422540)) });
		GetOptions().Register(StringTable.GetString2(-231422868), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422856)) });
		GetOptions().Register(StringTable.GetString2(-231422912), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422934)) });
		GetOptions().Register(StringTable.GetString2(-231422738), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422724)) });
		GetOptions().Register(StringTable.GetString2(-231422760), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231422806)) });
		GetOptions().Register(StringTable.GetString2(-231422818), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423128)) });
		GetOptions().Register(StringTable.GetString2(-231423140), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423187)) });
		GetOptions().Register(StringTable.GetString2(-231423225), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423209)) });
		GetOptions().Register(StringTable.GetString2(-231423025), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423017)) });
		GetOptions().Register(StringTable.GetString2(-231423073), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423382)) });
		GetOptions().Register(StringTable.GetString2(-231423400), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231423456)) });
		GetOptions().Register(StringTable.GetString2(-231420599), new MethodInvoker[] { new MethodInvoker(this, StringTable.GetString2(-231420578)) });
	}

	public void ReadCharIndex()
	{
		// A missing index attribute yields int.MinValue, which goes to IsValidIndex as is and, if
		// rejected there, becomes the new Char's IX.
		int startChar = GetSource().dsr(StringTable.GetString2(-231419198), int.MinValue);
		// An index already in the collection reuses that Char, so later records overwrite its
		// cells instead of adding a second entry.
		if (chars.IsValidIndex(startChar))
		{
			currentChar = chars[startChar];
			return;
		}
		currentChar = new Aspose.Diagram.Char(GetOwner());
		currentChar.IX = startChar;
		// Del is read with the new Char's own Del as default, so an absent attribute leaves it
		// unchanged.
		currentChar.Del = GetSource().dsr(StringTable.GetString2(-231419205), currentChar.Del);
		chars.Add(currentChar);
	}

	public void ReadFont()
	{
		// Starts from an empty StrValue, so if nothing is applied the length is zero and no font
		// lookup happens.
		StrValue strValue = new StrValue(string.Empty);
		ApplyFormulaError(currentChar.Font.Ufe);
		ApplyValue(strValue);
		Font font = null;
		if (strValue.Value.Length > 0)
		{
			font = diagram.Fonts.adth(strValue.Value);
			// An unknown name becomes a new Font only when it lacks the table string; the Font is
			// built from diagram.Fonts.adth() and its ID is the index returned by Add plus one,
			// e.g. Add returning 4 gives ID 5.
			if (font == null && strValue.Value.IndexOf(StringTable.GetString2(-231423256)) == -1)
			{
				font = new Font(diagram.Fonts.adth());
				font.Name = strValue.Value;
				font.ID = diagram.Fonts.Add(font) + 1;
			}
		}
		// When no font is found or made, Font.Value keeps its current value, while FontName always
		// takes the read StrValue, even when it is empty.
		currentChar.Font.Value = ((font != null) ? font.ID : currentChar.Font.Value);
		currentChar.FontName = strValue;
	}

	public void ReadColor()
	{
		// This and the other one-line readers pass a cell of the current Char to ApplyValue
		// unchanged.
		ApplyValue(currentChar.Color);
	}

	public void ReadStyle()
	{
		ApplyFormulaError(currentChar.Style.Ufe);
		// The attribute is read as an int with int.MinValue as default and cast straight to
		// StyleValue with no range check; ReadCase, ReadPos and ReadLocalizeFont do the same with
		// their own enums and the same attribute name.
		currentChar.Style.Value = (StyleValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ReadCase()
	{
		ApplyFormulaError(currentChar.Case.Ufe);
		currentChar.Case.Value = (CaseValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ReadPos()
	{
		ApplyFormulaError(currentChar.Pos.Ufe);
		currentChar.Pos.Value = (PosValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ReadFontScale()
	{
		ApplyValue(currentChar.FontScale);
	}

	public void ReadLocale()
	{
		ApplyValue(currentChar.Locale);
	}

	public void ReadSize()
	{
		ApplyValue(currentChar.Size);
	}

	public void ReadDblUnderline()
	{
		ApplyValue(currentChar.DblUnderline);
	}

	public void ReadOverline()
	{
		ApplyValue(currentChar.Overline);
	}

	public void ReadStrikethru()
	{
		ApplyValue(currentChar.Strikethru);
	}

	public void ReadHighlight()
	{
		ApplyValue(currentChar.Highlight);
	}

	public void ReadPerpendicular()
	{
		ApplyValue(currentChar.Perpendicular);
	}

	public void ReadDoubleStrikethrough()
	{
		ApplyValue(currentChar.DoubleStrikethrough);
	}

	public void ReadRtlText()
	{
		ApplyValue(currentChar.RTLText);
	}

	public void ReadUseVertical()
	{
		ApplyValue(currentChar.UseVertical);
	}

	public void ReadLetterspace()
	{
		ApplyValue(currentChar.Letterspace);
	}

	public void ReadColorTrans()
	{
		ApplyValue(currentChar.ColorTrans);
	}

	public void ReadAsianFont()
	{
		ApplyFormulaError(currentChar.AsianFont.Ufe);
		StrValue strValue = new StrValue(string.Empty);
		ApplyValue(strValue);
		// When xdc accepts the text, it is parsed with int.Parse as the font value directly;
		// otherwise the name is looked up, and unlike ReadFont an unknown name is not added, so
		// AsianFont.Value stays as it was.
		if (ValueChecks.xdc(strValue.Value))
		{
			currentChar.AsianFont.Value = int.Parse(strValue.Value);
		}
		else
		{
			Font font = null;
			if (strValue.Value.Length > 0)
			{
				font = diagram.Fonts.adth(strValue.Value);
			}
			currentChar.AsianFont.Value = ((font != null) ? font.ID : currentChar.AsianFont.Value);
		}
		// AsianFontName keeps the raw text on both paths.
		currentChar.AsianFontName = strValue;
	}

	public void ReadComplexScriptFont()
	{
		ApplyFormulaError(currentChar.ComplexScriptFont.Ufe);
		StrValue strValue = new StrValue(string.Empty);
		ApplyValue(strValue);
		// Same two paths as ReadAsianFont, applied to ComplexScriptFont and its name.
		if (ValueChecks.xdc(strValue.Value))
		{
			currentChar.ComplexScriptFont.Value = int.Parse(strValue.Value);
		}
		else
		{
			Font font = null;
			if (strValue.Value.Length > 0)
			{
				font = diagram.Fonts.adth(strValue.Value);
			}
			currentChar.ComplexScriptFont.Value = ((font != null) ? font.ID : currentChar.ComplexScriptFont.Value);
		}
		currentChar.ComplexScriptFontName = strValue;
	}

	public void ReadLocalizeFont()
	{
		ApplyFormulaError(currentChar.LocalizeFont.Ufe);
		currentChar.LocalizeFont.Value = (LocalizeFontValue)GetSource().dsr(StringTable.GetString2(-231423295), int.MinValue);
	}

	public void ReadComplexScriptSize()
	{
		ApplyValue(currentChar.ComplexScriptSize);
	}

	public void ReadLangId()
	{
		ApplyFormulaError(currentChar.LangID.Ufe);
		string text = GetSource().dsr(StringTable.GetString2(-231423295), string.Empty);
		// The text is converted through ValueChecks.xcx; if LangID is still at its default
		// afterwards, the raw text is kept in the acxn() cell instead, after that cell's own
		// formula error is applied.
		currentChar.LangID.Value = ValueChecks.xcx(text);
		if (currentChar.LangID.IsDefault)
		{
			ApplyFormulaError(currentChar.acxn().Ufe);
			currentChar.acxn().Value = text;
		}
	}
}
