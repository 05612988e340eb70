/*
 * Matches the outer DataConnections element and hands its content to a
 * DataConnectionsContentMapperVsdx bound to the diagram's own DataConnections collection.
 */
using System.Collections.Generic;

namespace Aspose.Diagram
{
    internal class DataConnectionsMapperVsdx : MapperTreeNodeVsdx
    {
        private Diagram m_Diagram;

        public DataConnectionsMapperVsdx(Diagram diagram, XmlHelper xmlHelper) :
            base(diagram.GetMother(), xmlHelper)
        {
            m_Diagram = diagram;

            FillKeyFunc();
        }

        protected void FillKeyFunc()
        {
            m_KeyFunc.Add("DataConnections",
                new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadDataConnections));
        }

        public void LoadDataConnections()
        {
            // The diagram's existing collection is filled in place rather than replaced.
            new DataConnectionsContentMapperVsdx(m_Diagram, m_Diagram.DataConnections, XmlHelperVsdx).Load();
        }
    }
}
