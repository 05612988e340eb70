/*
 * Maps a Char object's text formatting values and its IX and Del attributes to and from XML
 * through the MapperXML base, which is built on CharNode. FillKeyFunc registers each formatting
 * element with its KeyFuncElement names. Most Load and Save methods pass one property straight to
 * ObjectLoad or ObjectSave. Style, Case, Pos and LocalizeFont are split into a Ufe part and an
 * enum Value. On load, the Ufe part goes through ObjectLoad and the Value is then cast from
 * GetElementValue. On save, the Value is passed as an int beside the Ufe.
 */
using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// Summary description for CharMapperXML.
	/// </summary>
	internal class CharMapperXML : MapperXML
	{
		/// <summary>
		/// The Char whose properties are read and written; its CharNode backs the base mapper.
		/// </summary>
		private Char m_Char;

		public CharMapperXML(Char char_, AsposeXMLHelper xmlHelper):
			base(char_.CharNode, xmlHelper)
		{
			m_Char = char_;
		}

		protected override void FillKeyFunc()
		{
			// Case, Style, Pos and LocalizeFont use the N then V pair, while most of the other
			// entries use U then V.
			this.AddKeyFuncValue("Case", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Style", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Pos", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("FontScale", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Locale", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			// Size is registered with the two names Absolute? and AbsolutePadded? rather than a
			// U/V pair.
			this.AddKeyFuncValue("Size", new KeyFuncElement[]{new KeyFuncElement(this, "Absolute?"), new KeyFuncElement(this, "AbsolutePadded?")});
			// Font carries a single name, Absolute?, unlike the two-name entries around it.
			this.AddKeyFuncValue("Font", new KeyFuncElement[]{new KeyFuncElement(this, "Absolute?")});
			this.AddKeyFuncValue("Color", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("DblUnderline", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Overline", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Strikethru", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Highlight", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			// Perpendicular carries only the single name U.
			this.AddKeyFuncValue("Perpendicular", new KeyFuncElement[]{new KeyFuncElement(this, "U")});
			this.AddKeyFuncValue("DoubleStrikeThrough", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("RTLText", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("UseVertical", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("Letterspace", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("ColorTrans", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("AsianFont", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("ComplexScriptFont", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("LocalizeFont", new KeyFuncElement[]{new KeyFuncElement(this, "N"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("ComplexScriptSize", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
			this.AddKeyFuncValue("LangID", new KeyFuncElement[]{new KeyFuncElement(this, "U"), new KeyFuncElement(this, "V")});
		}

		protected override void ReadAttributes()
		{
			// Reads IX then Del, each replaced by what GetElementValue returns for the name and
			// present value.
			m_Char.IX = m_ObjHelper.GetElementValue("IX", m_Char.IX);
			m_Char.Del = m_ObjHelper.GetElementValue("Del", m_Char.Del);
		}

		protected override void SaveAttributes()
		{
			// Writes IX then Del, matching the order ReadAttributes uses.
			m_Helper.AddAttr("IX", m_Char.IX);
			m_Helper.AddAttr("Del", m_Char.Del);
		}

		//Char
		public void LoadFont()
		{
			// Plain properties such as Font are passed whole to ObjectLoad.
			ObjectLoad(m_Char.Font);
		}
		public void LoadColor()
		{
			ObjectLoad(m_Char.Color);
		}
		public void LoadStyle()
		{
			// The Ufe part is loaded first; the next line then reads the enum value through the
			// parameterless GetElementValue.
			ObjectLoad(m_Char.Style.Ufe);
			// The value read is cast straight to StyleValue, so a number with no matching member
			// is kept as that raw number.
			m_Char.Style.Value = (StyleValue)m_ObjHelper.GetElementValue();
		}
		public void LoadCase()
		{
			// Case follows the same two steps as Style: ObjectLoad on the Ufe part, then a cast to
			// CaseValue.
			ObjectLoad(m_Char.Case.Ufe);
			m_Char.Case.Value = (CaseValue)m_ObjHelper.GetElementValue();
		}
		public void LoadPos()
		{
			ObjectLoad(m_Char.Pos.Ufe);
			// Casts the value read after the Pos Ufe load to PosValue.
			m_Char.Pos.Value = (PosValue)m_ObjHelper.GetElementValue();
		}
		public void LoadFontScale()
		{
			ObjectLoad(m_Char.FontScale);
		}
		public void LoadLocale()
		{
			ObjectLoad(m_Char.Locale);
		}
		public void LoadSize()
		{
			ObjectLoad(m_Char.Size);
		}
		public void LoadDblUnderline()
		{
			ObjectLoad(m_Char.DblUnderline);
		}
		public void LoadOverline()
		{
			ObjectLoad(m_Char.Overline);
		}
		public void LoadStrikethru()
		{
			ObjectLoad(m_Char.Strikethru);
		}
		public void LoadHighlight()
		{
			ObjectLoad(m_Char.Highlight);
		}
		public void LoadPerpendicular()
		{
			ObjectLoad(m_Char.Perpendicular);
		}
		public void LoadDoubleStrikethrough()
		{
			ObjectLoad(m_Char.DoubleStrikethrough);
		}
		public void LoadRTLText()
		{
			ObjectLoad(m_Char.RTLText);
		}
		public void LoadUseVertical()
		{
			ObjectLoad(m_Char.UseVertical);
		}
		public void LoadLetterspace()
		{
			ObjectLoad(m_Char.Letterspace);
		}
		public void LoadColorTrans()
		{
			ObjectLoad(m_Char.ColorTrans);
		}
		public void LoadAsianFont()
		{
			ObjectLoad(m_Char.AsianFont);
		}
		public void LoadComplexScriptFont()
		{
			ObjectLoad(m_Char.ComplexScriptFont);
		}
		public void LoadLocalizeFont()
		{
			ObjectLoad(m_Char.LocalizeFont.Ufe);
			// LocalizeFont follows the same two-step pattern, casting the read value to
			// LocalizeFontValue.
			m_Char.LocalizeFont.Value = (LocalizeFontValue)m_ObjHelper.GetElementValue();
		}
		public void LoadComplexScriptSize()
		{
			ObjectLoad(m_Char.ComplexScriptSize);
		}
		public void LoadLangID()
		{
			ObjectLoad(m_Char.LangID);
		}
		

		public void SaveFont(string element)
		{
			ObjectSave(element, m_Char.Font);
		}
		public void SaveColor(string element)
		{
			ObjectSave(element, m_Char.Color);
		}
		public void SaveStyle(string element)
		{
			// The enum Value is passed as its underlying int; for example, a member whose value is
			// 2 is written as 2, which LoadStyle casts back to the same member.
			ObjectSave(element, m_Char.Style.Ufe, (int)m_Char.Style.Value);
		}
		public void SaveCase(string element)
		{
			ObjectSave(element, m_Char.Case.Ufe, (int)m_Char.Case.Value);
		}
		public void SavePos(string element)
		{
			ObjectSave(element, m_Char.Pos.Ufe, (int)m_Char.Pos.Value);
		}
		public void SaveFontScale(string element)
		{
			ObjectSave(element, m_Char.FontScale);
		}
		/// <summary>
		/// SaveLocale is private, unlike the other Save methods, so only code inside this class can
		/// call it.
		/// </summary>
		private void SaveLocale(string element)
		{
			ObjectSave(element, m_Char.Locale);
		}
		public void SaveSize(string element)
		{
			ObjectSave(element, m_Char.Size);
		}
		public void SaveDblUnderline(string element)
		{
			ObjectSave(element, m_Char.DblUnderline);
		}
		public void SaveOverline(string element)
		{
			ObjectSave(element, m_Char.Overline);
		}
		public void SaveStrikethru(string element)
		{
			ObjectSave(element, m_Char.Strikethru);
		}
		public void SaveHighlight(string element)
		{
			ObjectSave(element, m_Char.Highlight);
		}
		public void SavePerpendicular(string element)
		{
			ObjectSave(element, m_Char.Perpendicular);
		}
		public void SaveDoubleStrikethrough(string element)
		{
			ObjectSave(element, m_Char.DoubleStrikethrough);
		}
		public void SaveRTLText(string element)
		{
			ObjectSave(element, m_Char.RTLText);
		}
		public void SaveUseVertical(string element)
		{
			ObjectSave(element, m_Char.UseVertical);
		}
		public void SaveLetterspace(string element)
		{
			ObjectSave(element, m_Char.Letterspace);
		}
		public void SaveColorTrans(string element)
		{
			ObjectSave(element, m_Char.ColorTrans);
		}
		public void SaveAsianFont(string element)
		{
			ObjectSave(element, m_Char.AsianFont);
		}
		public void SaveComplexScriptFont(string element)
		{
			ObjectSave(element, m_Char.ComplexScriptFont);
		}
		public void SaveLocalizeFont(string element)
		{
			// Passes the Ufe part together with the LocalizeFont value cast to int, the same
			// pattern as SaveStyle, SaveCase and SavePos.
			ObjectSave(element, m_Char.LocalizeFont.Ufe, (int)m_Char.LocalizeFont.Value);
		}
		public void SaveComplexScriptSize(string element)
		{
			ObjectSave(element, m_Char.ComplexScriptSize);
		}
		public void SaveLangID(string element)
		{
			ObjectSave(element, m_Char.LangID);
		}
	}
}
