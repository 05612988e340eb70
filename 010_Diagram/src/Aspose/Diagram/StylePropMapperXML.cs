using System;
using Aspose.Diagram;

namespace Aspose.Diagram
{
	/// <summary>
	/// Mapper from/to XML to the following type: {@link StyleProp}
	/// </summary>	  	
	internal  class StylePropMapperXML : MapperXML
	{
		#region Variable
		/// <summary>
		/// The mapped style object is only filled in place here, so callers keep the same StyleProp
		/// they passed in.
		/// </summary>
		private StyleProp m_StyleProp;
		#endregion

		#region Constructor

		/// <summary>  
		/// Constructor 
		/// </summary>
		/// <param name="styleprop">Mapped object {@link StyleProp}.</param>
		/// <param name="xmlHelper">XML object for serialization.</param>
		public StylePropMapperXML(StyleProp styleprop, XmlHelper xmlHelper) : base(styleprop.GetObjectType(), xmlHelper)
		{
			// The base is built from GetObjectType here, where the other mappers in this folder
			// pass GetUnit.
			m_StyleProp = styleprop;
		}
		#endregion

		#region Methods

		#region Read/Write methods   
		/// <summary>  
		/// Fills the map initialization with corresponded methods. 
		/// </summary>
		protected override void FillKeyFunc()
		{    
			// These four flags sit under the Style parent element; each one's name in the sub-key
			// picks its Load and Save method.
			GetKeys().AddKey("Style_EnableLineProps_BType_1_1", new SubKey[]
			{
				new SubKey(this, "EnableLineProps"),
				new SubKey(this, "Style")
			});

			GetKeys().AddKey("Style_EnableFillProps_BType_1_1", new SubKey[]
			{
				new SubKey(this, "EnableFillProps"),
				new SubKey(this, "Style")
			});

			GetKeys().AddKey("Style_EnableTextProps_BType_1_11", new SubKey[]
			{
				new SubKey(this, "EnableTextProps"),
				new SubKey(this, "Style")
			});

			GetKeys().AddKey("Style_HideForApply_BType_1_1", new SubKey[]
			{
				new SubKey(this, "HideForApply"),
				new SubKey(this, "Style")
			});
		}
		/// <summary>  
		/// Reads and sets element's attributes.
		/// </summary>
		protected override void ReadAttributes()
		{    
			// Del is the only attribute read here; when it is absent, the current value is kept.
			m_StyleProp.Del = XmlHelper.GetAttributeInt("Del", m_StyleProp.Del);
		}
		/// <summary>  
		/// Writes element's attributes.
		/// </summary>
		protected override void SaveAttributes()
		{
			XmlHelper.WriteAttribute("Del", m_StyleProp.Del);
		}
		#endregion	
   
		#region Element's mapping methods  
		/// <summary>
		/// Load value &lt;EnableLineProps&gt;. 
		/// </summary>
		public void LoadEnableLineProps()
		{
			// All four flags share the boolean content reader, so they parse the same way.
			ReadContentOfBType1(m_StyleProp.EnableLineProps);
		}
		/// <summary>
		/// Load value &lt;EnableFillProps&gt;. 
		/// </summary>
		public void LoadEnableFillProps()
		{
			ReadContentOfBType1(m_StyleProp.EnableFillProps);
		}
		/// <summary>
		/// Load value &lt;EnableTextProps&gt;. 
		/// </summary>
		public void LoadEnableTextProps()
		{
			ReadContentOfBType1(m_StyleProp.EnableTextProps);
		}
		/// <summary>
		/// Load value &lt;HideForApply&gt;. 
		/// </summary>
		public void LoadHideForApply()
		{
			ReadContentOfBType1(m_StyleProp.HideForApply);
		}
		/// <summary>
		/// Save value &lt;EnableLineProps&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveEnableLineProps(string element)
		{
			WriteContentOfBType1(element, m_StyleProp.EnableLineProps);
		}
		/// <summary>
		/// Save value &lt;EnableFillProps&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveEnableFillProps(string element)
		{
			WriteContentOfBType1(element, m_StyleProp.EnableFillProps);
		}
		/// <summary>
		/// Save value &lt;EnableTextProps&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveEnableTextProps(string element)
		{
			WriteContentOfBType1(element, m_StyleProp.EnableTextProps);
		}
		/// <summary>
		/// Save value &lt;HideForApply&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveHideForApply(string element)
		{
			WriteContentOfBType1(element, m_StyleProp.HideForApply);
		}
		#endregion
		#endregion
	}
}
