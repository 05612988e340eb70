/*
 * Reads a whole page sheet into a PageSheet. It merges the key maps of the mappers for page props,
 * layout, print props, theme props and ruler grid, then adds its own Users and Layers entries.
 * ReadAttributes resolves the sheet's style references. Every nested mapper gets the same
 * xmlHelper, so all their Load methods read through one helper.
 */
using Aspose.Diagram.Legacy;


namespace Aspose.Diagram
{
	internal class PageSheetMapperVsdx : PageSheetMapperBase
    {
		private Diagram m_Diagram;
        private PageSheet m_PageSheet;
		public PageSheetMapperVsdx(Diagram diagram, PageSheet pageSheet, IVSDXXMLHelper xmlHelper)
			: base(pageSheet.GetNode(), xmlHelper)
		{
			m_PageSheet = pageSheet;
			m_Diagram = diagram;
            FillKeyFuncPageSheet();
		}


		#region Fill Key Mapping

		/// <summary>
		/// Each nested map is merged whole, so its entries stay bound to their own mapper and write
		/// into the matching part of m_PageSheet. This is how PageMapperVsdx finds the theme props
		/// already filled.
		/// </summary>
		protected void FillKeyFuncPageSheet()
		{
			GetKeyFuncMap().Add(new PagePropsMapperVsdx(m_PageSheet.PageProps, m_xmlHelper).GetKeyFuncMap());
			GetKeyFuncMap().Add(new PageLayoutMapperVsdx(m_PageSheet.PageLayout, m_xmlHelper).GetKeyFuncMap());
			GetKeyFuncMap().Add(new PrintPropsMapperVsdx(m_PageSheet.PrintProps, m_xmlHelper).GetKeyFuncMap());
			GetKeyFuncMap().Add(new ThemePropsMapperVsdx(m_PageSheet.GetThemeProps(), m_xmlHelper).GetKeyFuncMap());
			GetKeyFuncMap().Add(new RulerGridMapperVsdx(m_PageSheet.RulerGrid, m_xmlHelper).GetKeyFuncMap());

			GetKeyFuncMap().Add("Users", new KeyFunc[] { new KeyFunc(this, "LoadUsers") });

			GetKeyFuncMap().Add("Layers", new KeyFunc[] { new KeyFunc(this, "LoadLayers") });
		}

		#endregion

        /// <summary>
        /// Style IDs fall back to -1 when absent. They are resolved through m_Diagram.StyleSheets,
        /// so the diagram's style sheets must already be loaded for the lookups to find them.
        /// </summary>
        protected override void ReadAttributes()
		{
			m_PageSheet.UniqueID = m_xmlHelper.ReadValue("UniqueID", m_PageSheet.UniqueID);

			int fillStyle = m_xmlHelper.ReadValue("FillStyle", -1);
			int lineStyle = m_xmlHelper.ReadValue("LineStyle", -1);
			int textStyle = m_xmlHelper.ReadValue("TextStyle", -1);

			m_PageSheet.LineStyle = m_Diagram.StyleSheets.GetStyleSheet(lineStyle);
			m_PageSheet.FillStyle = m_Diagram.StyleSheets.GetStyleSheet(fillStyle);
			m_PageSheet.TextStyle = m_Diagram.StyleSheets.GetStyleSheet(textStyle);
		}

		#region Property Readers
		/// <summary>
		/// Users and Layers are nested collections. Each one is loaded by its own mapper, which is
		/// started from GetDiagramNode().
		/// </summary>
		public void LoadUsers()
		{
			UsersMapperVsdx loader = new UsersMapperVsdx(GetDiagramNode(), m_PageSheet.Users, m_xmlHelper);
			loader.Load();
		}

		public void LoadLayers()
		{
			LayersMapperVsdx loader = new LayersMapperVsdx(GetDiagramNode(), m_PageSheet.Layers, m_xmlHelper);
			loader.Load();
		}


		#endregion
    }
}
