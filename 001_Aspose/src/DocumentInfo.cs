using Aspose.Cells.Rendering;

/// <summary>
/// MetaData to be included in the output PDF file.
/// </summary>
internal sealed class DocumentInfo : FontMetricsBase {
        private string title;
        private string subject;
        private string keywords;
        private string creator;
        private string producer;
        private string application;
        /// <summary>
        /// Left as default(DateTime) until a setter is called.
        /// </summary>
        private System.DateTime creationDate;
        private System.DateTime modificationDate;
        /// <summary>
        /// Custom property names in this list are skipped by WriteProperties. Matching is exact and
        /// case-sensitive, since ArrayList.Contains uses string equality.
        /// </summary>
        private readonly System.Collections.ArrayList reservedKeys = new System.Collections.ArrayList();

        /// <summary>
        /// The nine excluded names are fixed here. This list is private and nothing else in the
        /// class adds to or removes from it.
        /// </summary>
        public DocumentInfo(BlockStore store) : base(store) {
            reservedKeys.Add(StringTable.Get(-301373072));
            reservedKeys.Add(StringTable.Get(-301291166));
            reservedKeys.Add(StringTable.Get(-301400646));
            reservedKeys.Add(StringTable.Get(-301253246));
            reservedKeys.Add(StringTable.Get(-301291171));
            reservedKeys.Add(StringTable.Get(-301291185));
            reservedKeys.Add(StringTable.Get(-301289800));
            reservedKeys.Add(StringTable.Get(-301289811));
            reservedKeys.Add(StringTable.Get(-301289825));
        }

        /// <summary>
        /// The title of the document.
        /// </summary>
        public string GetTitle() {
            return title;
        }

        /// <summary>
        /// The title of the document.
        /// </summary>
        public void SetTitle(string value) {
            title = value;
        }

        /// <summary>
        /// The subject of the document.
        /// </summary>
        public string GetSubject() {
            return subject;
        }

        /// <summary>
        /// The subject of the document.
        /// </summary>
        public void SetSubject(string value) {
            subject = value;
        }

        /// <summary>
        /// Keywords associated with the document, typically in the form 'keyword1 keyword2...'
        /// </summary>
        public string GetKeywords() {
            return keywords;
        }

        /// <summary>
        /// Keywords associated with the document, typically in the form 'keyword1 keyword2...'
        /// </summary>
        public void SetKeywords(string value) {
            keywords = value;
        }

        /// <summary>
        /// The name of the person who created the document.
        /// </summary>
        public string GetCreator() {
            return creator;
        }

        /// <summary>
        /// The name of the person who created the document.
        /// </summary>
        public void SetCreator(string value) {
            creator = value;
        }

        /// <summary>
        /// The date and time the document was created.
        /// </summary>
        public System.DateTime GetCreationDate() {
            return creationDate;
        }

        /// <summary>
        /// The date and time the document was created.
        /// </summary>
        public void SetCreationDate(System.DateTime value) {
            creationDate = value;
        }

        /// <summary>
        /// The date and time the document was most recently modified.
        /// </summary>
        public System.DateTime GetModificationDate() {
            return modificationDate;
        }

        /// <summary>
        /// The date and time the document was most recently modified.
        /// </summary>
        public void SetModificationDate(System.DateTime value) {
            modificationDate = value;
        }

        // Setter and getter for the Producer.
        internal string GetProducer() {
            return producer;
        }

        internal void SetProducer(string value) {
            producer = value;
        }

        /// <summary>
        /// Get Application
        /// </summary>
        internal string GetApplication() {
            return application;
        }

        /// <summary>
        /// Set Application
        /// </summary>
        /// <param name="value">The Application.</param>
        internal void SetApplication(string value) {
            application = value;
        }

        /// <summary>
        /// Overridden Write method for writing the meta data into the pdf output.
        /// </summary>
        /// <param name="writer">Writer that receives the output pdf data.</param>
        public override void WriteProperties(PdfWriter2 writer) {
            // The object and dictionary are opened in this order and must be closed in the reverse
            // order at the end.
            writer.BeginObject(this);
            writer.BeginDictionary();
            // The settings object is given this document as its parent before it is written, and
            // it is written ahead of every text entry.
            if (ApplicationInfo2.GetSettings() != null) {
                ApplicationInfo2.GetSettings().SetParent(this);
                writer.WriteValue(ApplicationInfo2.GetSettings());
            }

            // Each text entry is passed on even when its field was never set. Nothing here filters
            // null values.
            writer.WriteText(StringTable.Get(-301289847), title);
            writer.WriteText(StringTable.Get(-301289852), subject);
            writer.WriteText(StringTable.Get(-301289738), keywords);
            writer.WriteText(StringTable.Get(-301289753), creator);
            writer.WriteText(StringTable.Get(-301289769), producer);
            writer.WriteText(StringTable.Get(-301289785), application);
            // According to the PDF Reference documentation for version 1.4 Appendix H, 6.4.3, part II
            // Line: 2149: The modification date must be identical to the document's creation date.
            writer.WriteValue(StringTable.Get(-301289936), creationDate);
            writer.WriteValue(StringTable.Get(-301289948), creationDate);
            // Custom properties are written only in Standard mode. Each name is written with the
            // fixed prefix, and each value must be a string or the cast throws
            // InvalidCastException.
            if (ApplicationInfo2.GetKeyStore().GetCustomPropertiesExport() == PdfCustomPropertiesExport.Standard)
            {
                foreach (string property in ApplicationInfo2.GetKeyStore().GetCustomProperties().Keys)
                {
                    if (!reservedKeys.Contains(property))
                        writer.WriteText(StringTable.Get(-301357307) + property, (string)(ApplicationInfo2.GetKeyStore().GetCustomProperties())[property]);
                }
            }

            writer.EndDictionary();
            writer.EndObject(this);
        }
}
