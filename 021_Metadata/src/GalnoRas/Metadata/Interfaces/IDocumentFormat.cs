namespace GalnoRas.Metadata.Interfaces
{
    using MetadataProperties;

    /// <summary>
    /// Provides method to extract all document
    /// properties directly from core specification fields.
    /// </summary>
    /// <version>1.0.0.0</version>
    public interface IDocumentFormat
    {
        /// <summary>
        /// Extracts all document properties directly from core specification fields.
        /// These fields are available without considering the underplayed Meta data standard format.
        /// </summary>
        /// <returns>The <see cref="MetadataPropertyCollection" />.</returns>
        /// <version>1.0.0.0</version>
        MetadataPropertyCollection ExtractDocumentProperties();
    }
}
