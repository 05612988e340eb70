/*
 * Matches the outer DataRecordSets element and delegates its content to a
 * DataRecordSetsContentMapperVsdx working on the same collection.
 */
using System.Collections.Generic;

namespace Aspose.Diagram
{
    internal class DataRecordsetsMapperVsdx : MapperTreeNodeVsdx
    {
        private DataRecordSetCollection m_dataRecordSets;
        private Diagram m_diagram;

        public DataRecordsetsMapperVsdx(Diagram diagram, DataRecordSetCollection sets, XmlHelper xmlHelper) :
            base(sets.Node, xmlHelper)
        {
            m_diagram = diagram;
            m_dataRecordSets = sets;

            FillKeyFunc();
        }

        protected void FillKeyFunc()
        {
            m_KeyFunc.Add("DataRecordSets",
                new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadDataRecordSets));
        }

        /// <summary>
        /// The empty override means any attributes on this level are not read here; the content
        /// mapper reads them.
        /// </summary>
        protected override void ReadAttributes()
        {
        }

        public void LoadDataRecordSets()
        {
            // The same collection and diagram are passed down, so the nested mapper fills the
            // caller's collection in place.
            new DataRecordSetsContentMapperVsdx(m_diagram, m_dataRecordSets, XmlHelperVsdx).Load();
        }
    }
}
