using GalnoRas.Metadata.Xmp.Types.Basic;

namespace GalnoRas.Metadata.Xmp.Types.Complex.ResourceRef
{
    /// <summary>
    /// Represents the resource reference type.
    /// </summary>
    public sealed class ResourceRef : XmpComplexType
    {
        #region Public properties

        /// <summary>
        /// Gets or sets alternate paths for the resource on the user's system.
        /// </summary>
        public string[] AlternatePaths
        {
            // There are no backing fields: each property reads and writes the struct field map
            // under its own key.
            get { return this.GetArrayProperty(GalnoRasMetadataXmpConstants.xmp_resourceRef_alternatePaths); }
            set { this.SetProperty(GalnoRasMetadataXmpConstants.xmp_resourceRef_alternatePaths, value); }
        }

        /// <summary>
        /// Gets or sets the base URI for relative URLs in the containing document
        /// </summary>
        public string DocumentUri
        {
            get { return this.GetStringProperty(GalnoRasMetadataXmpConstants.xmp_resourceRef_documentURI); }
            set { this.SetProperty(GalnoRasMetadataXmpConstants.xmp_resourceRef_documentURI, value); }
        }

        /// <summary>
        /// Gets or sets the file path for the referenced resource.
        /// </summary>
        public string FilePathUri
        {
            get { return this.GetStringProperty(GalnoRasMetadataXmpConstants.xmp_resourceRef_filePath); }
            set { this.SetProperty(GalnoRasMetadataXmpConstants.xmp_resourceRef_filePath, value); }
        }

        /// <summary>
        /// Gets or sets the ID for the referenced resource.
        /// </summary>
        public string InstanceId
        {
            get { return this.GetStringProperty(GalnoRasMetadataXmpConstants.xmp_resourceRef_instanceID); }
            set { this.SetProperty(GalnoRasMetadataXmpConstants.xmp_resourceRef_instanceID, value); }
        }
        #endregion


        /// <summary>
        /// Output is exactly the struct-field lines from the base, so only properties that were set
        /// here appear in it.
        /// </summary>
        public override string GetXmpRepresentation()
        {
            return base.GetXmpRepresentation();
        }

    }
}
