namespace Aspose.Diagram
{
    /// <summary>
    /// Maps one DocProps object to and from VDX XML. The base class receives the object returned by
    /// GetBaseObject(), while the typed DocProps is kept here for the element-specific load and
    /// save methods.
    /// </summary>
    internal class DocPropsMapperXML : MapperXMLBase
    {
        /// <summary>
        /// Target that every Load method writes into and every Save method reads from.
        /// </summary>
        private DocProps m_DocProps;

        public DocPropsMapperXML(DocProps docProps, XmlHelper xmlHelper)
            : base(docProps.GetBaseObject(), xmlHelper)
        {
            m_DocProps = docProps;
        }

        protected override void FillKeyFunc()
        {
            // All seven elements are registered with the same key pair, Ufe followed by Value, so
            // adding an element means adding another entry of this shape.
            KeyFuncMap.Add(VdxStrings.OutputFormat,
           new KeyPair[]{
                        new KeyPair(this,VdxStrings.Ufe),
                        new KeyPair(this,VdxStrings.Value)});
            KeyFuncMap.Add(VdxStrings.LockPreview,
           new KeyPair[]{
                        new KeyPair(this,VdxStrings.Ufe),
                        new KeyPair(this,VdxStrings.Value)});
            KeyFuncMap.Add(VdxStrings.AddMarkup,
           new KeyPair[]{
                        new KeyPair(this,VdxStrings.Ufe),
                        new KeyPair(this,VdxStrings.Value)});
            KeyFuncMap.Add(VdxStrings.ViewMarkup,
           new KeyPair[]{
                        new KeyPair(this,VdxStrings.Ufe),
                        new KeyPair(this,VdxStrings.Value)});
            KeyFuncMap.Add(VdxStrings.PreviewQuality,
           new KeyPair[]{
                        new KeyPair(this,VdxStrings.Ufe),
                        new KeyPair(this,VdxStrings.Value)});
            KeyFuncMap.Add(VdxStrings.PreviewScope,
           new KeyPair[]{
                        new KeyPair(this,VdxStrings.Ufe),
                        new KeyPair(this,VdxStrings.Value)});
            KeyFuncMap.Add(VdxStrings.DocLangID,
           new KeyPair[]{
                        new KeyPair(this,VdxStrings.Ufe),
                        new KeyPair(this,VdxStrings.Value)});
        }

        protected override void ReadAttributes()
        {
            m_DocProps.Del = XmlHelperEx.GetBoolAttribute(XmlReaderDispatcher, VdxStrings.DelAttr, m_DocProps.Del);
        }

        protected override void SaveAttributes()
        {
            XmlWriterDispatcher.WriteAttr(VdxStrings.DelAttr, m_DocProps.Del);
        }

        #region Load elements
        public void LoadOutputFormat()
        {
            // OutputFormat keeps its Ufe and its Value as separate members, so the attribute and
            // the integer content are loaded separately. A cast from int to an enum does not
            // validate, so a number with no matching OutputFormatValue member is stored unchanged.
            LoadUfeAttribute(m_DocProps.OutputFormat.Ufe);
            m_DocProps.OutputFormat.Value = (OutputFormatValue)XmlHelperEx.GetIntData(XmlReaderDispatcher);
        }
        
        public void LoadLockPreview() 
        {
            // Unlike OutputFormat and PreviewScope, this property is passed as a whole object
            // rather than as its Ufe part plus a separately loaded value.
            LoadUfeAttribute(m_DocProps.LockPreview);
        }

        public void LoadAddMarkup()
        {
            LoadUfeAttribute(m_DocProps.AddMarkup);
        }

        public void LoadViewMarkup()
        {
            LoadUfeAttribute(m_DocProps.ViewMarkup);
        }

        public void LoadPreviewQuality()
        {
            LoadUfeAttribute(m_DocProps.PreviewQuality);
        }

        public void LoadPreviewScope()
        {
            LoadUfeAttribute(m_DocProps.PreviewScope.Ufe);
            // Same pattern as OutputFormat: the element's integer content is cast to
            // PreviewScopeValue without a range check.
            m_DocProps.PreviewScope.Value = (PreviewScopeValue)XmlHelperEx.GetIntData(XmlReaderDispatcher);
        }

        public void LoadDocLangID()
        {
            LoadUfeAttribute(m_DocProps.DocLangID);
        }
        #endregion

        #region Save elements
        /// <summary>
        /// The element parameter is the name written for this element; the enum value is cast back
        /// to int, mirroring the cast in LoadOutputFormat.
        /// </summary>
        public void SaveOutputFormat(string element)
        {
            SaveUfeElement(element, m_DocProps.OutputFormat.Ufe, (int)(m_DocProps.OutputFormat.Value));
        }

        public void SaveLockPreview(string element)
        {
            SaveUfeElement(element, m_DocProps.LockPreview);
        }

        public void SaveAddMarkup(string element)
        {
            SaveUfeElement(element, m_DocProps.AddMarkup);
        }

        public void SaveViewMarkup(string element)
        {
            SaveUfeElement(element, m_DocProps.ViewMarkup);
        }

        public void SavePreviewQuality(string element)
        {
            SaveUfeElement(element, m_DocProps.PreviewQuality);
        }

        public void SavePreviewScope(string element)
        {
            // Writes the Ufe part together with the enum as int, so a value loaded out of range is
            // written back as the same number.
            SaveUfeElement(element, m_DocProps.PreviewScope.Ufe, (int)(m_DocProps.PreviewScope.Value));
        }

        public void SaveDocLangID(string element)
        {
            SaveUfeElement(element, m_DocProps.DocLangID);
        }
        #endregion
    }
}
