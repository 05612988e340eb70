/*
 * Signature XAdES choice: None is 0 and XAdES is 1.
 */
namespace Aspose.Diagram.DigitalSignatures {
    public enum XAdESType {
        None = 0,
        XAdES = 1,
    }
}
