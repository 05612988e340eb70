/*
 * Maps a DocumentProperties object to and from the XML elements of a diagram's document
 * properties. The constructor passes the properties' collection and an XmlHelper to the
 * XMLDataMapper base. FillKeyFunc registers, for each element name, a loader that copies the
 * reader's current element into m_dp and a saver that writes the matching value under the element
 * name it is given. Custom properties are written as a CustomProps element holding one cp element
 * per entry, with name and type attributes and the value as text. On load each cp element is
 * rebuilt through StringToEnum and SetValue, so the type strings and value formats on both sides
 * must stay in step.
 */
using System;
using System.Globalization;
namespace Aspose.Diagram
{
	partial class DocumentPropertyMapperXML : XMLDataMapper
	{
		/// <summary>
		/// Text written for a true or false Bool custom property; TryParseStringBoolValue compares
		/// against these exactly, so any other casing falls through to integer parsing.
		/// </summary>
		const string StringTrue = "Yes";
		const string StringFalse = "No";
		/// <summary>
		/// The properties object that every Load method fills and every Save method reads.
		/// </summary>
		DocumentProperties m_dp;

		public DocumentPropertyMapperXML(DocumentProperties dp, XmlHelper xmlHelper) : base(dp.GetCollection(), xmlHelper) 
		{ 
			m_dp = dp; 
		}

		#region overrides
		/// <summary>
		/// Each key is an element name paired with a loader and then a saver, and the methods are
		/// named by string, so a renamed Load or Save method must be renamed here as well.
		/// </summary>
		protected override void FillKeyFunc()
		{   
			GetKeyFunc().Add("Title", new Wrapper[] { new Wrapper(this, "LoadTitle"), new Wrapper(this, "SaveTitle") });
			GetKeyFunc().Add("Subject", new Wrapper[] { new Wrapper(this, "LoadSubject"), new Wrapper(this, "SaveSubject") });
			GetKeyFunc().Add("Creator", new Wrapper[] { new Wrapper(this, "LoadCreator"), new Wrapper(this, "SaveCreator") });
			GetKeyFunc().Add("Manager", new Wrapper[] { new Wrapper(this, "LoadManager"), new Wrapper(this, "SaveManager") });
			GetKeyFunc().Add("Company", new Wrapper[] { new Wrapper(this, "LoadCompany"), new Wrapper(this, "SaveCompany") });
			GetKeyFunc().Add("Category", new Wrapper[] { new Wrapper(this, "LoadCategory"), new Wrapper(this, "SaveCategory") });
			GetKeyFunc().Add("Keywords", new Wrapper[] { new Wrapper(this, "LoadKeywords"), new Wrapper(this, "SaveKeywords") });
			GetKeyFunc().Add("Desc", new Wrapper[] { new Wrapper(this, "LoadDesc"), new Wrapper(this, "SaveDesc") });
			GetKeyFunc().Add("HyperlinkBase", new Wrapper[] { new Wrapper(this, "LoadHyperlinkBase"), new Wrapper(this, "SaveHyperlinkBase") });
			GetKeyFunc().Add("AlternateNames", new Wrapper[] { new Wrapper(this, "LoadAlternateNames"), new Wrapper(this, "SaveAlternateNames") });
			GetKeyFunc().Add("Template", new Wrapper[] { new Wrapper(this, "LoadTemplate"), new Wrapper(this, "SaveTemplate") });
			GetKeyFunc().Add("BuildNumberCreated", new Wrapper[] { new Wrapper(this, "LoadBuildNumberCreated"), new Wrapper(this, "SaveBuildNumberCreated") });
			GetKeyFunc().Add("BuildNumberEdited", new Wrapper[] { new Wrapper(this, "LoadBuildNumberEdited"), new Wrapper(this, "SaveBuildNumberEdited") });
			GetKeyFunc().Add("PreviewPicture", new Wrapper[] { new Wrapper(this, "LoadPreviewPicture"), new Wrapper(this, "SavePreviewPicture") });
			GetKeyFunc().Add("CustomProps", new Wrapper[] { new Wrapper(this, "LoadCustomProps"), new Wrapper(this, "SaveCustomProps") });
            // cp has a loader only, because cp elements are written by SaveCustomProps through
            // SaveCustomProp rather than through this table; each loaded cp appends one entry.
            GetKeyFunc().Add("cp", new Wrapper[] { new Wrapper(this, "LoadCustomProp") });
			GetKeyFunc().Add("TimeCreated", new Wrapper[] { new Wrapper(this, "LoadTimeCreated"), new Wrapper(this, "SaveTimeCreated") });
			GetKeyFunc().Add("TimeSaved", new Wrapper[] { new Wrapper(this, "LoadTimeSaved"), new Wrapper(this, "SaveTimeSaved") });
			GetKeyFunc().Add("TimeEdited", new Wrapper[] { new Wrapper(this, "LoadTimeEdited"), new Wrapper(this, "SaveTimeEdited") });
			GetKeyFunc().Add("TimePrinted", new Wrapper[] { new Wrapper(this, "LoadTimePrinted"), new Wrapper(this, "SaveTimePrinted") });
		}
		#endregion
		#region load
        public void LoadTitle() { m_dp.Title = GetReader().GetElementTextString(); }
        public void LoadSubject() { m_dp.Subject = GetReader().GetElementTextString(); }
        public void LoadCreator() { m_dp.Creator = GetReader().GetElementTextString(); }
        public void LoadManager() { m_dp.Manager = GetReader().GetElementTextString(); }
        public void LoadCompany() { m_dp.Company = GetReader().GetElementTextString(); }
        public void LoadCategory() { m_dp.Category = GetReader().GetElementTextString(); }
        public void LoadKeywords() { m_dp.Keywords = GetReader().GetElementTextString(); }
        public void LoadDesc() { m_dp.Desc = GetReader().GetElementTextString(); }
        /// <summary>
        /// HyperlinkBase is kept in a URL attribute rather than in element text, matching
        /// SaveHyperlinkBase; the current value is passed as the default in case the attribute is
        /// absent.
        /// </summary>
        public void LoadHyperlinkBase() { m_dp.HyperlinkBase = GetReader().GetValueDefault("URL", m_dp.HyperlinkBase); }
        public void LoadAlternateNames() { m_dp.AlternateNames = GetReader().GetElementTextString(); }
        public void LoadTemplate() { m_dp.Template = GetReader().GetElementTextString(); }
        /// <summary>
        /// Build numbers are stored as element text and converted with Utils, the reverse of the
        /// conversion in SaveBuildNumberCreated and SaveBuildNumberEdited.
        /// </summary>
        public void LoadBuildNumberCreated() { m_dp.BuildNumberCreated = Utils.StringToInt(GetReader().GetElementText()); }
        public void LoadBuildNumberEdited() { m_dp.BuildNumberEdited = Utils.StringToInt(GetReader().GetElementText()); }
        public void LoadPreviewPicture() { m_dp.PreviewPicture = GetReader().GetBytesFromNode(); }

        /// <summary>
        /// Does nothing itself; the entries inside the element are read as cp elements by
        /// LoadCustomProp.
        /// </summary>
        public void LoadCustomProps()
        {
        }

        /// <summary>
        /// Builds one custom property from a cp element. The name comes from attribute N, the type
        /// from attribute T (defaulting to the string type), and the text is then parsed according
        /// to that type. For example, N="Rev" with T set to the number constant and text "2.5"
        /// gives a Number entry of 2.5. An unknown T throws in StringToEnum before anything is
        /// added.
        /// </summary>
        public void LoadCustomProp()
        {
            CustomProp prop = new CustomProp();
            prop.Name = GetReader().GetValueDefault("N", prop.Name);
            prop.PropType = StringToEnum(GetReader().GetValueDefault("T", StringPropTypeString));
            string stringValue = GetReader().GetElementTextString();
            SetValue(prop, stringValue);
            m_dp.CustomProps.Add(prop);
        }

        /// <summary>
        /// Turns a T attribute value back into a PropType. Unlike PropTypeToString, it throws
        /// DataImportException for an unrecognised value instead of falling back to String.
        /// </summary>
        private PropType StringToEnum(string proptype)
        {
            PropType propType = PropType.String;
            switch (proptype)
            {
                case StringPropTypeString:
                    propType = PropType.String;
                    break;
                case StringPropTypeBool:
                    propType = PropType.Bool;
                    break;
                case StringPropTypeNumber:
                    propType = PropType.Number;
                    break;
                case StringPropTypeDate:
                    propType = PropType.Date;
                    break;
                default:
                    throw new DataImportException("CustomProp{0} has unsupported PropType"._Format(proptype));
            }
            return propType;
        }

        /// <summary>
        /// The reverse of StringToEnum, used when writing attribute T; an enum value outside the
        /// four cases keeps the string type's text.
        /// </summary>
        private string PropTypeToString(PropType proptype)
        {
            string propTypeStr = StringPropTypeString;
            PropType type = proptype;
            switch (type)
            {
                case PropType.String:
                    {
                        propTypeStr = StringPropTypeString;
                    }
                    break;

                case PropType.Bool:
                    {
                        propTypeStr = StringPropTypeBool;
                    }
                    break;

                case PropType.Number:
                    {
                        propTypeStr = StringPropTypeNumber;
                    }
                    break;

                case PropType.Date:
                    {
                        propTypeStr = StringPropTypeDate;
                    }
                    break;
            }
            return propTypeStr;
        }

		/// <summary>
		/// Number text is parsed with the invariant culture to match GetValue, so "1.5" reads the
		/// same on any machine; Date text uses the invariant culture as well.
		/// </summary>
		private  void SetValue(CustomProp prop, string value)
		{
			// Each branch sets only the CustomValue field for the chosen type; a failure in
			// double.Parse or DateTime.Parse propagates out of LoadCustomProp, and the property is
			// not added.
			switch (prop.PropType)
			{
				case PropType.String:
					{
						prop.CustomValue.ValueString = value;
						break;
					}
				case PropType.Bool:
					{
						prop.CustomValue.ValueBool = TryParseStringBoolValue(value);
						break;
					}
				case PropType.Number:
					{
						prop.CustomValue.ValueNumber = double.Parse(value, CultureInfo.InvariantCulture);
						break;
					}
				case PropType.Date:
					{
						prop.CustomValue.ValueDate =  DateTime.Parse(value, CultureInfo.InvariantCulture);
						break;
					}
			}
		}

		/// <summary>
		/// Accepts the exact words Yes and No first, then any integer text: "0" gives false, and
		/// "1" or "-3" give true. Any other text makes int.Parse throw a FormatException.
		/// </summary>
		private bool TryParseStringBoolValue(string value)
		{
			if(value == StringTrue)
				return true;
			else if(value == StringFalse)
				return false;
			if(int.Parse(value) != 0)
				return true;
			return false;
		}

        /// <summary>
        /// Produces the text that SetValue reads back: Bool as Yes or No, Number with invariant
        /// formatting (so 2.5 becomes "2.5"), and Date as yyyy-MM-dd HH:mm:ss. Fractional seconds
        /// are dropped, so a Date does not round-trip below one second.
        /// </summary>
        private string GetValue(CustomProp prop)
        {
            string propStr = string.Empty;
            switch (prop.PropType)
            {
                case PropType.String:
                    {
                        propStr = prop.CustomValue.ValueString;
                    }
                    break;

                case PropType.Bool:
                    {
                        propStr = prop.CustomValue.ValueBool ? (StringTrue) : (StringFalse);
                    }
                    break;

                case PropType.Number:
                    {
                        propStr = prop.CustomValue.ValueNumber.ToString(NumberFormatInfo.InvariantInfo);
                    }
                    break;

                case PropType.Date:
                    {
                        propStr = prop.CustomValue.ValueDate.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
                    }
                    break;
            }
            return propStr;
        }

		/// <summary>
		/// Each time is read through the reader's typed overload, with the current value passed as
		/// the default.
		/// </summary>
		public void LoadTimeCreated() { m_dp.TimeCreated = GetReader().GetValueDefault(m_dp.TimeCreated); }
        public void LoadTimeSaved() { m_dp.TimeSaved = GetReader().GetValueDefault(m_dp.TimeSaved); }
        public void LoadTimeEdited() { m_dp.TimeEdited = GetReader().GetValueDefault(m_dp.TimeEdited); }
        public void LoadTimePrinted() { m_dp.TimePrinted = GetReader().GetValueDefault(m_dp.TimePrinted); }
        #endregion

        #region save
        public void SaveTitle(string element) { GetWriter().AddElementWithText(element, m_dp.Title); }
        public void SaveSubject(string element) { GetWriter().AddElementWithText(element, m_dp.Subject); }
        public void SaveCreator(string element) { GetWriter().AddElementWithText(element, m_dp.Creator); }
        public void SaveManager(string element) { GetWriter().AddElementWithText(element, m_dp.Manager); }
        public void SaveCompany(string element) { GetWriter().AddElementWithText(element, m_dp.Company); }
        public void SaveCategory(string element) { GetWriter().AddElementWithText(element, m_dp.Category); }
        public void SaveKeywords(string element) { GetWriter().AddElementWithText(element, m_dp.Keywords); }
        public void SaveDesc(string element) { GetWriter().AddElementWithText(element, m_dp.Desc); }
        public void SaveHyperlinkBase(string element) { GetWriter().AddElementWithAttribute(element, "URL", m_dp.HyperlinkBase); }
        public void SaveAlternateNames(string element) { GetWriter().AddElementWithText(element, m_dp.AlternateNames); }
        public void SaveTemplate(string element) { GetWriter().AddElementWithText(element, m_dp.Template); }
        public void SaveBuildNumberCreated(string element) { GetWriter().AddElementWithText(element, Utils.IntToString(m_dp.BuildNumberCreated)); }
        public void SaveBuildNumberEdited(string element) { GetWriter().AddElementWithText(element, Utils.IntToString(m_dp.BuildNumberEdited)); }
		public void SavePreviewPicture(string element) 
		{
			// A null picture writes no element at all.
			if(m_dp.PreviewPicture != null)
			{
				GetWriter().AddElement(element);
				byte[] picture = m_dp.PreviewPicture;
				// Length records the byte count of the data that follows it.
				GetWriter().AddAttribute("Length", picture.Length);
				GetWriter().AddData(picture);
				GetWriter().AddEndElement();
			}
		}
        public void SaveCustomProps(string element) 
        {
            // A collection that reports IsDefault writes no CustomProps element; otherwise every
            // entry becomes a cp child.
            if (!m_dp.CustomProps.IsDefault)
            {
                GetWriter().AddElement(element);
                SaveCustomProp("cp");
                GetWriter().AddEndElement();
            }
        }
        public void SaveCustomProp(string element) 
        {
            foreach (CustomProp prop in m_dp.CustomProps)
            {
                GetWriter().AddElement(element);
                // N and T are the attributes that LoadCustomProp reads back, and the value is
                // written as element text.
                GetWriter().AddAttribute("N", prop.Name);
                GetWriter().AddAttribute("T", PropTypeToString(prop.PropType));
                GetWriter().AddValue(GetValue(prop));
                GetWriter().AddEndElement();
            }
        }
        public void SaveTimeCreated(string element) { GetWriter().AddElementWithText(element, m_dp.TimeCreated); }
        /// <summary>
        /// Writes the current clock time instead of m_dp.TimeSaved, so each save stamps the moment
        /// of writing and a loaded TimeSaved is not carried over.
        /// </summary>
        public void SaveTimeSaved(string element) { GetWriter().AddElementWithText(element, DateTime.Now); }
        public void SaveTimeEdited(string element) { GetWriter().AddElementWithText(element, m_dp.TimeEdited); }
        public void SaveTimePrinted(string element) { GetWriter().AddElementWithText(element, m_dp.TimePrinted); }
        #endregion
	}
}
