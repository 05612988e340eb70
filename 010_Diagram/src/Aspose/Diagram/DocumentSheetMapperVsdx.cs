/*
 * Loads the document sheet of a VSDX diagram. Its name, ID and style references come from the root
 * attributes, and its cells go through handlers borrowed from DocPropsMapperVsdx. The merged
 * bindings keep their handlers, which write into m_DocumentSheet.DocProps. One extra key loads the
 * user list through UsersMapperVsdx.
 */
using Aspose.Diagram.Saving;
using Aspose.Diagram.Vsdx.Xml;
using XmlReaderVSDX = Aspose.Diagram.Vsdx.Xml.XmlReaderVSDX;

namespace Aspose.Diagram
{
	internal class DocumentSheetMapperVsdx : Vsdx.Constants.ShapeSheetMapperVsdx
	{
		private Diagram m_diagram;

		private DocumentSheet m_DocumentSheet;

		public DocumentSheetMapperVsdx(Diagram diagram, XmlHelperVsdx xmlHelper) : base(diagram.DocumentSheet.DocumentSheetNode, xmlHelper)
		{
			m_diagram = diagram;
			m_DocumentSheet = diagram.DocumentSheet;
			FillKeyFuncDocumentSheet();
		}

		protected void FillKeyFuncDocumentSheet()
		{
			// A temporary DocPropsMapperVsdx supplies its bindings. Its KeyFunctions still point
			// at that instance, so its handlers fill the sheet's DocProps.
			keyFuncMap.Merge(new DocPropsMapperVsdx(m_DocumentSheet.DocProps, this.XmlHelper).keyFuncMap);
			// Assigned after the merge, so this write is the final binding for the key.
			this.keyFuncMap["hj"] = new KeyFunction[] { new KeyFunction(this, "Users") };
		}

		protected override void ReadAttributes()
		{
			m_DocumentSheet.Name = Reader.MoveToAttrScopedLookup("Name", m_DocumentSheet.Name);
			m_DocumentSheet.NameU = Reader.MoveToAttrScopedLookup("NameU", m_DocumentSheet.NameU);
			m_DocumentSheet.UniqueID = Reader.MoveToAttrScopedLookup("UniqueID", m_DocumentSheet.UniqueID);
			// Each style ID is -1 when its attribute is absent, and that value goes to
			// GetStyleSheet like any other ID.
			int fillstyle = Reader.MoveToAttrScopedLookup("FillStyle", -1);
			int linestyle = Reader.MoveToAttrScopedLookup("LineStyle", -1);
			int textstyle = Reader.MoveToAttrScopedLookup("TextStyle", -1);
			m_DocumentSheet.FillStyle = m_diagram.StyleSheets.GetStyleSheet(fillstyle);
			m_DocumentSheet.LineStyle = m_diagram.StyleSheets.GetStyleSheet(linestyle);
			m_DocumentSheet.TextStyle = m_diagram.StyleSheets.GetStyleSheet(textstyle);
		}

		public void LoadUsers()
		{
			// The nested mapper shares this mapper's context and fills the sheet's Users
			// collection.
			new UsersMapperVsdx(this.DataMapperContext, m_DocumentSheet.Users, XmlHelper).Load();
		}
	}
}
