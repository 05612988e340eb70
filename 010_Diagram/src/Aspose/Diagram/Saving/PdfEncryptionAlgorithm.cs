/*
 * PDF encryption choices: RC4_40 as 0, the default, and RC4_128 as 1.
 */
namespace Aspose.Diagram.Saving {
    public enum PdfEncryptionAlgorithm {
        RC4_40,
        RC4_128,
    }
}
