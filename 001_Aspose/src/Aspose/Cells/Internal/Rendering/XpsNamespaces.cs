/*
 * Constant XML namespace URIs for the package markup and the XPS page and document markup written
 * when an XPS document is produced.
 */
namespace Aspose.Cells.Internal.Rendering
{
    /// <summary>
    /// Contains all XML namespace constants used for generation of XPS document.
    /// </summary>
    class XpsNamespaces
    {
        /// <summary>
        /// The four openxmlformats URIs cover package-level markup: content types, core properties,
        /// signatures and relationships.
        /// </summary>
        public const string ContentTypes = "http://schemas.openxmlformats.org/package/2006/content-types";
        public const string CoreProperties = "http://schemas.openxmlformats.org/package/2006/metadata/core-properties";
        public const string DigitalSignatures = "http://schemas.openxmlformats.org/package/2006/digital-signature";
        public const string Relationships = "http://schemas.openxmlformats.org/package/2006/relationships";

        public const string DiscardControl = "http://schemas.microsoft.com/xps/2005/06/discard-control";
        public const string DocumentStructure = "http://schemas.microsoft.com/xps/2005/06/documentstructure";
        /// <summary>
        /// FixedDocument, FixedDocumentSequence and FixedPage share one URI, so elements of all
        /// three are written in a single namespace.
        /// </summary>
        public const string FixedDocument = "http://schemas.microsoft.com/xps/2005/06";
        public const string FixedDocumentSequence = "http://schemas.microsoft.com/xps/2005/06";
        public const string FixedPage = "http://schemas.microsoft.com/xps/2005/06";
        public const string PrintSchemaFramework = "http://schemas.microsoft.com/windows/2003/08/printing/printsche" + " maframework";
        public const string PrintSchemaKeywords = "http://schemas.microsoft.com/windows/2003/08/printing/printsche" + " makeywords";
        public const string ResourceDictionary = "http://schemas.microsoft.com/xps/2005/06/resourcedictionary-key";
        public const string SignatureDefinitions = "http://schemas.microsoft.com/xps/2005/06/signature-definitions";
        /// <summary>
        /// Same URI as DocumentStructure, so story fragments and document structure markup share
        /// one namespace.
        /// </summary>
        public const string StoryFragments = "http://schemas.microsoft.com/xps/2005/06/documentstructure";
    }
}
