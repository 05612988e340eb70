/*
 * MIME content types for package-wide parts of an XPS package, covering core properties, digital
 * signature certificate, origin and XML signature parts, and relationship parts. They are kept as
 * constants so each part type is spelled once.
 */
namespace Aspose.Cells.Internal.Rendering
{
    class XpsPackageWideContentTypes
    {
        public const string CorePropertiesPart = "application/vnd.openxmlformats-package.core-properties+xml";
        public const string DigitalSignatureCertificatePart = "application/vnd.openxmlformats-package.digital-signature-certificate";
        public const string DigitalSignatureOriginPart = "application/vnd.openxmlformats-package.digital-signature-origin";
        public const string DigitalSignatureXMLSignaturePart = "application/vnd.openxmlformats-package.digital-signature-xmlsignature+xml";
        public const string RelationshipsPart = "application/vnd.openxmlformats-package.relationships+xml";
    }
}
