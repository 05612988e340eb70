/*
 * Holds the character formatting of one text run and fills it from a list of binary modifiers.
 * ApplySprms walks that list and offers each entry to the text-direction and language helpers
 * first; otherwise it switches on the entry's SprmCode to set one field. Toggle entries go through
 * ResolveToggle, which can read a chain of modifier lists from the document's records and caches
 * that chain in styleSprms. WriteRunProperties then emits each non-null property as an attribute.
 * GetRules lists every field except styleIndex and styleSprms under a looked-up name.
 */
using System;
using System.Collections.Generic;

internal sealed class CharacterProperties : IStyleCatalog
{
	/// <summary>
	/// Text effect reported through GetRules, where each member's Description holds its output
	/// text. NullValue is the field default and stays in place when no effect entry is seen. Member
	/// numbers do not match the sprm operands: operand 2 maps to Blink_background, which is
	/// numbered 0.
	/// </summary>
	internal enum WtextEffectValues
	{
		[System.ComponentModel.Description("blink-background")]
		Blink_background = 0,
		[System.ComponentModel.Description("lights")]
		Lights = 1,
		[System.ComponentModel.Description("ants-black")]
		Ants_black = 2,
		[System.ComponentModel.Description("ants-red")]
		Ants_red = 3,
		[System.ComponentModel.Description("shimmer")]
		Shimmer = 4,
		[System.ComponentModel.Description("sparkle")]
		Sparkle = 5,
		[System.ComponentModel.Description("none")]
		None = 6,
		[System.ComponentModel.Description("null value")]
		NullValue = 7
	}

	private TextValue styleReference;

	private TextDirectionProperty textDirection;

	private BoolSetting bold;

	private BoolSetting boldComplex;

	private BoolSetting italic;

	private BoolSetting italicComplex;

	private BoolSetting allCaps;

	private BoolSetting smallCaps;

	private BoolSetting strike;

	private BoolSetting doubleStrike;

	private BoolSetting outline;

	private BoolSetting shadow;

	private BoolSetting emboss;

	private BoolSetting imprint;

	private BoolSetting noProof;

	private BoolSetting usePgsuSettings;

	private BoolSetting vanish;

	private BoolSetting webHidden;

	private ColorProperty color;

	private PropertyProvider spacing;

	private ExtensionList characterScale;

	private ValueLabel kerning;

	private FontProperty fontSize;

	private ValueLabel complexFontSize;

	private ValueLabel fontSizeBi;

	private HighlightColorProperty highlight;

	private UnderlineFormat underline;

	private BorderProperty border;

	private ShadingPattern shading;

	private DescriptorProvider3 descriptor;

	private VerticalAlignProperty verticalAlign;

	private BoolSetting bidi;

	private BoolSetting complexScripts;

	private BoolSetting complexRightToLeft;
	private EastAsianLayoutProperty eastAsianLayout;

	private LanguageSettings languageSettings;

	private TextBorderProperty textBorder;

	private BoolSetting specVanish;

	private TextValue language;

	private ExtensionList latinLanguages;

	private WtextEffectValues textEffect = WtextEffectValues.NullValue;

	/// <summary>
	/// ushort.MaxValue means no style index has been set. A sprmCIstd entry replaces it, and
	/// ResolveToggle then prefers it over the caller's fallback index.
	/// </summary>
	private ushort styleIndex = ushort.MaxValue;

	private ExtensionList eastAsianLanguages;

	/// <summary>
	/// Cache of the style chain's modifier lists. It is built by the first toggle that needs it and
	/// reused by every later toggle on this instance, even if the index computed then would differ.
	/// It is null until built, or when the start index was 4095.
	/// </summary>
	private List<List<BlockItem>> styleSprms;

	public BoolSetting GetBold()
	{
		return bold;
	}

	public void SetBold(BoolSetting value)
	{
		bold = value;
	}

	public BoolSetting GetItalic()
	{
		return italic;
	}

	public void SetItalic(BoolSetting value)
	{
		italic = value;
	}

	public BoolSetting GetAllCaps()
	{
		return allCaps;
	}

	public void SetAllCaps(BoolSetting value)
	{
		allCaps = value;
	}

	public BoolSetting GetSmallCaps()
	{
		return smallCaps;
	}

	public void SetSmallCaps(BoolSetting value)
	{
		smallCaps = value;
	}

	public BoolSetting GetStrike()
	{
		return strike;
	}

	public void SetStrike(BoolSetting value)
	{
		strike = value;
	}

	public BoolSetting GetDoubleStrike()
	{
		return doubleStrike;
	}

	public void SetDoubleStrike(BoolSetting value)
	{
		doubleStrike = value;
	}

	public ColorProperty GetColor()
	{
		return color;
	}

	public void SetColor(ColorProperty value)
	{
		color = value;
	}

	public PropertyProvider GetSpacing()
	{
		return spacing;
	}

	public void SetSpacing(PropertyProvider value)
	{
		spacing = value;
	}

	public FontProperty GetFontSize()
	{
		return fontSize;
	}

	public void SetFontSize(FontProperty value)
	{
		fontSize = value;
	}

	public ValueLabel GetComplexFontSize()
	{
		return complexFontSize;
	}

	public void SetComplexFontSize(ValueLabel value)
	{
		complexFontSize = value;
	}

	public HighlightColorProperty GetHighlight()
	{
		return highlight;
	}

	public void SetHighlight(HighlightColorProperty value)
	{
		highlight = value;
	}

	public UnderlineFormat GetUnderline()
	{
		return underline;
	}

	public void SetUnderline(UnderlineFormat value)
	{
		underline = value;
	}

	public ShadingPattern GetShading()
	{
		return shading;
	}

	public void SetShading(ShadingPattern value)
	{
		shading = value;
	}

	public VerticalAlignProperty GetVerticalAlign()
	{
		return verticalAlign;
	}

	public void SetVerticalAlign(VerticalAlignProperty value)
	{
		verticalAlign = value;
	}

	public TextValue GetLanguage()
	{
		return language;
	}

	public void SetLanguage(TextValue value)
	{
		language = value;
	}

	/// <summary>
	/// Returns the languageSettings object that each ApplySprms call rebuilds; WriteRunProperties
	/// writes its LatinLanguage() value.
	/// </summary>
	public LanguageSettings GetFontFamily()
	{
		return languageSettings;
	}

	public void SetFontFamily(LanguageSettings value)
	{
		languageSettings = value;
	}

	public TextValue GetStyle()
	{
		return styleReference;
	}

	public void SetStyle(TextValue value)
	{
		styleReference = value;
	}

	public TextDirectionProperty GetTextDirection()
	{
		return textDirection;
	}

	public void SetTextDirection(TextDirectionProperty value)
	{
		textDirection = value;
	}

	/// <summary>
	/// Walks records forward from startIndex and gathers one modifier list per record, chosen by
	/// the record's fgiy() kind. Kinds 1, 2 and 3 reach their list through different wrapper types,
	/// kind 4 ends the walk, and any other kind adds nothing and moves on. The walk also ends after
	/// the last record or on any exception, returning what was gathered so far, which may be empty.
	/// </summary>
	private static List<List<BlockItem>> CollectStyleSprms(SerializedPackage package, int startIndex)
	{
		// 4095 means there is no starting record, so null is returned. styleSprms then stays null,
		// ResolveStyleToggle yields false, and the next toggle repeats this check.
		if (startIndex == 4095)
		{
			return null;
		}
		List<List<BlockItem>> list = new List<List<BlockItem>>();
		int index = startIndex;
		while (true)
		{
			try
			{
				FontFileRecord record = package.GetRecords()[index].elaa();
				udg table = record.GetGlyphTable();
				bool stop = false;
				switch (table.fgiy())
				{
				case 1:
					list.Add(((ContainerFile)table.fgja()).GetBody().fnhg().boxa());
					break;
				case 2:
					list.Add(((abna)table.fgja()).have().fnhg().boxa());
					break;
				case 3:
					list.Add(((yun)table.fgja()).ggsm().fnhg().boxa());
					break;
				case 4:
					stop = true;
					break;
				}
				// The pre-increment advances before the bounds test. With 5 records and index 4,
				// ++index gives 5 and the loop ends after the last record.
				if (stop || package.GetRecords().Count <= ++index)
				{
					break;
				}
			}
			catch (Exception)
			{
				// Any failure while reading a record ends the chain instead of propagating.
				break;
			}
		}
		return list;
	}

	/// <summary>
	/// Folds the style chain into one boolean, starting from false. In each gathered list, the
	/// first entry whose code equals the property's code has its first operand byte applied through
	/// ApplyToggle; lists without a match leave the value unchanged. Example: two lists carrying
	/// operands 129 and then 129 give false, then true, then false.
	/// </summary>
	private bool ResolveStyleToggle(BlockItem property)
	{
		bool flag = false;
		if (styleSprms != null)
		{
			foreach (List<BlockItem> item in styleSprms)
			{
				foreach (BlockItem current in item)
				{
					if (current.cidc().ezvn() == property.cidc().ezvn())
					{
						flag = ApplyToggle(flag, current.cide()[0]);
						// Only the first matching entry in each list counts; later duplicates in
						// the same list are ignored.
						break;
					}
				}
			}
		}
		return flag;
	}

	/// <summary>
	/// Operand 1 sets true, 128 keeps the incoming value and 129 inverts it. Every other byte, 0
	/// included, yields false.
	/// </summary>
	private static bool ApplyToggle(bool current, byte operand)
	{
		if (operand == 1)
		{
			return true;
		}
		if (operand == 128)
		{
			return current;
		}
		if (operand == 129)
		{
			return !current;
		}
		return false;
	}

	/// <summary>
	/// Always returns a new empty array.
	/// </summary>
	public NameValuePair2[] GetSheets()
	{
		return new NameValuePair2[0];
	}

	/// <summary>
	/// Turns a toggle modifier into a BoolSetting. Operands 0 and 1 are absolute and return at
	/// once. Any other operand is resolved against the style chain, which starts at styleIndex if
	/// set, else at styleSettingsrsid if it is below ushort.MaxValue, else at 0. The result is the
	/// chain's value for operand 128 and its negation for any other operand; for example, operand
	/// 129 over a chain resolving to true gives false.
	/// </summary>
	protected BoolSetting ResolveToggle(Document8 document, BlockItem property, bool isCharacter, ushort styleSettingsrsid)
	{
		switch (property.cide()[0])
		{
		case 0:
			return new BoolSetting(false);
		case 1:
			return new BoolSetting(true);
		}
		ushort num = 0;
		// A sprmCIstd earlier in the same list sets styleIndex, so its position relative to the
		// toggle entries changes which chain is read.
		if (styleIndex < ushort.MaxValue)
		{
			num = styleIndex;
		}
		else if (styleSettingsrsid < ushort.MaxValue)
		{
			num = styleSettingsrsid;
		}
		if (isCharacter)
		{
			// For character runs only, the start index is replaced by a value read from the font
			// header of the record at num.
			num = document.eaqa().GetRecords()[num].elaa().GetFontHeader().bydh().fhyd();
		}
		if (styleSprms == null)
		{
			styleSprms = CollectStyleSprms(document.eaqa(), num);
		}
		bool flag = ResolveStyleToggle(property);
		return new BoolSetting(property.cide()[0] == 128 ? flag : (!flag));
	}

	/// <summary>
	/// Applies one list of modifiers in list order, so a later entry for the same property replaces
	/// an earlier one. textDirection and languageSettings are recreated on every call. All other
	/// fields keep values from earlier calls unless an entry overwrites them. isCharacter and
	/// styleSettingsrsid are used only by ResolveToggle.
	/// </summary>
	internal void ApplySprms(Document8 document, List<BlockItem> sprms, bool isCharacter, ushort styleSettingsrsid)
	{
		textDirection = new TextDirectionProperty();
		languageSettings = new LanguageSettings();
		foreach (BlockItem sprm in sprms)
		{
			// The direction helper sees each entry first; the language helper sees it only if the
			// direction helper declines. An entry that either helper accepts never reaches the
			// switch below.
			if (textDirection.cphj(document, sprm) || languageSettings.ApplySprm(sprm))
			{
				continue;
			}
			// The code from cidc().ezvn() is cast to SprmCode; codes without a case are ignored.
			switch ((SprmCode)sprm.cidc().ezvn())
			{
			case SprmCode.sprmCFBold:
				bold = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFItalic:
				italic = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFCaps:
				allCaps = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFSmallCaps:
				smallCaps = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFStrike:
				strike = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFShadow:
				shadow = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFVanish:
				vanish = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFWebHidden:
				webHidden = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFSpecVanish:
				specVanish = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFOutline:
				outline = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFBoldBi:
				boldComplex = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFItalicBi:
				italicComplex = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFEmboss:
				emboss = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFImprint:
				imprint = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFBiDi:
				bidi = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFUsePgsuSettings:
				usePgsuSettings = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFNoProof:
				noProof = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCFComplexScripts:
				complexScripts = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCKul:
				// Underline is built from the raw first operand byte. WriteRunProperties later
				// checks its resolved kind against NullValue and None.
				underline = new UnderlineFormat(sprm.cide()[0]);
				break;
			case SprmCode.sprmCSfxText:
				// Operands above 6 leave textEffect unchanged, so it stays NullValue unless an
				// earlier entry set it.
				switch (sprm.cide()[0])
				{
				case 0:
					textEffect = WtextEffectValues.None;
					break;
				case 1:
					textEffect = WtextEffectValues.Lights;
					break;
				case 2:
					textEffect = WtextEffectValues.Blink_background;
					break;
				case 3:
					textEffect = WtextEffectValues.Sparkle;
					break;
				case 4:
					textEffect = WtextEffectValues.Ants_black;
					break;
				case 5:
					textEffect = WtextEffectValues.Ants_red;
					break;
				case 6:
					textEffect = WtextEffectValues.Shimmer;
					break;
				}
				break;
			// Both codes write the same field, so whichever comes later in the list wins. sprmCCv
			// below also writes color, using three operand bytes.
			case SprmCode.sprmCIco:
			case SprmCode.sprmCIcoBi:
				color = new ColorProperty(sprm.cide()[0]);
				break;
			case SprmCode.sprmCHighlight:
				// Operands 1 to 16 map to a named highlight; 0 or anything larger leaves highlight
				// as it was.
				switch (sprm.cide()[0])
				{
				case 1:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Black);
					break;
				case 2:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Blue);
					break;
				case 3:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Cyan);
					break;
				case 4:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Green);
					break;
				case 5:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Magenta);
					break;
				case 6:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Red);
					break;
				case 7:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Yellow);
					break;
				case 8:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.White);
					break;
				case 9:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Dark_blue);
					break;
				case 10:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Dark_cyan);
					break;
				case 11:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Dark_green);
					break;
				case 12:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Dark_magenta);
					break;
				case 13:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Dark_red);
					break;
				case 14:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Dark_yellow);
					break;
				case 15:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Dark_gray);
					break;
				case 16:
					highlight = new HighlightColorProperty(HighlightColorProperty.WhighlightColorValues.Light_gray);
					break;
				}
				break;
			case SprmCode.sprmCIss:
				// Operands 0, 1 and 2 select baseline, superscript and subscript; other values
				// leave verticalAlign unchanged.
				switch (sprm.cide()[0])
				{
				case 0:
					verticalAlign = new VerticalAlignProperty(VerticalAlignProperty.WverticalAlignRunType.Baseline);
					break;
				case 1:
					verticalAlign = new VerticalAlignProperty(VerticalAlignProperty.WverticalAlignRunType.Superscript);
					break;
				case 2:
					verticalAlign = new VerticalAlignProperty(VerticalAlignProperty.WverticalAlignRunType.Subscript);
					break;
				}
				break;
			case SprmCode.sprmCFDStrike:
				doubleStrike = ResolveToggle(document, sprm, isCharacter, styleSettingsrsid);
				break;
			case SprmCode.sprmCHpsKern:
				// The operand is read as a signed 16-bit value and then cast to uint, so a
				// negative value wraps; for example, -2 becomes 4294967294.
				kerning = new ValueLabel((uint)BitConverter.ToInt16(sprm.cide(), 0));
				break;
			case SprmCode.sprmCCharScale:
				characterScale = new ExtensionList(BitConverter.ToUInt16(sprm.cide(), 0));
				break;
			case SprmCode.sprmCShd80:
			case SprmCode.sprmCShd:
				shading = new ShadingPattern(sprm);
				break;
			case SprmCode.sprmCBrc80:
			case SprmCode.sprmCBrc:
				border = new BorderProperty(sprm);
				break;
			case SprmCode.sprmCHps:
				// This code fills complexFontSize, which WriteRunProperties divides by 2 before
				// formatting, so 24 gives 12.
				complexFontSize = new ValueLabel((uint)BitConverter.ToUInt16(sprm.cide(), 0));
				break;
			case SprmCode.sprmCIstd:
				// Sets styleIndex for toggles resolved after this entry in the same list, and
				// takes the style name from the record at that index.
				styleIndex = BitConverter.ToUInt16(sprm.cide(), 0);
				styleReference = new TextValue(ExportItem.fnar(document.eaqa().GetRecords()[BitConverter.ToInt16(sprm.cide(), 0)]));
				break;
			case SprmCode.sprmCHpsBi:
				fontSizeBi = new ValueLabel((uint)BitConverter.ToUInt16(sprm.cide(), 0));
				break;
			case SprmCode.sprmCDxaSpace:
				spacing = new PropertyProvider(BitConverter.ToInt16(sprm.cide(), 0));
				break;
			case SprmCode.sprmCCv:
				color = new ColorProperty(sprm.cide()[0], sprm.cide()[1], sprm.cide()[2]);
				break;
			}
		}
		// A helper for which ChildNode2.cbkj reports 0 is dropped to null, so WriteRunProperties
		// skips it.
		if (ChildNode2.cbkj(textDirection) == 0)
		{
			textDirection = null;
		}
		if (ChildNode2.cbkj(languageSettings) == 0)
		{
			languageSettings = null;
		}
	}

	/// <summary>
	/// Appends one attribute per set property, in a fixed order, with names and literal values from
	/// StringTable5; null properties are skipped. Each boolean toggle picks one of two looked-up
	/// values according to IsEnabled(). The direction, highlight, shading and vertical-align
	/// objects write themselves.
	/// </summary>
	internal void WriteRunProperties(ContentWriter element, DocumentContext3 nsManager)
	{
		if (GetBold() != null)
		{
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736871), GetBold().IsEnabled() ? StringTable5.Lookup(-844748619) : StringTable5.Lookup(-844725559)));
		}
		if (GetItalic() != null)
		{
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736771), GetItalic().IsEnabled() ? StringTable5.Lookup(-844748461) : StringTable5.Lookup(-844725559)));
		}
		if (GetAllCaps() != null)
		{
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844725540), GetAllCaps().IsEnabled() ? StringTable5.Lookup(-844725513) : StringTable5.Lookup(-844747028)));
		}
		if (GetSmallCaps() != null)
		{
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736884), GetSmallCaps().IsEnabled() ? StringTable5.Lookup(-844725625) : StringTable5.Lookup(-844725559)));
		}
		if (GetStrike() != null)
		{
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844738505), GetStrike().IsEnabled() ? StringTable5.Lookup(-844748507) : StringTable5.Lookup(-844747028)));
		}
		if (GetDoubleStrike() != null)
		{
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844738505), GetDoubleStrike().IsEnabled() ? StringTable5.Lookup(-844748507) : StringTable5.Lookup(-844747028)));
		}
		if (GetTextDirection() != null)
		{
			GetTextDirection().cphk(element, nsManager);
		}
		if (GetColor() != null)
		{
			// The color value is a looked-up prefix followed by the color object's own string
			// form.
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844749415), StringTable5.Lookup(-844751025) + GetColor().__n168f61d6d443b2d11432b7ee()));
		}
		if (GetSpacing() != null)
		{
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844738376), NumberFormatting.FormatWithSpace(GetSpacing().GetScaledValue())));
		}
		if (GetFontSize() != null)
		{
			// The stored size is divided by 2 before formatting, so a stored 21 gives 10.5.
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844725610), NumberFormatting.FormatFloat(GetFontSize().bczv() / 2f)));
		}
		if (GetComplexFontSize() != null)
		{
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736787), NumberFormatting.FormatWithSpace((float)GetComplexFontSize().GetValue() / 2f)));
		}
		if (GetHighlight() != null)
		{
			GetHighlight().WriteHighlight(element);
		}
		// NullValue writes nothing; None gets one looked-up value and every other underline kind
		// gets the other.
		if (GetUnderline() != null && GetUnderline().GetUnderline() != UnderlineFormat.WunderlineValues.NullValue)
		{
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844738505), (GetUnderline().GetUnderline() == UnderlineFormat.WunderlineValues.None) ? StringTable5.Lookup(-844747028) : StringTable5.Lookup(-844748523)));
		}
		if (GetShading() != null)
		{
			GetShading().WriteShading(element);
		}
		if (GetVerticalAlign() != null)
		{
			GetVerticalAlign().fypb(element);
		}
		if (GetFontFamily() != null)
		{
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844725599), GetFontFamily().LatinLanguage()));
		}
		if (GetLanguage() != null)
		{
			// The language text passes through nsManager's converter before it is written.
			element.bmmb(new XmlAttribute2(StringTable5.Lookup(-844736801), nsManager.cpfz().bknh(GetLanguage().GetText())));
		}
	}

	/// <summary>
	/// Builds a fixed, ordered list of 42 name/value pairs, with names from StringTable5; fields
	/// left null are still listed. textEffect is first passed to NameValuePair2.fbvs along with its
	/// enum type, whose members carry Description text.
	/// </summary>
	public ChildNode2[] GetRules()
	{
		List<ChildNode2> list = new List<ChildNode2>();
		list.Add(new ChildNode2(StringTable5.Lookup(-844723129), styleReference));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723126), textDirection));
		list.Add(new ChildNode2(StringTable5.Lookup(-844752831), bold));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723107), boldComplex));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723101), italic));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723093), italicComplex));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723087), allCaps));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723194), smallCaps));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723178), strike));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723175), doubleStrike));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723157), outline));
		list.Add(new ChildNode2(StringTable5.Lookup(-844726974), shadow));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723139), emboss));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723008), imprint));
		list.Add(new ChildNode2(StringTable5.Lookup(-844722990), noProof));
		list.Add(new ChildNode2(StringTable5.Lookup(-844724363), usePgsuSettings));
		list.Add(new ChildNode2(StringTable5.Lookup(-844722972), vanish));
		list.Add(new ChildNode2(StringTable5.Lookup(-844722953), webHidden));
		list.Add(new ChildNode2(StringTable5.Lookup(-844749415), color));
		list.Add(new ChildNode2(StringTable5.Lookup(-844724476), spacing));
		list.Add(new ChildNode2(StringTable5.Lookup(-844726934), characterScale));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723065), kerning));
		list.Add(new ChildNode2(StringTable5.Lookup(-844738537), fontSize));
		list.Add(new ChildNode2(StringTable5.Lookup(-844727113), complexFontSize));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723060), fontSizeBi));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723055), highlight));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723039), underline));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723031), NameValuePair2.fbvs<WtextEffectValues>(textEffect)));
		list.Add(new ChildNode2(StringTable5.Lookup(-844723012), border));
		list.Add(new ChildNode2(StringTable5.Lookup(-844724543), shading));
		list.Add(new ChildNode2(StringTable5.Lookup(-844722878), descriptor));
		list.Add(new ChildNode2(StringTable5.Lookup(-844722860), verticalAlign));
		list.Add(new ChildNode2(StringTable5.Lookup(-844722844), bidi));
		list.Add(new ChildNode2(StringTable5.Lookup(-844726787), complexScripts));
		list.Add(new ChildNode2(StringTable5.Lookup(-844740187), complexRightToLeft));
		list.Add(new ChildNode2(StringTable5.Lookup(-844725259), eastAsianLayout));
		list.Add(new ChildNode2(StringTable5.Lookup(-844722838), languageSettings));
		list.Add(new ChildNode2(StringTable5.Lookup(-844722817), textBorder));
		list.Add(new ChildNode2(StringTable5.Lookup(-844722931), specVanish));
		list.Add(new ChildNode2(StringTable5.Lookup(-844722916), language));
		// Each of the two language lists gets an extra looked-up string set on its ChildNode2
		// before it is added.
		ChildNode2 item = new ChildNode2(StringTable5.Lookup(-844725679), latinLanguages);
		item.__nb3ef3bf82b2afbeb048b2845(StringTable5.Lookup(-844730346));
		list.Add(item);
		item = new ChildNode2(StringTable5.Lookup(-844727553), eastAsianLanguages);
		item.__nb3ef3bf82b2afbeb048b2845(StringTable5.Lookup(-844727575));
		list.Add(item);
		return list.ToArray();
	}
}
