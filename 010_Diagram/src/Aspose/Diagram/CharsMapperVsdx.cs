/*
 * Reads the character-formatting rows of a shape's text from XML into a CharCollection, one Char
 * per cp element keyed by its IX. NewChar picks the current Char, and each property handler writes
 * one cell of it, mostly through TextHandler. Enum cells are cast from the V attribute. Font cells
 * are matched against the diagram's font table to get an ID, and the diagram is held only for that
 * lookup.
 */
using Aspose.Diagram;

namespace Aspose.Diagram
{
	internal class CharsMapperVsdx : SectionSaxReader
	{
		private CharCollection m_Chars;
		/// <summary>
		/// The row that all property handlers write to. NewChar sets it, so it stays null until a
		/// cp element has been handled.
		/// </summary>
		private  Char m_Char;
		private Diagram m_diagram;

		public CharsMapperVsdx (SaxNode parentNode, Diagram diagram, CharCollection chars, XmlHelper xmlHelper) : base(parentNode, xmlHelper)
		{
			m_diagram = diagram;
			m_Chars = chars;
			FillKeyFunc ();
		}


		/// <summary>
		/// Each path is paired with a handler name given as a string, which must match a method
		/// below.
		/// </summary>
		protected void FillKeyFunc()
		{
			// Set Char Key Functions
			base.GetKeyFunctions ().Add ("Text/cp", new ActionDelegate[] { new ActionDelegate (this, "NewChar") });

			base.GetKeyFunctions ().Add ("Text/cp/Font", new ActionDelegate[] { new ActionDelegate (this, "LoadFont") });

			base.GetKeyFunctions ().Add ("Text/cp/Color", new ActionDelegate[] { new ActionDelegate (this, "LoadColor") });

			base.GetKeyFunctions ().Add ("Text/cp/Style", new ActionDelegate[] { new ActionDelegate (this, "LoadStyle") });

			base.GetKeyFunctions ().Add ("Text/cp/Case", new ActionDelegate[] { new ActionDelegate (this, "LoadCase") });

			base.GetKeyFunctions ().Add ("Text/cp/Pos", new ActionDelegate[] { new ActionDelegate (this, "LoadPos") });

			base.GetKeyFunctions ().Add ("Text/cp/FontScale", new ActionDelegate[] { new ActionDelegate (this, "LoadFontScale") });

			base.GetKeyFunctions ().Add ("Text/cp/Locale", new ActionDelegate[] { new ActionDelegate (this, "LoadLocale") });

			base.GetKeyFunctions ().Add ("Text/cp/Size", new ActionDelegate[] { new ActionDelegate (this, "LoadSize") });

			base.GetKeyFunctions ().Add ("Text/cp/DblUnderline", new ActionDelegate[] { new ActionDelegate (this, "LoadDblUnderline") });

			base.GetKeyFunctions ().Add ("Text/cp/Overline", new ActionDelegate[] { new ActionDelegate (this, "LoadOverline") });

			base.GetKeyFunctions ().Add ("Text/cp/Strikethru", new ActionDelegate[] { new ActionDelegate (this, "LoadStrikethru") });

			base.GetKeyFunctions ().Add ("Text/cp/Highlight", new ActionDelegate[] { new ActionDelegate (this, "LoadHighlight") });

			base.GetKeyFunctions ().Add ("Text/cp/Perpendicular", new ActionDelegate[] { new ActionDelegate (this, "LoadPerpendicular") });

			base.GetKeyFunctions ().Add ("Text/cp/DoubleStrikethrough", new ActionDelegate[] { new ActionDelegate (this, "LoadDoubleStrikethrough") });

			base.GetKeyFunctions ().Add ("Text/cp/RTLText", new ActionDelegate[] { new ActionDelegate (this, "LoadRTLText") });

			base.GetKeyFunctions ().Add ("Text/cp/UseVertical", new ActionDelegate[] { new ActionDelegate (this, "LoadUseVertical") });

			base.GetKeyFunctions ().Add ("Text/cp/Letterspace", new ActionDelegate[] { new ActionDelegate (this, "LoadLetterspace") });

			base.GetKeyFunctions ().Add ("Text/cp/ColorTrans", new ActionDelegate[] { new ActionDelegate (this, "LoadColorTrans") });

			base.GetKeyFunctions ().Add ("Text/cp/AsianFont", new ActionDelegate[] { new ActionDelegate (this, "LoadAsianFont") });

			base.GetKeyFunctions ().Add ("Text/cp/ComplexScriptFont", new ActionDelegate[] { new ActionDelegate (this, "LoadComplexScriptFont") });

			base.GetKeyFunctions ().Add ("Text/cp/LocalizeFont", new ActionDelegate[] { new ActionDelegate (this, "LoadLocalizeFont") });

			base.GetKeyFunctions ().Add ("Text/cp/ComplexScriptSize", new ActionDelegate[] { new ActionDelegate (this, "LoadComplexScriptSize") });

			base.GetKeyFunctions ().Add ("Text/cp/LangID", new ActionDelegate[] { new ActionDelegate (this, "LoadLangID") });
		}

		public void NewChar()
		{
			// A missing IX attribute yields int.MinValue, which is then used as the key like any
			// other index.
			int iX = this.XmlHelper.ReadAttributeValue ("IX", int.MinValue);
			// A repeated IX reuses the existing Char, so later cells overwrite earlier ones
			// instead of adding a second row.
			if (m_Chars.IsExist (iX))
			{
				m_Char = m_Chars [iX];
			}
			else
			{
				m_Char = new Char (Document);
				m_Char.IX = iX;
				m_Chars.Add (m_Char);
			}
		}

		public void LoadFont()
		{
			StrValue fontName;
			fontName = new StrValue(string.Empty);

			// TextHandler runs twice on the same element. The first call fills the cell's Ufe, and
			// the second fills a scratch StrValue that captures the font name text.
			this.TextHandler (m_Char.Font.Ufe);

			this.TextHandler (fontName);

			Font font = null;
			// An empty name skips the lookup, and an unknown name returns no font. In both cases
			// the Font value already on the Char is kept.
			if (fontName.Value.Length > 0)
			{
				font = m_diagram.Fonts.GetFontByName (fontName.Value);
			}
			// For example, if the name resolves to a font whose ID is 5, Font.Value becomes 5.
			m_Char.Font.Value = (font != null) ? font.ID : m_Char.Font.Value;

			// The raw name is stored even when no matching font was found.
			m_Char.FontName = fontName;
		}
		public void LoadColor()
		{
			this.TextHandler (m_Char.Color);
		}
		public void LoadStyle()
		{
			this.TextHandler (m_Char.Style.Ufe);
			// V is read as an int and cast to the enum; without V, the cast value is int.MinValue.
			m_Char.Style.Value = (StyleValue)XmlHelper.ReadAttributeValue("V", int.MinValue);
		}
		public void LoadCase()
		{
			this.TextHandler (m_Char.Case.Ufe);
			m_Char.Case.Value = (CaseValue)XmlHelper.ReadAttributeValue("V", int.MinValue);
		}
		public void LoadPos()
		{
			this.TextHandler (m_Char.Pos.Ufe);
			m_Char.Pos.Value = (PosValue)XmlHelper.ReadAttributeValue("V", int.MinValue);
		}
		public void LoadFontScale()
		{
			this.TextHandler (m_Char.FontScale);
		}
		public void LoadLocale()
		{
			this.TextHandler (m_Char.Locale);
		}
		public void LoadSize()
		{
			this.TextHandler (m_Char.Size);
		}
		public void LoadDblUnderline()
		{
			this.TextHandler (m_Char.DblUnderline);
		}
		public void LoadOverline()
		{
			this.TextHandler (m_Char.Overline);
		}
		public void LoadStrikethru()
		{
			this.TextHandler (m_Char.Strikethru);
		}
		public void LoadHighlight()
		{
			this.TextHandler (m_Char.Highlight);
		}
		public void LoadPerpendicular()
		{
			this.TextHandler (m_Char.Perpendicular);
		}
		public void LoadDoubleStrikethrough()
		{
			this.TextHandler (m_Char.DoubleStrikethrough);
		}
		public void LoadRTLText()
		{
			this.TextHandler (m_Char.RTLText);
		}
		public void LoadUseVertical()
		{
			this.TextHandler (m_Char.UseVertical);
		}
		public void LoadLetterspace()
		{
			this.TextHandler (m_Char.Letterspace);
		}
		public void LoadColorTrans()
		{
			this.TextHandler (m_Char.ColorTrans);
		}
		public void LoadAsianFont()
		{
			this.TextHandler (m_Char.AsianFont.Ufe);

			StrValue fontName = new StrValue(string.Empty);
			this.TextHandler (fontName);

			// Numeric text is taken as the font ID directly, with no check against the font table.
			// For example, "3" sets AsianFont.Value to 3. Any other text is looked up by name, as
			// in LoadFont.
			if (Aspose.Diagram.Helper.IsInteger(fontName.Value))
			{
				m_Char.AsianFont.Value = int.Parse (fontName.Value);
			}
			else
			{
				Font font = null;
				if (fontName.Value.Length > 0)
				{
					font = m_diagram.Fonts.GetFontByName (fontName.Value);
				}
				m_Char.AsianFont.Value = (font != null) ? font.ID : m_Char.AsianFont.Value;
			}

			m_Char.AsianFontName = fontName;
		}
		public void LoadComplexScriptFont()
		{
			this.TextHandler (m_Char.ComplexScriptFont.Ufe);

			StrValue fontName = new StrValue(string.Empty);
			this.TextHandler (fontName);

			// Uses the same rule as LoadAsianFont: digits are used as the ID, other text is
			// resolved by name, and a failed lookup keeps the current value.
			if (Aspose.Diagram.Helper.IsInteger(fontName.Value))
			{
				m_Char.ComplexScriptFont.Value = int.Parse (fontName.Value);
			}
			else
			{
				Font font = null;
				if (fontName.Value.Length > 0)
				{
					font = m_diagram.Fonts.GetFontByName (fontName.Value);
				}
				m_Char.ComplexScriptFont.Value = (font != null) ? font.ID : m_Char.ComplexScriptFont.Value;
			}

			m_Char.ComplexScriptFontName = fontName;
		}
		public void LoadLocalizeFont()
		{
			this.TextHandler (m_Char.LocalizeFont.Ufe);
			m_Char.LocalizeFont.Value = (LocalizeFontValue)XmlHelper.ReadAttributeValue("V", int.MinValue);
		}
		public void LoadComplexScriptSize()
		{
			this.TextHandler (m_Char.ComplexScriptSize);
		}
		public void LoadLangID()
		{
			this.TextHandler (m_Char.LangID.Ufe);
			// LangID's V is read as text and converted by Helper.ToInt, rather than read as an int
			// directly.
			string value = XmlHelper.ReadAttributeValue("V", string.Empty);
			m_Char.LangID.Value = Aspose.Diagram.Helper.ToInt(value);
		}
	}
}
