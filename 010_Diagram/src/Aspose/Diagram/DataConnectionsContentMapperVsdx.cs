/*
 * Reads the content of a DataConnections element: ReadAttributes takes its NextID, and each
 * DataConnection child is built into a new DataConnection. A nested DataConnectionMapperVsdx loads
 * each one before it is added to the collection.
 */
using System.Collections.Generic;

namespace Aspose.Diagram
{
    internal class DataConnectionsContentMapperVsdx : MapperTreeNodeVsdx
    {
        private Diagram m_Diagram;
        private DataConnectionCollection m_dcs;

        public DataConnectionsContentMapperVsdx(Diagram diagram, DataConnectionCollection dataConnections, XmlHelper xmlHelper) :
            base(diagram.GetMother(), xmlHelper)
        {
            m_Diagram = diagram;
            m_dcs = dataConnections;

            FillKeyFunc();
        }

        protected void FillKeyFunc()
        {
            m_KeyFunc.Add("DataConnection",
                new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadDataConnection));
        }

        protected override void ReadAttributes()
        {
            // The collection's current NextID is the fallback when the attribute is absent.
            m_dcs.NextID = XmlHelperVsdx.GetAttributeStr("NextID", m_dcs.NextID);
        }

        public void LoadDataConnection()
        {
            // A fresh object is created per child element, owned by the collection's mother.
            DataConnection dc = new DataConnection(m_dcs.GetMother());

            new DataConnectionMapperVsdx(m_Diagram, dc, XmlHelperVsdx).Load();

            // The object is added only after its attributes are loaded, so the collection receives
            // it filled.
            m_dcs.Add(dc);
        }
    }
}
