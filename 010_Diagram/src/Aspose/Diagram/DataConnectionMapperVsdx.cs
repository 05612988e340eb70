/*
 * Copies the attributes of one DataConnection element onto the given DataConnection object. No
 * child paths are registered, so loading reads only the attributes in ReadAttributes.
 */
using System;

namespace Aspose.Diagram
{
    internal class DataConnectionMapperVsdx : MapperTreeNodeVsdx
    {
        private Diagram m_Diagram;
        private DataConnection m_dc;

        public DataConnectionMapperVsdx(Diagram diagram, DataConnection dataConnection, XmlHelper xmlHelper) :
            base(diagram.GetMother(), xmlHelper)
        {
            m_Diagram = diagram;
            m_dc = dataConnection;
        }

        protected void FillKeyFunc()
        {
        }

        protected override void ReadAttributes()
        {
            // A missing ID attribute gives 0 before the cast to UInt32.
            m_dc.ID = (UInt32)XmlHelperVsdx.GetAttributeInt("ID", 0);
            // The remaining string attributes each pass the object's current value as the
            // fallback.
            m_dc.FileName = XmlHelperVsdx.GetAttributeStr("FileName", m_dc.FileName);
            m_dc.ConnectionString = XmlHelperVsdx.GetAttributeStr("ConnectionString", m_dc.ConnectionString);
            m_dc.Command = XmlHelperVsdx.GetAttributeStr("Command", m_dc.Command);
            m_dc.Timeout = XmlHelperVsdx.GetAttributeStr("Timeout", m_dc.Timeout);
            m_dc.AlwaysUseConnectionFile = XmlHelperVsdx.GetAttributeStr("AlwaysUseConnectionFile", m_dc.AlwaysUseConnectionFile);
        }
    }
}
