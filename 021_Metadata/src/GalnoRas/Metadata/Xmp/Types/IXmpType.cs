namespace GalnoRas.Metadata.Xmp.Types
{
    /// <summary>
    /// XMP type.
    /// </summary>
    /// <version>1.0.0.0</version>
    public interface IXmpType
    {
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
        string GetXmpRepresentation();
    }
}
