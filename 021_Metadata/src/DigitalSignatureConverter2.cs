/*
 * Maps an external library signature to the metadata DigitalSignature. It copies the comments,
 * validity and sign time, and, only when a certificate holder is present, the certificate's raw
 * data and subject name.
 */
using GalnoRas.Metadata.Standards.Signing;

internal sealed class DigitalSignatureConverter2
{
    public DigitalSignature Convert(ZenbeMex.DigitalSignatures.DigitalSignature signature) {
        if (signature == null) {
            // A null input yields null.
            return null;
        }
        DigitalSignature result = new DigitalSignature();
        result.SetComments(signature.Comments);
        result.__n48eacca2251b4978a2d55ee9(signature.IsValid);
        result.__n48eacca2251b4978a2d55ee9(signature.SignTime);
        ZenbeMex.DigitalSignatures.CertificateHolder holder = signature.CertificateHolder;
        if (holder != null) {
            result.SetCertificateRawData(holder.Certificate.RawData);
            result.SetCertificateSubject(holder.Certificate.SubjectName.Name);
        }
        return result;
    }

}
