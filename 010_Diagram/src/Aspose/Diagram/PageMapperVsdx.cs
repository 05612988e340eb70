/*
 * Reads one page element into a Page object. ReadAttributes copies the page's own attributes. The
 * key map sends the PageSheet child to a PageSheetMapperVsdx and the Rel child to LoadRelId. The
 * Diagram is kept so the page sheet can resolve style sheets and the page GUID can come from the
 * diagram's theme manager.
 */
namespace Aspose.Diagram
{
	internal class PageMapperVsdx : MapperBase
	{
        private Page m_Page;
		private Diagram m_diagram;

        public PageMapperVsdx(Diagram diagram, Page page, IVSDXXMLHelper xmlHelper)
			: base(page.GetNode(), xmlHelper)
		{
			m_diagram = diagram;
			m_Page = page;
            FillKeyFunc();
		}

        #region Fill Key Mapping
        protected void FillKeyFunc()
        {
			GetKeyFuncMap().Add("PageSheet", new KeyFunc[] { new KeyFunc(this, "LoadPageSheet") });
			
            GetKeyFuncMap().Add("Rel", new KeyFunc[] { new KeyFunc(this, "LoadRelId") });
        }
        #endregion

        /// <summary>
        /// Each attribute falls back to the Page's current value, so a missing attribute leaves
        /// that value unchanged. BackPage instead falls back to -1 before reaching SetBackPage.
        /// </summary>
        protected override void ReadAttributes()
		{
			m_Page.ID = m_xmlHelper.ReadValue("ID", m_Page.ID);
			m_Page.Name = m_xmlHelper.ReadValue("Name", m_Page.Name);
			m_Page.NameU = m_xmlHelper.ReadValue("NameU", m_Page.NameU);
			m_Page.Background = m_xmlHelper.ReadValue("Background", m_Page.Background);

			m_Page.SetBackPage(m_xmlHelper.ReadValue("BackPage", -1));

            m_Page.ViewScale = m_xmlHelper.ReadValue("ViewScale", m_Page.ViewScale);
			m_Page.ViewCenterX = m_xmlHelper.ReadValue("ViewCenterX", m_Page.ViewCenterX);
			m_Page.ViewCenterY = m_xmlHelper.ReadValue("ViewCenterY", m_Page.ViewCenterY);

			m_Page.ReviewerID = m_xmlHelper.ReadValue("ReviewerID", m_Page.ReviewerID);
		}

        #region Property Readers

        /// <summary>
        /// The order matters: Load must finish first because it fills the theme props through the
        /// merged ThemePropsMapperVsdx entries, and the GUID lookup reads those props.
        /// </summary>
        public void LoadPageSheet()
		{
			PageSheetMapperVsdx loader = new PageSheetMapperVsdx(m_diagram, m_Page.PageSheet, m_xmlHelper);
			loader.Load();

			m_Page.SetGUID(m_diagram.GetThemeManager().GetPageSheetGUID(m_Page.PageSheet.GetThemeProps()));
		}

		public void LoadRelId()
		{
            m_Page.SetRelId(m_xmlHelper.ReadValue("Rel", string.Empty));
        }

        #endregion
    }
}
