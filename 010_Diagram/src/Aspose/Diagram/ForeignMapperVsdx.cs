/*
 * Loads a shape's foreign-object block from vsdx XML into an existing Foreign. ReadAttributes
 * takes the Del flag and keeps the current value when the attribute is absent. Four registered
 * handlers pass the image offset and size cells to LoadAttribute, which fills those cell objects
 * in place.
 */
namespace Aspose.Diagram
{
    internal class ForeignMapperVsdx : ShapeSheetMapper
    {
        /// <summary>
        /// Set once from the constructor argument; every handler writes into this object.
        /// </summary>
        private Foreign m_Foreign = null;

        public ForeignMapperVsdx(Foreign foreign, IXmlHelper xmlHelper) : base(foreign.Node, xmlHelper)
        {
            m_Foreign = foreign;
            FillKeyFunc();
        }

        protected void FillKeyFunc()
        {
            m_KeysMap.Add(VsdxTag.ImgHeight, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadImgHeight)) });
            m_KeysMap.Add(VsdxTag.ImgOffsetX, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadImgOffsetX)) });
            m_KeysMap.Add(VsdxTag.ImgOffsetY, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadImgOffsetY)) });
            m_KeysMap.Add(VsdxTag.ImgWidth, new XmlKeyDescriptor[] { new XmlKeyDescriptor(this, nameof(LoadImgWidth)) });
        }

        protected override void ReadAttributes()
        {
            // The default for Del is the existing value, so reading an element without Del leaves
            // it unchanged.
            m_Foreign.Del = m_XmlHelper.GetAttribute(VsdxTag.Del, m_Foreign.Del);
        }

        public void LoadImgOffsetX()
        {
            // The image position and size cells are plain cells, so LoadAttribute alone reads
            // them.
            LoadAttribute(m_Foreign.ImgOffsetX);
        }

        public void LoadImgOffsetY()
        {
            LoadAttribute(m_Foreign.ImgOffsetY);
        }

        public void LoadImgWidth()
        {
            LoadAttribute(m_Foreign.ImgWidth);
        }

        public void LoadImgHeight()
        {
            LoadAttribute(m_Foreign.ImgHeight);
        }
    }
}
