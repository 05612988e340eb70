/*
 * Builds a DigitalSignature summary from a form signature field, starting it as invalid.
 */
using DraneZo.Annotations;
using DraneZo.Forms;
using GalnoRas.Metadata.Standards.Signing;
using System.IO;
using System.Security.Cryptography.X509Certificates;
internal sealed class SignatureInfoReader
{
    public DigitalSignature ReadSignature(SignatureField field)
    {
        DigitalSignature digitalSignature = new DigitalSignature();
        digitalSignature.SetIsValid(false);
        Signature signature = field.Signature;
        // Validity comes from Verify, and the date and reason are copied over.
        if ((object)signature != null)
        {
            digitalSignature.SetIsValid(signature.Verify());
            digitalSignature.SetSignTime(signature.Date);
            digitalSignature.SetComments(signature.Reason);
            // The using block disposes the certificate stream even though the method returns
            // inside it.
            using (Stream stream = field.ExtractCertificate())
            {
                if (stream != null)
                {
                    byte[] rawData = BinaryStreamCodec.ReadAllBytes(stream);
                    X509Certificate certificate = new X509Certificate(rawData);
                    digitalSignature.SetCertificateSubject(certificate.Subject);
                    digitalSignature.SetCertificateRawData(rawData);
                }
                else
                {
                    // Without certificate bytes, the subject is taken from the signature's
                    // Authority.
                    digitalSignature.SetCertificateSubject(field.Signature.Authority);
                }
                return digitalSignature;
            }
        }
        // For an unsigned field, only the comments are set, to the field's full name, and IsValid
        // stays false.
        digitalSignature.SetComments(((Annotation)field).FullName);
        return digitalSignature;
    }
}
