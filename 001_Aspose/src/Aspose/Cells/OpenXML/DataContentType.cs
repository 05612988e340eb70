namespace Aspose.Cells.OpenXML
{
    ///<summary>
    /// Content type entry of the package
    ///</summary>
    class DataContentType
    {
        /// <summary>
        /// Is Extension?true:false
        /// </summary>
        internal bool IsDefault = false;
        /// <summary>
        /// Extension value
        /// </summary>
        internal string Extension = null;
        /// <summary>
        /// PartName value
        /// </summary>
        internal string PartName = null;
        /// <summary>
        /// ContentType value
        /// </summary>
        internal string ContentType = null;

        internal DataContentType()
        {
        }

        /// <summary>
        /// The parameter order differs from the field order. A default entry is matched by
        /// Extension and an override entry by PartName.
        /// </summary>
        internal DataContentType(bool isDefault, string partName, string contentType, string extension)
        {
            IsDefault = isDefault;
            PartName = partName;
            ContentType = contentType;
            Extension = extension;
        }

        /// <summary>
        /// Returns only the content type, which may be null.
        /// </summary>
        public override string ToString()
        {
            return ContentType;
        }
	}//end DataContentType
}
