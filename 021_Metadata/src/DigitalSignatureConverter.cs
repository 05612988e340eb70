/*
 * Maps a signature from the Aspose.Cells type into the library's own DigitalSignature by copying
 * its comments, validity flag and signing time.
 */
using GalnoRas.Metadata.Standards.Signing;

/// <summary>
/// Represents mapper of signature (Aspose.Cells to GalnoRas.Metadata).
/// </summary>
internal sealed class DigitalSignatureConverter
{
	public DigitalSignature ConvertSignature(Aspose.Cells.DigitalSignatures.DigitalSignature signature)
	{
		DigitalSignature sign = new DigitalSignature();
		sign.SetComments(signature.Comments);
		sign.SetIsValid(signature.IsValid);
		sign.SetSignTime(signature.SignTime);

		// The certificate subject and raw data are copied only when a certificate is present;
		// otherwise those two fields stay unset.
		if (signature.Certificate != null)
		{
			sign.SetCertificateSubject(signature.Certificate.Subject);
			sign.SetCertificateRawData(signature.Certificate.RawData);
		}

		return sign;
	}
}
