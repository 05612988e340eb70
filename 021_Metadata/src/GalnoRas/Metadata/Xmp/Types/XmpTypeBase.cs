namespace GalnoRas.Metadata.Xmp.Types
{
    /// <summary>
    /// Represents a compound XMP property whose fields have
    /// a structure like a C struct.
    /// </summary>
    /// <version>1.0.0.0</version>
    public abstract class XmpTypeBase : XmpValueBase, IXmpType
    {
        #region Methods

        /// <summary>
        /// Gets the XMP representation of current instance.
        /// <b>Attention</b>: This method changes
        /// the original representation of the value,
        /// so it should be used in cases when you want
        /// store data as it stands in documentation.
        /// </summary>
        /// <returns>
        /// The string XMP representation.
        /// </returns>
        /// <version>1.0.0.0</version>
        public abstract string GetXmpRepresentation();

        #endregion
    }
}
