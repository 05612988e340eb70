/*
 * Loads a shape's foreign data from vsdx XML. ReadAttributes copies the element's attributes into
 * an existing ForeignData, and the Img child goes to LoadImage, which resolves a relationship id
 * to binary content held by the XML helper. Each attribute read uses the object's current value as
 * its default, so an absent attribute leaves that value unchanged. LoadImage copies image, OLE and
 * object bytes from the resolved ForeignData onto this one, and for some large object payloads it
 * rewrites a few bytes before storing them.
 */
namespace Aspose.Diagram
{
    internal class ForeignDataMapperVsdx : ShapeSheetMapper
    {
        private ForeignData m_ForeignData = null;

        public ForeignDataMapperVsdx(ForeignData foreignData, IXmlHelper xmlHelper) : base(foreignData.Node, xmlHelper)
        {
            m_ForeignData = foreignData;
            FillKeyFunc();
        }

        protected override void ReadAttributes()
        {
            // The current ForeignType is converted to its vsdx string to serve as the default, and
            // the result is converted back, so a missing attribute returns the current enum value.
            m_ForeignData.ForeignType = TypeVsdxMap.ToForeignType(m_XmlHelper.GetAttribute(VsdxTag.ForeignType,
                TypeVsdxMap.ToVsdx(m_ForeignData.ForeignType)));
            m_ForeignData.ObjectType = (ObjectType)m_XmlHelper.GetAttribute(VsdxTag.ObjectType, (int)m_ForeignData.ObjectType);
            m_ForeignData.ShowAsIcon = m_XmlHelper.GetAttribute(VsdxTag.ShowAsIcon, m_ForeignData.ShowAsIcon);
            m_ForeignData.ObjectWidth = m_XmlHelper.GetAttribute(VsdxTag.ObjectWidth, m_ForeignData.ObjectWidth);
            m_ForeignData.ObjectHeight = m_XmlHelper.GetAttribute(VsdxTag.ObjectHeight, m_ForeignData.ObjectHeight);
            m_ForeignData.MappingMode = m_XmlHelper.GetAttribute(VsdxTag.MappingMode, m_ForeignData.MappingMode);
            m_ForeignData.ExtentX = m_XmlHelper.GetAttribute(VsdxTag.ExtentX, m_ForeignData.ExtentX);
            m_ForeignData.ExtentY = m_XmlHelper.GetAttribute(VsdxTag.ExtentY, m_ForeignData.ExtentY);
            m_ForeignData.CompressionType = TypeVsdxMap.ToCompressionType(m_XmlHelper.GetAttribute(VsdxTag.CompressionType,
                TypeVsdxMap.ToVsdx(m_ForeignData.CompressionType)));
            m_ForeignData.CompressionLevel = m_XmlHelper.GetAttribute(VsdxTag.CompressionLevel, m_ForeignData.CompressionLevel);
        }

        protected void FillKeyFunc()
        {
            m_KeysMap.Add(VsdxTag.Img, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadImage)) });
        }

        public void LoadImage()
        {
            // A missing RelId attribute gives an empty string, which is stored and then used
            // unchanged for the lookup.
            string relId = m_XmlHelper.GetAttribute(VsdxTag.RelId, string.Empty);
            m_ForeignData.RelId = relId;
            ForeignData foreignData = m_XmlHelper.GetForeignData(relId);
            // When nothing is found under this id, only RelId is kept and the data fields stay as
            // they were.
            if (foreignData == null)
            {
                return;
            }
            // Arrays are assigned by reference, so this object shares buffers with the resolved
            // one.
            m_ForeignData.ImageData = foreignData.ImageData;
            m_ForeignData.OleData = foreignData.OleData;
            m_ForeignData.ObjectData = foreignData.ObjectData;
            m_ForeignData.ObjectSourceFullName = foreignData.ObjectSourceFullName;
            m_ForeignData.Value = foreignData.ImageData;
            if (foreignData.ObjectData != null)
            {
                // Object bytes replace the OLE data that was copied just above.
                m_ForeignData.OleData = foreignData.ObjectData;
                // The rewrite happens only when the source name contains the Excel_97_2003 tag and
                // the payload is longer than 4096 bytes; the length check keeps the fixed offsets,
                // up to 1119, inside the array.
                if (foreignData.ObjectSourceFullName != null &&
                    foreignData.ObjectSourceFullName.IndexOf(VsdxTag.Excel_97_2003) != -1 &&
                    foreignData.ObjectData.Length > 4096)
                {
                    SetDocData(foreignData.ObjectData);
                }
                // Data receives the same array, including any rewrite, because SetDocData changed
                // it in place.
                m_ForeignData.Data = foreignData.ObjectData;
            }
        }

        /// <summary>
        /// Writes four fixed byte values at fixed offsets in place, so the change shows through
        /// every reference to the array, including the resolved ForeignData's ObjectData.
        /// </summary>
        private void SetDocData(byte[] data)
        {
            data[1105] = 9;
            data[1106] = 2;
            data[1112] = 192;
            data[1119] = 70;
        }
    }
}
