/*
 * Two PDF encryption choices: RC4_40 (0, the default) and RC4_128.
 */
namespace Aspose.Page.XPS.Presentation.Pdf;

internal enum PdfEncryptionAlgorithm
{
	RC4_40,
	RC4_128
}
