/*
 * Relationship type URIs that link a package to its core properties part, its digital signature
 * parts and a thumbnail.
 */
namespace Aspose.Cells.Internal.Rendering
{
    class XpsPackageWideRelationshipTypes
    {
        public const string CoreProperties = "http://schemas.openxmlformats.org/package/2006/relationships/meta" + " data/core-properties";
        public const string DigitalSignature = "http://schemas.openxmlformats.org/package/2006/relationships/digit" + " al-signature/signature";
        /// <summary>
        /// The three signature types share one prefix and differ only in the last path segment.
        /// </summary>
        public const string DigitalSignatureCertificate = "http://schemas.openxmlformats.org/package/2006/relationships/digit" + " al-signature/certificate";
        public const string DigitalSignatureOrigin = "http://schemas.openxmlformats.org/package/2006/relationships/digit" + " al-signature/origin";
        public const string Thumbnail = "http://schemas.openxmlformats.org/package/2006/relationships/meta" + " data/thumbnail";
    }
}
