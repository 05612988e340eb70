/*
 * Maps a TextXForm's XML element, which sets where and how the text block sits relative to the
 * shape, to and from a TextXForm object. FillKeyFunc registers seven tags: pin X and Y, width,
 * height, local pin X and Y, and angle. Each tag has a loader and a saver that pass one cell
 * through the base Load and Save unchanged. ReadAttributes and SaveAttributes handle only Del. The
 * TextXForm given to the constructor is the only state these methods share.
 */
namespace Aspose.Diagram
{
    internal class TextXFormMapperXML : StorageMapperXML
    {
        #region Fields

        private TextXForm m_TextXForm;

        #endregion

        #region Constructors

        /// <summary>
        /// The base is given textXForm.Element, so a null argument throws at construction.
        /// </summary>
        public TextXFormMapperXML(TextXForm textXForm, XmlHelper xmlHelper)
            : base(textXForm.Element, xmlHelper)
        {
            m_TextXForm = textXForm;
        }

        #endregion

        #region Methods

        protected override void FillKeyFunc()
        {
            // Slot 0 holds the loader and slot 1 the saver. The strings name the public methods
            // below and must stay in step with them; none of those methods is called directly in
            // this class.
            PropKeyMapperXML.Add(VisioConstants.TAG_TXTXFORM_TXTPINX, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTxtPinX"),
                new StorageMapperXML.KeyFunc(this, "SaveTxtPinX") });

            PropKeyMapperXML.Add(VisioConstants.TAG_TXTXFORM_TXTPINY, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTxtPinY"),
                new StorageMapperXML.KeyFunc(this, "SaveTxtPinY") });

            PropKeyMapperXML.Add(VisioConstants.TAG_TXTXFORM_TXTWIDTH, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTxtWidth"),
                new StorageMapperXML.KeyFunc(this, "SaveTxtWidth") });

            PropKeyMapperXML.Add(VisioConstants.TAG_TXTXFORM_TXTHEIGHT, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTxtHeight"),
                new StorageMapperXML.KeyFunc(this, "SaveTxtHeight") });

            PropKeyMapperXML.Add(VisioConstants.TAG_TXTXFORM_TXTLOCPINX, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTxtLocPinX"),
                new StorageMapperXML.KeyFunc(this, "SaveTxtLocPinX") });

            PropKeyMapperXML.Add(VisioConstants.TAG_TXTXFORM_TXTLOCPINY, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTxtLocPinY"),
                new StorageMapperXML.KeyFunc(this, "SaveTxtLocPinY") });

            PropKeyMapperXML.Add(VisioConstants.TAG_TXTXFORM_TXTANGLE, new StorageMapperXML.KeyFunc[] {
                new StorageMapperXML.KeyFunc(this, "LoadTxtAngle"),
                new StorageMapperXML.KeyFunc(this, "SaveTxtAngle") });
        }


        protected override void ReadAttributes()
        {
            // The existing Del is passed as the fallback, so an element without the attribute
            // keeps the current value.
            m_TextXForm.Del = this.XmlHelper.GetBool(VisioConstants.TAG_DEL, m_TextXForm.Del);
        }

        protected override void SaveAttributes()
        {
            // Writes Del as an attribute of the element, mirroring ReadAttributes.
            XmlPIWriter.WriteAttributeString(VisioConstants.TAG_DEL, m_TextXForm.Del);
        }


        #region Loads

        public void LoadTxtPinX()
        {
            // None of these cells has an enum part, so unlike the TextBlock and Tab mappers each
            // loader is a single base Load call.
            Load(m_TextXForm.TxtPinX);
        }


        public void LoadTxtPinY()
        {
            Load(m_TextXForm.TxtPinY);
        }


        public void LoadTxtWidth()
        {
            Load(m_TextXForm.TxtWidth);
        }


        public void LoadTxtHeight()
        {
            Load(m_TextXForm.TxtHeight);
        }


        public void LoadTxtLocPinX()
        {
            Load(m_TextXForm.TxtLocPinX);
        }


        public void LoadTxtLocPinY()
        {
            Load(m_TextXForm.TxtLocPinY);
        }


        public void LoadTxtAngle()
        {
            // The angle goes through the same generic Load as the lengths; nothing here converts
            // units.
            Load(m_TextXForm.TxtAngle);
        }
        #endregion


        #region Saves


        /// <summary>
        /// The caller passes the tag name, the same key that this method was registered under.
        /// </summary>
        public void SaveTxtPinX(string element)
        {
            Save(element, m_TextXForm.TxtPinX);
        }


        public void SaveTxtPinY(string element)
        {
            Save(element, m_TextXForm.TxtPinY);
        }


        public void SaveTxtWidth(string element)
        {
            Save(element, m_TextXForm.TxtWidth);
        }


        public void SaveTxtHeight(string element)
        {
            Save(element, m_TextXForm.TxtHeight);
        }


        public void SaveTxtLocPinX(string element)
        {
            Save(element, m_TextXForm.TxtLocPinX);
        }


        public void SaveTxtLocPinY(string element)
        {
            Save(element, m_TextXForm.TxtLocPinY);
        }


        public void SaveTxtAngle(string element)
        {
            // The last of the seven savers, matching the TAG_TXTXFORM_TXTANGLE entry.
            Save(element, m_TextXForm.TxtAngle);
        }

        #endregion


        #endregion  //Methods
    }
}
