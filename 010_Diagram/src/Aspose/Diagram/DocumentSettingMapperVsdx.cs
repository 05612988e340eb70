/*
 * Maps the VSDX document-settings part onto a DocumentSettings object. ReadAttributes pulls the
 * top page and the default style references from the root element. Each child element key then
 * dispatches to a handler that converts the element content and stores it. Enum settings are cast
 * from the reader's enum value, booleans and integers are parsed by the reader, and snap angles
 * are collected into a list.
 */
using Aspose.Diagram.Saving;
using Aspose.Diagram.Vsdx.Xml;
using XmlReaderVSDX = Aspose.Diagram.Vsdx.Xml.XmlReaderVSDX;

namespace Aspose.Diagram
{
	/// <summary>
	/// See 2.2.3.4 Document Settings Part
	/// </summary>
	internal class DocumentSettingMapperVsdx : XmlDataMapperVsdx
	{
		/// <summary>
		/// Settings object that every handler writes into; its node is the root this mapper reads.
		/// </summary>
		private DocumentSettings m_ds;

		public DocumentSettingMapperVsdx(DocumentSettings ds, VSDXXmlHelper vsdxXmlHelper) : base(ds.DocumentSettingsNode, vsdxXmlHelper)
		{
			m_ds = ds;
			FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			keyFuncMap["agn"] = new KeyFunction[] { new KeyFunction(this, "GlueSettings") };
			keyFuncMap["vo"] = new KeyFunction[] { new KeyFunction(this, "SnapSettings") };
			keyFuncMap["jb"] = new KeyFunction[] { new KeyFunction(this, "SnapExtensions") };
			keyFuncMap["jc"] = new KeyFunction[] { new KeyFunction(this, "SnapAngles") };
			keyFuncMap["vln"] = new KeyFunction[] { new KeyFunction(this, "SnapAngle") };
			keyFuncMap["alz"] = new KeyFunction[] { new KeyFunction(this, "DynamicGridEnabled") };
			keyFuncMap["ama"] = new KeyFunction[] { new KeyFunction(this, "ProtectStyles") };
			keyFuncMap["amb"] = new KeyFunction[] { new KeyFunction(this, "ProtectShapes") };
			keyFuncMap["amc"] = new KeyFunction[] { new KeyFunction(this, "ProtectMasters") };
			keyFuncMap["amd"] = new KeyFunction[] { new KeyFunction(this, "ProtectBkgnds") };
			keyFuncMap["vll"] = new KeyFunction[] { new KeyFunction(this, "CustomMenusFile") };
			keyFuncMap["vlm"] = new KeyFunction[] { new KeyFunction(this, "CustomToolbarsFile") };
			keyFuncMap["amu"] = new KeyFunction[] { new KeyFunction(this, "AttachedToolbars") };
		}

		/// <summary>
		/// Every lookup passes the current value as its fallback, so an attribute missing from the
		/// XML leaves that setting as it already was.
		/// </summary>
		protected override void ReadAttributes()
		{
			m_ds.TopPage = Reader.MoveToAttrScopedLookup("Page", m_ds.TopPage);
			m_ds.DefaultTextStyle = Reader.MoveToAttrScopedLookup("TextStyle", m_ds.DefaultTextStyle);
			m_ds.DefaultLineStyle = Reader.MoveToAttrScopedLookup("LineStyle", m_ds.DefaultLineStyle);
			m_ds.DefaultFillStyle = Reader.MoveToAttrScopedLookup("FillStyle", m_ds.DefaultFillStyle);
			m_ds.DefaultGuideStyle = Reader.MoveToAttrScopedLookup("GuideStyle", m_ds.DefaultGuideStyle);
		}

		public void LoadGlueSettings()
		{
			// The value from ReadElementContentAsEnum is cast directly to the enum type, with no
			// check against its defined members.
			m_ds.GlueSettings = (GlueSettings)Reader.ReadElementContentAsEnum();
		}

		public void LoadSnapSettings()
		{
			m_ds.SnapSettings = (SnapSettings)Reader.ReadElementContentAsEnum();
		}

		public void LoadSnapExtensions()
		{
			m_ds.SnapExtensions = (SnapExtensions)Reader.ReadElementContentAsEnum();
		}

		public void LoadSnapAngles()
		{
		}

		public void LoadSnapAngle()
		{
			// Each entry is appended, so several angle elements build the list in document order
			// and duplicates are kept.
			double snapAngle = Reader.ReadElementContentAsDouble();
			m_ds.SnapAngles.Add(snapAngle);
		}

		public void LoadDynamicGridEnabled()
		{
			m_ds.DynamicGridEnabled = Reader.ReadElementContentAsBool();
		}

		public void LoadProtectStyles()
		{
			m_ds.ProtectStyles = Reader.ReadElementContentAsBool();
		}

		public void LoadProtectShapes()
		{
			m_ds.ProtectShapes = Reader.ReadElementContentAsBool();
		}

		public void LoadProtectMasters()
		{
			m_ds.ProtectMasters = Reader.ReadElementContentAsBool();
		}

		public void LoadProtectBkgnds()
		{
			m_ds.ProtectBkgnds = Reader.ReadElementContentAsBool();
		}

		public void LoadCustomMenusFile()
		{
			// Stored as the raw text content, with no path checking done here.
			m_ds.CustomMenusFile = Reader.ReadContentAsString();
		}

		public void LoadCustomToolbarsFile()
		{
			m_ds.CustomToolbarsFile = Reader.ReadContentAsString();
		}

		public void LoadAttachedToolbars()
		{
			m_ds.AttachedToolbars = Reader.ReadElementContentAsInt();
		}
	}
}
