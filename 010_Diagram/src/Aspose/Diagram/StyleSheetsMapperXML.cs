using System;

namespace Aspose.Diagram
{
	/// <summary>
	/// Mapper from/to XML to the following type: {@link StyleSheetCollection}
	/// </summary>	  	
	internal  class StyleSheetsMapperXML : MapperXMLSequence
	{
		#region Variable
		/// <summary>
		/// The collection gains one StyleSheet per child element read; it is never cleared here
		/// first.
		/// </summary>
		private StyleSheetCollection m_styleSheets;
		private MapperXMLFactory m_MapperXMLFactory;
		#endregion

		#region Constructor

		/// <summary>  
		/// Constructor 
		/// </summary>
		/// <param name="styleSheets">Mapped object {@link StyleSheetCollection}.</param>
		/// <param name="xmlHelper">XML object for serialization.</param>
		/// <param name="mapperXMLFactory">Object for create mapper for mapped object parameters.</param>
		public StyleSheetsMapperXML(StyleSheetCollection styleSheets, XmlHelper xmlHelper, MapperXMLFactory mapperXMLFactory) : base(styleSheets.GetObjectsPointerParent(), xmlHelper)
		{
			m_styleSheets = styleSheets;
			m_MapperXMLFactory = mapperXMLFactory;
		}
		#endregion

		#region Methods

		#region Read/Write methods   
		/// <summary>  
		/// Fills the map initialization with corresponded methods. 
		/// </summary>
		protected override void FillKeyFunc()
		{    
			// The single key has no parent sub-key, so any StyleSheet child of this element is
			// routed to LoadStyleSheet.
			GetKeys().AddKey("StyleSheets_StyleSheet_SType_1_0", new SubKey[]
			{
				new SubKey(this, "StyleSheet")
			});
		}
		/// <summary>
		/// Reads child elements.
		/// </summary>
		protected override void ReadChildElements()
		{    
			// All sheets must be loaded before UpdateNextID runs, so that the next ID is worked
			// out from every sheet read from the file.
			base.ReadChildElements();
			m_styleSheets.UpdateNextID();
		}
		/// <summary>
		/// Load value "&lt;StyleSheet&gt;". 
		/// </summary>
		public void LoadStyleSheet()
		{
			// Each sheet gets the collection's parent pointer and is loaded fully before it is
			// added, so the collection never holds a half-read sheet.
			StyleSheet obj = new StyleSheet(m_styleSheets.GetObjectsPointerParent());   
			StyleSheetMapperXML mapper = new StyleSheetMapperXML(obj, XmlHelper, m_MapperXMLFactory);
			mapper.Load();
			m_styleSheets.Add(obj);
		}
		#endregion
		#endregion
	}
}
