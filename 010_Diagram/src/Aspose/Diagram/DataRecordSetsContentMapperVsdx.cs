/*
 * Reads the content of a DataRecordSets element: ReadAttributes takes the next id and the active
 * recordset id. Each DataRecordSet child is created on the collection's node, loaded by a nested
 * DataRecordSetMapperVsdx and then added.
 */
using System.Collections.Generic;

namespace Aspose.Diagram
{
    internal class DataRecordSetsContentMapperVsdx : MapperTreeNodeVsdx
    {
        private Diagram m_Diagram;
        private DataRecordSetCollection m_drs;

        public DataRecordSetsContentMapperVsdx(Diagram diagram, DataRecordSetCollection sets, XmlHelper xmlHelper) :
            base(sets.Node, xmlHelper)
        {
            m_Diagram = diagram;
            m_drs = sets;

            FillKeyFunc();
        }

        protected void FillKeyFunc()
        {
            m_KeyFunc.Add("DataRecordSet",
                new KeyValuePair<MapperTreeNodeVsdx, KeyMapper>(this, LoadDataRecordSet));
        }

        protected override void ReadAttributes()
        {
            // NextId is read as an unsigned integer, and the current value is the fallback.
            m_drs.NextId = XmlHelperVsdx.GetAttributeUInt("NextId", m_drs.NextId);
            m_drs.ActiveRecordsetId = XmlHelperVsdx.GetAttributeStr("ActiveRecordsetId", m_drs.ActiveRecordsetId);
        }

        public void LoadDataRecordSet()
        {
            // The new set is attached to the collection's node before its own mapper fills it.
            DataRecordSet drs = new DataRecordSet(m_drs.Node);

            new DataRecordSetMapperVsdx(m_Diagram, drs, XmlHelperVsdx).Load();

            // Adding after Load means the collection receives each set fully populated.
            m_drs.Add(drs);
        }
    }
}
