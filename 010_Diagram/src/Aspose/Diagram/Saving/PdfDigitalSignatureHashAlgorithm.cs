/*
 * Signature hash choices numbered 0 to 4, Sha1 being the default.
 */
namespace Aspose.Diagram.Saving {
    public enum PdfDigitalSignatureHashAlgorithm {
        Sha1,
        Sha256,
        Sha384,
        Sha512,
        Md5,
    }
}
