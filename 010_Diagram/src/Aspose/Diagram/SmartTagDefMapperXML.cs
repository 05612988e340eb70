using System;
using Aspose.Diagram;

namespace Aspose.Diagram
{
	/// <summary>
	/// Mapper from/to XML to the following type: {@link SmartTagDef}
	/// </summary>	  	
	internal  class SmartTagDefMapperXML : MapperXML
	{
		#region Variable
		/// <summary>
		/// The mapped object is only filled in place here, never replaced, so callers keep holding
		/// the same SmartTagDef they passed in.
		/// </summary>
		private SmartTagDef m_SmartTagDef;
		#endregion

		#region Constructor

		/// <summary>  
		/// Constructor 
		/// </summary>
		/// <param name="smarttagdef">Mapped object {@link SmartTagDef}.</param>
		/// <param name="xmlHelper">XML object for serialization.</param>
		public SmartTagDefMapperXML(SmartTagDef smarttagdef, XmlHelper xmlHelper) : base(smarttagdef.GetUnit(), xmlHelper)
		{
			m_SmartTagDef = smarttagdef;
		}
		#endregion

		#region Methods

		#region Read/Write methods   
		/// <summary>  
		/// Fills the map initialization with corresponded methods. 
		/// </summary>
		protected override void FillKeyFunc()
		{    
			// Each key pairs an element name with its parent element name, so an X inside
			// ShapeSmartTagDef is routed to LoadX and SaveX of this mapper and not to another
			// mapper's X.
			GetKeys().AddKey("ShapeSmartTagDef_X_VType_1_0", new SubKey[]
			{
				new SubKey(this, "X"),
				new SubKey(this, "ShapeSmartTagDef")
			});

			GetKeys().AddKey("ShapeSmartTagDef_Y_VType_1_0", new SubKey[]
			{
				new SubKey(this, "Y"),
				new SubKey(this, "ShapeSmartTagDef")
			});

			GetKeys().AddKey("ShapeSmartTagDef_TagName_PType_1_0", new SubKey[]
			{
				new SubKey(this, "TagName"),
				new SubKey(this, "ShapeSmartTagDef")
			});

			// XJustify, YJustify and DisplayMode keep a formula part (Ufe) apart from an enum
			// value, so their load and save handle both halves rather than one cell value.
			GetKeys().AddKey("ShapeSmartTagDef_XJustify_1_0", new SubKey[]
			{
				new SubKey(this, "XJustify"),
				new SubKey(this, "ShapeSmartTagDef")
			});

			GetKeys().AddKey("ShapeSmartTagDef_YJustify_1_0", new SubKey[]
			{
				new SubKey(this, "YJustify"),
				new SubKey(this, "ShapeSmartTagDef")
			});

			GetKeys().AddKey("ShapeSmartTagDef_DisplayMode_1_0", new SubKey[]
			{
				new SubKey(this, "DisplayMode"),
				new SubKey(this, "ShapeSmartTagDef")
			});

			GetKeys().AddKey("ShapeSmartTagDef_ButtonFace_IType_1_0", new SubKey[]
			{
				new SubKey(this, "ButtonFace"),
				new SubKey(this, "ShapeSmartTagDef")
			});

			GetKeys().AddKey("ShapeSmartTagDef_Disabled_BType_1_0", new SubKey[]
			{
				new SubKey(this, "Disabled"),
				new SubKey(this, "ShapeSmartTagDef")
			});

			GetKeys().AddKey("ShapeSmartTagDef_Description_PType_1_0", new SubKey[]
			{
				new SubKey(this, "Description"),
				new SubKey(this, "ShapeSmartTagDef")
			});
		}
		/// <summary>  
		/// Reads and sets element's attributes.
		/// </summary>
		protected override void ReadAttributes()
		{    
			// Each attribute read passes the current value as the fallback, so an attribute absent
			// from the file leaves the existing value unchanged instead of resetting it.
			m_SmartTagDef.Del = XmlHelper.GetAttributeInt("Del", m_SmartTagDef.Del);
			m_SmartTagDef.Name = XmlHelper.GetAttributeString("Name", m_SmartTagDef.Name);
			m_SmartTagDef.NameU = XmlHelper.GetAttributeString("NameU", m_SmartTagDef.NameU);
			m_SmartTagDef.ID = XmlHelper.GetAttributeString("ID", m_SmartTagDef.ID);
		}
		/// <summary>  
		/// Writes element's attributes.
		/// </summary>
		protected override void SaveAttributes()
		{
			// Attributes are written in the same order they are read: Del, Name, NameU, ID.
			XmlHelper.WriteAttribute("Del", m_SmartTagDef.Del);
			XmlHelper.WriteAttribute("Name", m_SmartTagDef.Name);
			XmlHelper.WriteAttribute("NameU", m_SmartTagDef.NameU);
			XmlHelper.WriteAttribute("ID", m_SmartTagDef.ID);
		}
		#endregion	
   
		#region Element's mapping methods  
		/// <summary>
		/// Load value &lt;X&gt;. 
		/// </summary>
		public void LoadX()
		{
			ReadContentOfVType1(m_SmartTagDef.X);
		}
		/// <summary>
		/// Load value &lt;Y&gt;. 
		/// </summary>
		public void LoadY()
		{
			ReadContentOfVType1(m_SmartTagDef.Y);
		}
		/// <summary>
		/// Load value &lt;TagName&gt;. 
		/// </summary>
		public void LoadTagName()
		{
			ReadContentOfPType1(m_SmartTagDef.TagName);
		}
		/// <summary>
		/// Load value &lt;XJustify&gt;. 
		/// </summary>
		public void LoadXJustify()
		{
			// The formula part is read first and the element's integer content is then cast to the
			// enum; an integer with no named member is still stored, as a bare enum value.
			ReadContentOfIType1(m_SmartTagDef.XJustify.Ufe);
			m_SmartTagDef.XJustify.Value = (XJustifyValue)XmlHelper.GetContentInt();
		}
		/// <summary>
		/// Load value &lt;YJustify&gt;. 
		/// </summary>
		public void LoadYJustify()
		{
			ReadContentOfIType1(m_SmartTagDef.YJustify.Ufe);
			m_SmartTagDef.YJustify.Value = (YJustifyValue)XmlHelper.GetContentInt();
		}
		/// <summary>
		/// Load value &lt;DisplayMode&gt;. 
		/// </summary>
		public void LoadDisplayMode()
		{
			ReadContentOfIType1(m_SmartTagDef.DisplayMode.Ufe);
			m_SmartTagDef.DisplayMode.Value = (DisplayModeSmartTagDefValue)XmlHelper.GetContentInt();
		}
		/// <summary>
		/// Load value &lt;ButtonFace&gt;. 
		/// </summary>
		public void LoadButtonFace()
		{
			ReadContentOfIType1(m_SmartTagDef.ButtonFace);
		}
		/// <summary>
		/// Load value &lt;Disabled&gt;. 
		/// </summary>
		public void LoadDisabled()
		{
			ReadContentOfBType1(m_SmartTagDef.Disabled);
		}
		/// <summary>
		/// Load value &lt;Description&gt;. 
		/// </summary>
		public void LoadDescription()
		{
			ReadContentOfPType1(m_SmartTagDef.Description);
		}
		/// <summary>
		/// Save value &lt;X&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveX(string element)
		{
			WriteContentOfVType1(element, m_SmartTagDef.X);
		}
		/// <summary>
		/// Save value &lt;Y&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveY(string element)
		{
			WriteContentOfVType1(element, m_SmartTagDef.Y);
		}
		/// <summary>
		/// Save value &lt;TagName&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveTagName(string element)
		{
			WriteContentOfPType1(element, m_SmartTagDef.TagName);
		}
		/// <summary>
		/// Save value &lt;XJustify&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveXJustify(string element)
		{
			// The enum is written back as its integer, so a value loaded from the file is saved
			// with the same number.
			WriteContentOfIType1(element, m_SmartTagDef.XJustify.Ufe, (int)m_SmartTagDef.XJustify.Value);
		}
		/// <summary>
		/// Save value &lt;YJustify&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveYJustify(string element)
		{
			WriteContentOfIType1(element, m_SmartTagDef.YJustify.Ufe, (int)m_SmartTagDef.YJustify.Value);
		}
		/// <summary>
		/// Save value &lt;DisplayMode&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveDisplayMode(string element)
		{
			WriteContentOfIType1(element, m_SmartTagDef.DisplayMode.Ufe, (int)m_SmartTagDef.DisplayMode.Value);
		}
		/// <summary>
		/// Save value &lt;ButtonFace&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveButtonFace(string element)
		{
			WriteContentOfIType1(element, m_SmartTagDef.ButtonFace);
		}
		/// <summary>
		/// Save value &lt;Disabled&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveDisabled(string element)
		{
			WriteContentOfBType1(element, m_SmartTagDef.Disabled);
		}
		/// <summary>
		/// Save value &lt;Description&gt;
		/// </summary> 
		/// <param name="element">String value.</param>
		public void SaveDescription(string element)
		{
			WriteContentOfPType1(element, m_SmartTagDef.Description);
		}
		#endregion
		#endregion
	}
}
