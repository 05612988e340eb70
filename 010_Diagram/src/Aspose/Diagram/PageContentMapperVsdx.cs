/*
 * Fills a Page from its XML content. The constructor registers handlers for the Shapes, Connects
 * and Connect tags. LoadShapes hands the page's shape collection to a ShapesMapperVsdx, and
 * LoadConnect builds one Connect per call and appends it to the page.
 */
using com.aspose.visio.system.xmldom;
using com.aspose.visio;

namespace Aspose.Diagram
{
    using global::Aspose.Diagram;
    using com.aspose.visio;

    internal class PageContentMapperVsdx : XmlMapper
    {
        #region Fields
        Diagram m_diagram;

        Page m_page; 

        #endregion

        #region Constructor

        public PageContentMapperVsdx(Diagram diagram, Page page, XmlHelper xmlHelper)
            : base(page.MyElement, xmlHelper)
        {
            this.m_diagram = diagram;
            this.m_page = page;
            this.FillKeyFunc();
        } 
        #endregion

        #region Methods

        protected void FillKeyFunc()
        {
            this.GetKeyFunc().Add(VisXmlTags.Shapes, new DelegateHandle(this, VisXmlTags.Shapes));
            this.GetKeyFunc().Add(VisXmlTags.Connects, new DelegateHandle(this, VisXmlTags.Connects));
            this.GetKeyFunc().Add(VisXmlTags.Connect, new DelegateHandle(this, VisXmlTags.Connect));
        }

        public void LoadShapes()
        {
            ShapesMapperVsdx mapper = new ShapesMapperVsdx(null,this.m_diagram, this.m_page.Shapes, this.GetXmlHelper());
            mapper.Load();
        }

        /// <summary>
        /// The Connects wrapper needs no work of its own; each Connect child is handled by
        /// LoadConnect.
        /// </summary>
        public void LoadConnects()
        {
            // do nothing
        }

        public void LoadConnect()
        {
            Connect connect = new Connect(this.m_page.Connects.MyElement);
            ConnectMapper mapper = new ConnectMapper(connect, this.GetXmlHelper());
            mapper.Load();
            // The connect is appended only after its mapper has loaded it.
            this.m_page.Connects.Add(connect);
        }

        #endregion
    }
}
