/*
 * Collects the properties of one font element and tracks which were assigned: most setters record
 * a bit in SetFlag, but Lang, AltLang, IndexInFonts and Charset record none. ApplyDataFont fills
 * gaps from a lower-priority DataFont, mostly copying only what this instance has not set. The
 * values then go to a Font through SetDataToCellsFont, which skips properties the Font already
 * marks as modified, or through SetTxFont, which overwrites them. DataFontScheme keeps three
 * typeface strings and a script map.
 */
using System;
using System.Collections;
using Aspose.Cells.Drawing.Texts;
using Aspose.Cells.Format;

namespace Aspose.Cells.OpenXML
{
    internal class DataFont
	{
		internal bool IsEmpty = false;

        private string m_Scheme;
		internal string  Scheme
		{
			get{return m_Scheme;}
			set
			{
				m_Scheme = value;
                SetFlag.SetFlag(DataFontSetFlagEnum.FontScheme);
			}
		}

		private bool m_IsItalic = false;
		internal bool IsItalic	
		{
			get{return m_IsItalic;}
			set
			{
				m_IsItalic = value;
                SetFlag.SetFlag(DataFontSetFlagEnum.FontItalic);
			}
		}

		private bool m_IsBold = false;
		internal bool IsBold	
		{
			get{return m_IsBold;}
			set
			{
				m_IsBold = value;
                SetFlag.SetFlag(DataFontSetFlagEnum.FontBold);
			}
		}

		private FontUnderlineType m_UnderLineType =  FontUnderlineType.None;
		internal FontUnderlineType UnderLineType
		{
			get{return m_UnderLineType;}
			set
			{
				m_UnderLineType = value;
                SetFlag.SetFlag(DataFontSetFlagEnum.FontUnderLine);
			}
		}

        private string m_Lang = null;
		/// <summary>
		/// Lang and AltLang record no flag, so their consumers test them for null or empty instead.
		/// </summary>
		internal string Lang
		{
			get
			{
				return m_Lang;
			}
			set
			{
				m_Lang = value;
			}
		}

		private int m_BaseLine = 0;
		internal int BaseLine
		{
			get
			{
				return m_BaseLine;
			}
			set
			{
				m_BaseLine = value;
                SetFlag.SetFlag(DataFontSetFlagEnum.FontBaseline);
			}
		}

		private string m_AltLang = null;
		internal string AltLang
		{
			get{return m_AltLang;}
			set
			{
				m_AltLang = value;
			}
		}

		/// <summary>
		/// -1 means no size was given; both writer methods skip the size while it is -1.
		/// </summary>
		private double m_Size = -1;
		internal double Size
		{
			get
			{
				if(m_Size == -1)
				{
					return -1;
				}
				else
				{
					return m_Size;
				}
			}
			set
			{
				m_Size = value;
                SetFlag.SetFlag(DataFontSetFlagEnum.FontSize);
			}
		}

		/// <summary>
		/// -1 means no family; before writing, the value goes through Convert.ToByte, which throws
		/// OverflowException outside 0 to 255.
		/// </summary>
		private int m_Family = -1;
		internal int Family
		{
			get{return m_Family;}
			set
			{
				m_Family = value;
                SetFlag.SetFlag(DataFontSetFlagEnum.FontFamily);
			}
		}

		private string m_Name = null;
		internal string Name
		{
			get{return m_Name;} 
			set 
			{
				// Assigning that one literal is ignored, so the old name and the FontName bit stay
				// as they were; any other value, null included, is stored and flagged.
				switch(value)
				{
					case "(使用中文字体)":
						break;
					default:
						m_Name = value;
                        SetFlag.SetFlag(DataFontSetFlagEnum.FontName);
						break;
				}
			}
		}

		/// <summary>
		/// Starts as a new InternalColor rather than null, so ApplyDataFont and the writers can
		/// read IsNoFill without a check.
		/// </summary>
		private InternalColor m_ColorInfo = new InternalColor(false);
		internal InternalColor ColorInfo
		{
			get{return m_ColorInfo;}
			set
			{
				m_ColorInfo = value;
                SetFlag.SetFlag(DataFontSetFlagEnum.FontColor);
			}
		}

		private int m_IndexInFonts = -1;
		internal int IndexInFonts
		{
			get{return m_IndexInFonts;}
			set
			{
				m_IndexInFonts = value;
			}
		}

		/// <summary>
		/// -1 means no charset; because the setter records no flag, SetDataToCellsFont applies it
		/// whenever it is not -1.
		/// </summary>
		private int m_charset = -1;
		internal int Charset
		{
			get{return m_charset;}
			set
			{
				m_charset = value;
			}
		}

		private bool m_IsStrikeout = false;

		/// <summary>
		/// Single and double strikethrough exclude each other: setting one to true clears the
		/// other, while setting it to false leaves the other alone. Both share the FontStrike bit.
		/// </summary>
		internal bool IsStrikeout
		{
			get
			{
				return m_IsStrikeout;
			}
			set
			{
				m_IsStrikeout = value;
				if (m_IsStrikeout)
				{
					m_IsDoubleStrikethrough = false;
				}
                SetFlag.SetFlag(DataFontSetFlagEnum.FontStrike);
			}
		}

		private bool m_IsDoubleStrikethrough = false;
		internal bool IsDoubleStrikethrough
		{
			get { return m_IsDoubleStrikethrough; }
			set
			{
				m_IsDoubleStrikethrough = value;
				if (m_IsDoubleStrikethrough)
				{
					m_IsStrikeout = false;
				}
                SetFlag.SetFlag(DataFontSetFlagEnum.FontStrike);
			}
		}

		private bool m_IsSubscript = false;
		/// <summary>
		/// Subscript and superscript clear each other when set true but record separate bits, so
		/// both bits can be set while at most one value is true.
		/// </summary>
		internal bool IsSubscript
		{
			get
			{
				return m_IsSubscript;
			}
			set
			{
				m_IsSubscript = value;
				if (m_IsSubscript) 
				{
					m_IsSuperscript = false;
				}
                SetFlag.SetFlag(DataFontSetFlagEnum.FontSubscript);
			}
		}

		private bool m_IsSuperscript = false;
		internal bool IsSuperscript
		{
			get
			{
				return m_IsSuperscript;
			}
			set
			{
				m_IsSuperscript = value;
				if (m_IsSuperscript)
				{
					m_IsSubscript = false;
				}
                SetFlag.SetFlag(DataFontSetFlagEnum.FontSuperscript);
			}
		}

		private bool m_IsEqualizeCharacterHeight = false;
		public bool IsEqualizeCharacterHeight 
		{
			get { return m_IsEqualizeCharacterHeight; }
			set
			{
				m_IsEqualizeCharacterHeight = value;
                SetFlag.SetFlag(DataFontSetFlagEnum.FontEqualizeCharacterHeight);
			}
		}

		private bool m_IsSmallCap = false;
		/// <summary>
		/// Small caps and all caps clear each other when set true and share the FontCap bit.
		/// </summary>
		internal bool IsSmallCap
		{
			get
			{
				return m_IsSmallCap;
			}
			set
			{
				m_IsSmallCap = value;
				if (m_IsSmallCap)
				{
					m_IsAllCap = false;
				}
                SetFlag.SetFlag(DataFontSetFlagEnum.FontCap);
			}
		}

		private bool m_IsAllCap = false;

		internal bool IsAllCap
		{
			get
			{
				return m_IsAllCap;
			}
			set
			{
				m_IsAllCap = value;
				if (m_IsAllCap)
				{
					m_IsSmallCap = false;
				}
                SetFlag.SetFlag(DataFontSetFlagEnum.FontCap);
			}
		}

		private int m_Spacing = 0;

		internal int Spacing
		{
			get
			{
				return m_Spacing;
			}
			set
			{
				m_Spacing = value;
                SetFlag.SetFlag(DataFontSetFlagEnum.FontSpacing);
			}
		}

		private int m_kern = 0;
		internal int Kern
		{
			get { return m_kern; }
			set
			{
				m_kern = value;
                SetFlag.SetFlag(DataFontSetFlagEnum.FontKern);
			}
		}

		/// <summary>
		/// Created on first read of Typefaces; SetDataToCellsFont tests this field, so merely
		/// reading the property makes the typeface list get copied to the target.
		/// </summary>
		internal TextTypefaceCollection _typefaces=null;
		internal TextTypefaceCollection Typefaces
		{
			get 
			{
				if(_typefaces == null)
				{
					_typefaces = new TextTypefaceCollection();
				}
				return _typefaces;
			}            
		}

		/// <summary>
		/// Bits are only ever added, so once a property is assigned it counts as set for the
		/// object's life, even if it was assigned its default.
		/// </summary>
		internal DataFontSetFlag SetFlag = new DataFontSetFlag();
		/// <summary>
		/// Held by reference: ApplyDataFont takes the source's reference, and SetDataToCellsFont
		/// assigns it as the outline style of a TextOptions font.
		/// </summary>
		internal Aspose.Cells.Drawing.LineFormat lineFormat = null;
				
		/// <summary>
		/// Merges in df as a lower-priority source. Most properties are copied only when df has
		/// their bit and this instance does not. Equalize height, caps, kerning, spacing, a
		/// non-empty language and a non-null lineFormat are taken whenever df has them, overriding
		/// local values. A null df, or a local colour marked no-fill, leaves everything unchanged.
		/// </summary>
		internal void ApplyDataFont(DataFont df, double FontHeightScale)
		{
			if (df == null)
			{
				return;
			}
			if (ColorInfo.IsNoFill) //不设置,保持No fill.
			{
				return;
			}
			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontBaseline)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontBaseline)))
			{
				BaseLine = df.BaseLine;
			}
			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontColor)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontColor)))
			{
				// The colour is copied into the existing object instead of going through the
				// setter, so the bit has to be set by hand.
				ColorInfo.InnerCopy(df.ColorInfo);
				SetFlag.SetFlag(DataFontSetFlagEnum.FontColor);
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontFamily)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontFamily)))
			{
				Family = df.Family;
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontBold)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontBold)))
			{
				IsBold = df.IsBold;
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontItalic)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontItalic)))
			{
				IsItalic = df.IsItalic;
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontUnderLine)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontUnderLine)))
			{
				UnderLineType = df.UnderLineType;
			}

			// IsStrikeout is applied before IsDoubleStrikethrough, so a source with a double
			// strike ends with strikeout false.
			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontStrike)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontStrike)))
			{
				IsStrikeout = df.IsStrikeout;
				IsDoubleStrikethrough = df.IsDoubleStrikethrough;
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontStrike)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontStrike)))
			{
				IsStrikeout = df.IsStrikeout;
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSubscript)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSubscript)))
			{
				IsSubscript = df.IsSubscript;
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSuperscript)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSuperscript)))
			{
				IsSuperscript = df.IsSuperscript;
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontEqualizeCharacterHeight)))
			{
				IsEqualizeCharacterHeight = df.IsEqualizeCharacterHeight;
			}
			
			// Small caps are set before all caps: if df has all caps, the second setter clears
			// small caps, and if df has small caps, setting all caps to false keeps it.
			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontCap)))
			{
				IsSmallCap = df.IsSmallCap;
				IsAllCap = df.IsAllCap;
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontName)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontName)))
			{
				this.Name = df.Name;
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSize)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSize)))
			{
				// The inherited size is scaled, so a source size of 11 with FontHeightScale 2
				// becomes 22; a size set on this instance is left unscaled here.
				Size = df.Size * FontHeightScale;
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontScheme)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontScheme)))
			{
				Scheme = df.Scheme;
			}

			if ((df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSpacing)) && (!SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSpacing)))
			{
				Spacing = df.Spacing;
			}

			if (df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSpacing))
			{
				Spacing = df.Spacing;
			}

			if (df.SetFlag.IsFlagSet(DataFontSetFlagEnum.FontKern))
			{
				Kern = df.Kern;
			}

			if (!string.IsNullOrEmpty(df.m_Lang))
			{
				m_Lang = df.m_Lang;
			}

			if (df.lineFormat != null)
			{
                lineFormat = df.lineFormat;
			}
		}
				
		//给单元格设置字体的相关信息
		internal void SetDataToCellsFontForCondFmt(Style style)
		{
			Font font = style.Font;
			if (font == null)
			{
				return;
			}

			SetDataToCellsFont(font);
		}
               
		/// <summary>
		/// Writes flagged values into f and skips each property that f already reports as modified,
		/// so values set directly on the Font win. No-fill, Scheme, caps and equalized height are
		/// applied without that check.
		/// </summary>
		internal void SetDataToCellsFont(Font f)
		{
			if (f == null)
			{
				return;
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontColor) && !f.IsModified(StyleModifyFlag.FontColor)) //凡是默认的情况都需要覆盖
			{
				f.InnerCopyColor(ColorInfo);
				f.SetStyleFlag(StyleModifyFlag.FontColor);
			}

			// No-fill is pushed even when the colour copy was skipped because f had a modified
			// colour.
			if (ColorInfo.IsNoFill)
			{
				f.InternalColor.IsNoFill = ColorInfo.IsNoFill;
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontBold) && !f.IsModified(StyleModifyFlag.FontWeight)) //凡是默认的情况都需要覆盖
			{
				f.IsBold = IsBold;
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontItalic) && !f.IsModified(StyleModifyFlag.FontItalic)) //凡是默认的情况都需要覆盖
			{
				f.IsItalic = IsItalic;
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontUnderLine) && !f.IsModified(StyleModifyFlag.FontUnderline)) //凡是默认的情况都需要覆盖
			{
				f.Underline = UnderLineType;
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontStrike) && !f.IsModified(StyleModifyFlag.FontStrike)) //凡是默认的情况都需要覆盖
			{
				// Double strike takes priority over single; with neither set, StrikeType is reset
				// to None.
				if (IsDoubleStrikethrough)
				{
					f.StrikeType = TextStrikeType.Double;
				}
				else if (IsStrikeout)
				{
					f.IsStrikeout = IsStrikeout;
				}
				else
				{
					f.StrikeType = TextStrikeType.None;
				}
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSubscript) && !f.IsModified(StyleModifyFlag.FontScript)) //凡是默认的情况都需要覆盖
			{
				f.IsSubscript = IsSubscript;
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSuperscript) && !f.IsModified(StyleModifyFlag.FontScript)) //凡是默认的情况都需要覆盖
			{
				f.IsSuperscript = IsSuperscript;
			}

			if (this.Name != null && SetFlag.IsFlagSet(DataFontSetFlagEnum.FontName) && !f.IsModified(StyleModifyFlag.FontName)) //凡是默认的情况都需要覆盖
			{
				// For fonts that are not TextOptions, the name is applied unless it contains
				// "+mn-", and the listed face names also force bold or italic on f.
				if (!(f is TextOptions))
				{
					//修改这个，接受从theme中获得东亚字体的值
					if (-1 == this.Name.IndexOf("+mn-"))
					{
						f.SetInternalName(this.Name, false, FontSchemeType.None);
					}
					switch (this.Name)
					{
						case "Berlin Sans FB Demi":
						case "Aharoni":	//一种名为Bold的非英文字体
							f.IsBold = true;
							break;
						case "Monotype Corsiva":
							f.IsItalic = true;
							break;
					}
				}
				else
				{
					// TextOptions fonts take the name here only when it is exactly Wingdings.
					if (this.Name == "Wingdings")
					{
						f.SetInternalName(this.Name, false, FontSchemeType.None);
					}
				}
			}

			//以上对字体赋值都需要与2007的一致，否则在提取图形的时候可能会与HTML版本结果不一致。
			if (Family != -1 && SetFlag.IsFlagSet(DataFontSetFlagEnum.FontFamily) && !f.IsModified(StyleModifyFlag.FontFamily)) //凡是默认的情况都需要覆盖
			{
				f.Family = Convert.ToByte(Family);
			}
			if (Charset != -1 && !f.IsModified(StyleModifyFlag.FontCharset)) //凡是默认的情况都需要覆盖
			{
				f.Charset = Charset;
			}

			if (Size != -1 && SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSize) && !f.IsModified(StyleModifyFlag.FontSize)) //凡是默认的情况都需要覆盖
			{
				f.DoubleSize = Size;
			}

			if (Scheme != null)
			{
				f.Scheme = Scheme;
			}

			// A baseline of 0 counts as unset and is not written, so an explicit 0 cannot reset
			// f's baseline here.
			if (BaseLine != 0 && SetFlag.IsFlagSet(DataFontSetFlagEnum.FontBaseline) && !f.IsModified(StyleModifyFlag.FontScript)) //凡是默认的情况都需要覆盖
			{
				f.BaseLine = BaseLine;
			}

			if ((SetFlag.IsFlagSet(DataFontSetFlagEnum.FontEqualizeCharacterHeight)))
			{
				f.IsNormalizeHeights = IsEqualizeCharacterHeight;
			}
			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontCap))
			{
				// All caps wins over small caps; with neither set, CapsType is reset to None.
				if (IsAllCap)
				{
					f.CapsType = TextCapsType.All;
				}
				else if (IsSmallCap)
				{
					f.CapsType = TextCapsType.Small;
				}
				else
				{
					f.CapsType = TextCapsType.None;
				}
			}

			if (f is TextOptions)
			{
				TextOptions tfont = (TextOptions)f;

				if (!string.IsNullOrEmpty(Lang))
				{
					tfont.InnerLanguage = LangCode.GetLangCode(Lang);
				}
				if (!string.IsNullOrEmpty(AltLang))
				{
					tfont.InnerAlternativeLanguage = LangCode.GetLangCode(AltLang);
				}
				// For Wingdings, existing typefaces are kept unless the first has a different
				// name; any other name clears the list, and then _typefaces is copied in. Spacing
				// and kerning are written only inside this branch, so they need a non-null
				// _typefaces.
				if (_typefaces != null)
				{
					if (this.Name == "Wingdings")
					{
						if (tfont.Typefaces.Count > 0)
						{
							TextTypeface tf = tfont.Typefaces[0];
							if (tf != null && tf.Name != this.Name)
							{
								tfont.Typefaces.Clear();
							}
						}
					}
					else
					{
						tfont.Typefaces.Clear();
					}
					tfont.Typefaces.Copy(_typefaces);

					if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSpacing))
					{
						tfont.SpacingPercentage = Spacing;
					}

					if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontKern))
					{
						tfont.KerningPercentage = Kern;
					}
				}

                if (lineFormat != null)
                {
                    tfont.InnnerFormat.m_OutlineStyle = lineFormat;
                }
			}
		}

		/// <summary>
		/// Writes every flagged value into f whatever f marks as modified. Unlike
		/// SetDataToCellsFont, it skips Charset, no-fill, AltLang, typefaces and the line format.
		/// </summary>
		internal void SetTxFont(Font f)
		{
			if (f == null)
			{
				return;
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontColor)) //凡是默认的情况都需要覆盖
			{
				f.InnerCopyColor(ColorInfo);
				f.SetStyleFlag(StyleModifyFlag.FontColor);
			}

			if (Family != -1 && SetFlag.IsFlagSet(DataFontSetFlagEnum.FontFamily)) //凡是默认的情况都需要覆盖
			{
				f.Family = Convert.ToByte(Family);
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontBold)) //凡是默认的情况都需要覆盖
			{
				f.IsBold = IsBold;
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontItalic)) //凡是默认的情况都需要覆盖
			{
				f.IsItalic = IsItalic;
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontUnderLine)) //凡是默认的情况都需要覆盖
			{
				f.Underline = UnderLineType;
			}

			// IsStrikeout is written first, and StrikeType then becomes Double only when double
			// strike is on; a flagged false double strike does not reset StrikeType.
			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontStrike)) //凡是默认的情况都需要覆盖
			{
				f.IsStrikeout = IsStrikeout;
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontStrike)) //凡是默认的情况都需要覆盖
			{
				if (IsDoubleStrikethrough)
				{
					f.StrikeType = TextStrikeType.Double;
				}
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSubscript)) //凡是默认的情况都需要覆盖
			{
				f.IsSubscript = IsSubscript;
			}

			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSuperscript)) //凡是默认的情况都需要覆盖
			{
				f.IsSuperscript = IsSuperscript;
			}

			if (this.Name != null && SetFlag.IsFlagSet(DataFontSetFlagEnum.FontName)) //后面一个条件不成立，因为设置图形上的字体没有其他低优先级的地方可设置
			{
				f.SetInternalName(this.Name, false, FontSchemeType.None);
				switch (this.Name)
				{
					case "Berlin Sans FB Demi":
					case "Aharoni"://一种名为Bold的非英文字体
						f.IsBold = true;
						break;
					case "Monotype Corsiva":
						f.IsItalic = true;
						break;
				}
			}

			//对字体赋值都需要与2007的一致，否则在提取图形的时候可能会与HTML版本结果不一致。
			if (Size != -1 && SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSize)) //凡是默认的情况都需要覆盖
			{
				f.DoubleSize = Size;
			}

			if (Scheme != null)
			{
				f.Scheme = Scheme;
			}
			if (BaseLine != 0 && SetFlag.IsFlagSet(DataFontSetFlagEnum.FontBaseline)) //凡是默认的情况都需要覆盖
			{
				f.BaseLine = BaseLine;
			}
			if ((SetFlag.IsFlagSet(DataFontSetFlagEnum.FontEqualizeCharacterHeight)))
			{
				f.IsNormalizeHeights = IsEqualizeCharacterHeight;
			}
			if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontCap))
			{
				if (IsAllCap)
				{
					f.CapsType = TextCapsType.All;
				}
				else if (IsSmallCap)
				{
					f.CapsType = TextCapsType.Small;
				}
				else
				{
					f.CapsType = TextCapsType.None;
				}
			}
			// Spacing, kerning and language are written only for shape fonts, which are cast to
			// TextOptions; the language is passed on when not null, even if it is empty.
			if (f.IsShapeFont)
			{
				TextOptions tfont = (TextOptions)f;
				if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontSpacing))
				{
					tfont.SpacingPercentage = Spacing;
				}

				if (SetFlag.IsFlagSet(DataFontSetFlagEnum.FontKern))
				{
					tfont.KerningPercentage = Kern;
				}
								
				if (m_Lang != null)
				{
					tfont.InnerLanguage = LangCode.GetLangCode(m_Lang);
				}
			}
		}

		/// <summary>
		/// True when none of the bits in DataFontSetFlagEnum.All has been recorded.
		/// </summary>
		internal bool IsNeverSet()
		{
			return !SetFlag.IsFlagSet(DataFontSetFlagEnum.All);
		}
	}
    /// <summary>
    /// Copy shares the source's Hashtable reference instead of duplicating it, so later edits to
    /// the map show in both objects.
    /// </summary>
    internal class DataFontScheme
    {
        internal string _latin = null;
        internal string _ea = null;
        internal string _cs = null;        
        internal Hashtable _fontScriptMap = new Hashtable(29);
        internal void Copy(DataFontScheme source)
        {
            _latin = source._latin;
            _ea = source._ea;
            _cs = source._cs;
            _fontScriptMap = source._fontScriptMap;
        }        
    }
}
