/*
 * Loads the top-level VisioDocument part of a VSDX package into a Diagram. The constructor
 * registers the handlers and adds three built-in font faces, so fonts read later are added after
 * them. Load checks the root attribute against the supported OPC document value before base
 * reading starts, and it disposes the XmlHelper afterward. Settings, style sheets, the document
 * sheet, header and footer, and event items are handed to their own mappers with readNext, while
 * colors are read here and each face name's mapper is followed by a duplicate check.
 */
namespace Aspose.Diagram
{		
	/// <summary>
	/// This class perform mapping for VisioDocument element.
	/// </summary>
	internal class VisioDocumentMapperVsdx : BaseMapperVsdx
	{
		private Diagram m_diagram;
		
		public VisioDocumentMapperVsdx(Diagram diagram, VsdxXmlHelper vsdxXmlHelper)
            : base(diagram.Node, vsdxXmlHelper)
		{
			m_diagram = diagram;			
			FillKeyFunc();

            InitBuiltInFonts();
		}

        /// <summary>
        /// IDs are one more than what Add returns, so when the list starts empty the three fonts
        /// get IDs 1, 2 and 3.
        /// </summary>
        private void InitBuiltInFonts()
        {
            string[] builtinfonts = new string[] {"MS Sans Serif", "Calibri", "Segoe UI"};
            foreach (string fontname in builtinfonts)
            {
                Font font = new Font(m_diagram.Fonts.ParentNode);
                font.Name = fontname;
                font.ID = (m_diagram.Fonts.Add(font) + 1);
            }
        }
		
		protected void FillKeyFunc()
		{
			KeyFunctions[Constants.cst_MsvsdNamespace + "DocumentSettings"] =  new MakeAction(LoadDocumentSettings);
			KeyFunctions[Constants.cst_MsvsdNamespace + "Colors"] =  new MakeAction(LoadColors);
			KeyFunctions[Constants.cst_MsvsdNamespace + "ColorEntry"] =  new MakeAction(LoadColorEntry);
			KeyFunctions[Constants.cst_MsvsdNamespace + "FaceNames"] =  new MakeAction(LoadFaceNames);
			KeyFunctions[Constants.cst_MsvsdNamespace + "FaceName"] =  new MakeAction(LoadFaceName);
			KeyFunctions[Constants.cst_MsvsdNamespace + "StyleSheets"] =  new MakeAction(LoadStyleSheets);
			KeyFunctions[Constants.cst_MsvsdNamespace + "DocumentSheet"] =  new MakeAction(LoadDocumentSheet);
			KeyFunctions[Constants.cst_MsvsdNamespace + "HeaderFooter"] =  new MakeAction(LoadHeaderFooter);
			KeyFunctions[Constants.cst_MsvsdNamespace + "EventList"] =  new MakeAction(LoadEventList);
			KeyFunctions[Constants.cst_MsvsdNamespace + "EventItem"] =  new MakeAction(LoadEventItem);
		}

        /// <summary>
        /// This function used for read VisioDocument element.
        /// </summary>
        public override void Load()
		{
            try
            {
                NodeAttribute attribute = new NodeAttribute();
                attribute.Value = string.Empty;
                // Both a failed ReadAttribute and a value other than cst_PathsOPCDocument lead to
                // the unsupported-format error, whose message quotes the value found and the
                // supported one.
                if (!m_XmlHelper.ReadAttribute(attribute) || attribute.Value != Constants.cst_PathsOPCDocument)
                {
                    string str = "The Visio document package format {0} is not supported. Currently only {1} is supported.";					
                    ExceptionHelper.ThrowUnsupportedFormat(StringHelper.Format(str, attribute.Value, Constants.cst_PathsOPCDocument));
                }
                base.Load();
            }
            finally
            {
                // This runs whether loading succeeds or throws, so the helper is disposed even
                // when the format check fails.
                m_XmlHelper.Dispose();
            }
		}
		
		public void LoadDocumentSettings()
		{
			DocumentSettingMapperVsdx mapper = new DocumentSettingMapperVsdx(m_diagram.DocumentSettings, readNext);
			mapper.Load();
		}

		/// <summary>
		/// Container element with an empty handler; its ColorEntry children have their own handler.
		/// </summary>
		public void LoadColors()
		{
		}
		
		public void LoadColorEntry()
		{			
			// A missing IX attribute gives int.MinValue as the lookup key.
			int iD = m_XmlHelper.GetIntAttribute(Constants.cst_IX, int.MinValue);
			ColorEntry clrEntry = m_diagram.Colors.GetColorEntry(iD);
			// An existing entry with the same IX is reused, so a repeated ColorEntry overwrites
			// the earlier color instead of adding a second entry.
			if(clrEntry == null)
			{
                clrEntry = new ColorEntry(m_diagram.Colors.ParentNode);
				clrEntry.IX = iD;
				m_diagram.Colors.Add(clrEntry);
			}
			// A missing RGB attribute falls back to cst_Black before it is converted from HTML
			// form.
			clrEntry.Color = ConvertHelper.ColorFromHTML(m_XmlHelper.GetStringAttribute(Constants.cst_RGB, Constants.cst_Black));
		}
		
		public void LoadFaceNames()
		{
		}
		
		public void LoadFaceName()
		{			
            Font flfFont = new Font(m_diagram.Fonts.ParentNode);
			FontMapper mapper = new FontMapper(flfFont, readNext);
			mapper.Load();
			// A font whose name is already in the list, including the built-in ones, is not added
			// and gets no ID.
			if (m_diagram.Fonts.GetFont(flfFont.Name) == null)
			{
				flfFont.ID = (m_diagram.Fonts.Add(flfFont) + 1);
			}		
		}
		
		public void LoadStyleSheets()
		{
			StyleSheetsMapperVsdx mapper = new StyleSheetsMapperVsdx(m_diagram, m_diagram.StyleSheets, readNext);
			mapper.Load();
		}
		
		public void LoadDocumentSheet()
		{			
			DocumentSheetMapperVsdx mapper = new DocumentSheetMapperVsdx(m_diagram, readNext);		
			mapper.Load();
		}
		
		public void LoadHeaderFooter()
		{			
			HeaderFooterMapperVsdx mapper = new HeaderFooterMapperVsdx(m_diagram.HeaderFooter, readNext);
			mapper.Load();
		}
		
		public void LoadEventList()
		{
		}
		
		public void LoadEventItem()
		{			
			EventItem eventItem = new EventItem(m_diagram.EventItems.ParentNode);
			EventItemMapperVsdx mapper = new EventItemMapperVsdx(eventItem,readNext);			
			mapper.Load();
			// The event item is added only after its mapper has finished reading it.
			m_diagram.EventItems.Add(eventItem);
		}
	}
}
