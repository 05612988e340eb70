using Com.Aspose.Core.System;
using Com.Aspose.Diagram.Transformation;
using Aspose.Diagram;
using com.aspose.diagram;
using Aspose.Diagram.Drawing;

namespace Aspose.Diagram
{
	/// <summary>
	///Represents the mapper class of Page object for .vsdx format.
	/// </summary>
	class PagesMapperVsdx : MapperBase
	{
		private Diagram m_diagram;
		/// <summary>
		///Initializes a new instance of the <see cref="PagesMapperVsdx" /> class.
		/// </summary>
		public PagesMapperVsdx(Diagram diagram, XmlHelperBase xmlHelper) :base(diagram.Pages.GetRootNode(), xmlHelper)
		{

			m_diagram = diagram;
			FillKeyFunc();
		}

		/// <summary>
		/// Fills the key function.
		/// </summary>
		protected void FillKeyFunc()
		{
			// Each Page element gets its own Page built by NewPage; elements with other names are
			// not handled by this mapper.
			GetKeyFunc().Add("Page", new SetKey[] { new SetKey(this, "NewPage") });
		} 

		/// <summary>
		/// Handles the Page element.
		/// </summary>
		public void NewPage()
		{
			Page page = new Page(GetParentNode());
			// The page is filled before it is added, so Pages only ever receives a page whose
			// contents have already been loaded.
			new PageMapperVsdx(m_diagram, page, GetXmlHelper()).Load();
			m_diagram.Pages.Add(page);
		}
	}
}
