/*
 * Hash algorithm choices for PDF signatures. Sha1 is 0 and so the default.
 */
namespace Aspose.Page.XPS.Presentation.Pdf;

internal enum PdfDigitalSignatureHashAlgorithm
{
	Sha1,
	Sha256,
	Sha384,
	Sha512,
	Md5
}
