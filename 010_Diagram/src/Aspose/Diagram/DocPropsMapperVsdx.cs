/*
 * Reads the document-properties cells of a VSDX document sheet into a DocProps object. Each key is
 * bound to a Load method that first fills the cell's formula part through the base Load. For enum
 * and integer cells, the handler then reads the V attribute into the typed value.
 * DocumentSheetMapperVsdx merges this map into its own, so these handlers also run while a
 * document sheet loads.
 */
using Aspose.Diagram.Saving;
using Aspose.Diagram.Vsdx.Xml;
using XmlReaderVSDX = Aspose.Diagram.Vsdx.Xml.XmlReaderVSDX;

namespace Aspose.Diagram
{
	/// <summary>
	/// See 2.2.3.1 Document Properties Part
	/// </summary>
	internal class DocPropsMapperVsdx : XmlDataMapperVsdx
	{
		private DocProps m_DocProps;

		public DocPropsMapperVsdx(DocProps docProps, XmlHelperVsdx xmlHelper) : base(docProps.DocPropertiesNode, xmlHelper)
		{
			m_DocProps = docProps;
			FillKeyFunc();
		}

		protected void FillKeyFunc()
		{
			keyFuncMap["mx"] = new KeyFunction[] { new KeyFunction(this, "OutputFormat") };
			keyFuncMap["hg"] = new KeyFunction[] { new KeyFunction(this, "LockPreview") };
			keyFuncMap["hh"] = new KeyFunction[] { new KeyFunction(this, "AddMarkup") };
			keyFuncMap["hn"] = new KeyFunction[] { new KeyFunction(this, "ViewMarkup") };
			keyFuncMap["go"] = new KeyFunction[] { new KeyFunction(this, "PreviewQuality") };
			keyFuncMap["gp"] = new KeyFunction[] { new KeyFunction(this, "PreviewScope") };
			keyFuncMap["on"] = new KeyFunction[] { new KeyFunction(this, "DocLangID") };
		}

		public void LoadOutputFormat()
		{
			Load(m_DocProps.OutputFormat.Ufe);
			// A missing V attribute yields int.MinValue, which is cast to the enum unchanged.
			m_DocProps.OutputFormat.Value = (OutputFormatValue)Reader.MoveToAttrScopedLookup("V", int.MinValue);
		}

		public void LoadLockPreview()
		{
			Load(m_DocProps.LockPreview);
		}

		public void LoadAddMarkup()
		{
			Load(m_DocProps.AddMarkup);
		}

		public void LoadViewMarkup()
		{
			Load(m_DocProps.ViewMarkup);
		}

		public void LoadPreviewQuality()
		{
			Load(m_DocProps.PreviewQuality);
		}

		public void LoadPreviewScope()
		{
			Load(m_DocProps.PreviewScope.Ufe);
			m_DocProps.PreviewScope.Value = (PreviewScopeValue)Reader.MoveToAttrScopedLookup("V", int.MinValue);
		}

		public void LoadDocLangID()
		{
			Load(m_DocProps.DocLangID.Ufe);
			string v = Reader.MoveToAttrScopedLookup("V", string.Empty);
			m_DocProps.DocLangID.Value = XmlHelperVsdx.ConvertInt32(v);
			// The stream context carries the diagram being read. Its DocLangID is set here only
			// while it is still negative, so a language ID that is already assigned is never
			// overwritten.
			Diagram.DiagramStreamContext context = (Diagram.DiagramStreamContext)DataMapperContext.LScope.Context;
			Diagram doc = context.StreamContext;
			if (doc != null && doc.DocLangID < 0)
			{
				doc.DocLangID = m_DocProps.DocLangID.Value;
			}
		}
	}
}
