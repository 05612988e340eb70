/*
 * Builds the diagram's list of masters. The constructor registers a handler for the Master tag.
 * NewMaster creates a Master on the collection's element, fills it through MasterMapperVsdx using
 * the shared XmlHelper, and then adds it to the diagram.
 */
using com.aspose.visio.system.xmldom;

namespace Aspose.Diagram
{
    using global::Aspose.Diagram;

    internal class MastersMapperVsdx : XmlMapper
    {
        #region Fields

        Diagram m_diagram; 

        #endregion

        #region Constructor

        public MastersMapperVsdx(Diagram diagram, XmlHelper xmlHelper)
            : base(diagram.Masters.MyElement, xmlHelper)
        {
            this.m_diagram = diagram;
            this.FillKeyFunc();
        }

        #endregion

        #region Methods

        protected void FillKeyFunc()
        {
            this.GetKeyFunc().Add(VisXmlTags.Master, new DelegateHandle(this, VisXmlTags.Master));
        }

        public void NewMaster()
        {
            Master master = new Master(this.GetElement());
            MasterMapperVsdx mapper = new MasterMapperVsdx(this.m_diagram, master, this.GetXmlHelper());
            mapper.Load();
            // The master is added only after Load, so the collection receives a populated master.
            this.m_diagram.Masters.Add(master);
        }

        #endregion
    }
}
