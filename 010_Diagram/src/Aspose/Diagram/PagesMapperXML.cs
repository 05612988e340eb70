/*
 * Maps a diagram's page collection to and from XML. On load, each page element calls LoadPage,
 * which builds a Page, fills it through PageMapperXML, adds it to the collection and then re-links
 * connectors on that page. On save, each page is written through its own PageMapperXML, but only
 * the first page when UseDiagramBackground is set.
 */
using System;
namespace Aspose.Diagram
{
	/// <summary>
	/// PagesMapperXML class.
	/// </summary>
	internal class PagesMapperXML : CollMapper
	{
		private Diagram m_diagram;
        private MapperXMLFactory m_MapperXMLFactory;

        /// <summary>
        /// Initializes a new instance of the PagesMapperXML class. 
        /// </summary>
        /// <param name="diagram">Diagram.</param>
        /// <param name="xmlHelper">XMLHelper.</param>
        /// <param name="mapperXMLFactory">Mapper xml factory.</param>
        public PagesMapperXML(Diagram diagram, XMLHelper xmlHelper, MapperXMLFactory mapperXMLFactory) :
            base(diagram.Pages.Parent, xmlHelper)
        {
            this.m_diagram = diagram;
            this.m_MapperXMLFactory = mapperXMLFactory;
        }

        /// <summary>
        /// Fills key func.
        /// </summary>
        protected override void FillKeyFunc()
		{
            // Only a load handler is registered for the page key, because pages are written in
            // SaveChildElements.
            this.FuncSetForWrite(PAGES.PAGE,
                new Func(this, nameof(LoadPage)));
		}
		    /// <summary>
		    /// Reads the child elements.
		    /// </summary>
		protected override void ReadChildElements()
		{
			base.ReadChildElements();

			// Runs after the base call has read every child page element.
			this.m_diagram.Pages.SetToRead();
		}
        /// <summary>
        /// Saves the child elements.
        /// </summary>
        protected override void SaveChildElements()
		{
			int count = this.m_diagram.Pages.Count;
			if(this.m_diagram.UseDiagramBackground)
			{
				// With UseDiagramBackground, the loop saves only Pages[0].
				count = 1;
			}
			for(int i =0;i<count;i++)
			{
				new PageMapperXML(this.m_diagram,
					this.m_diagram.Pages[i],this.m_XMLHelper,
					this.m_MapperXMLFactory).Save();
			}
		}

        //Load methods.

        /// <summary>
        /// Loads the page.
        /// </summary>
        public void LoadPage()
        {
            Page page = new Page(this.m_diagram.Pages.Parent);
            // Uses the XmlHelper of the mapper currently dispatching, so the page reads from the
            // current child element.
            new PageMapperXML(this.m_diagram, page,
                this.m_currentMapper.XmlHelper, this.m_MapperXMLFactory).Load();

            // The page is added only after it is fully loaded.
            this.m_diagram.Pages.Add(page);

            Shape fromShape;

            foreach (Connect item in page.Connects)
            {
                fromShape = page.Shapes.GetShape(item.FromSheet);
                Connect connect = page.Connects.GetConnect(item.FromSheet, item.ToSheet);
                // Linking needs a matching connect and a from-shape with a bound XForm and no
                // geometry.
                if (connect != null && fromShape != null && fromShape.XForm.BoundXForm && fromShape.Geoms.Count == 0)
                {
                    ConnectLinker.Link(page.Shapes.GetShape(item.ToSheet),
                        page.Shapes.GetShape(connect.ToSheet), fromShape, page);
                }

            }

        }

    }
}
