/*
 * Configures a Signature with a Pkcs7Handler built with true. Constructors come in pairs over the
 * same base inputs: an image stream, nothing, a pfx path with password, or a pfx stream with
 * password. In each pair, one constructor keeps the handler's default digest and the other passes
 * a caller-chosen DigestHashAlgorithm to SetDigestAlgorithm. A timestamp constructor stores
 * TimestampSettings and passes no certificate.
 */
namespace DraneZo.Forms
{
    public sealed class PKCS7Detached : Signature
    {
        public PKCS7Detached(System.IO.Stream image)
            : base(image)
        {
            signatureHandler = new Pkcs7Handler(true);
        }

        public PKCS7Detached(System.IO.Stream image, DigestHashAlgorithm digestHashAlgorithm)
            : base(image)
        {
            Pkcs7Handler handler = new Pkcs7Handler(true);
            // The digest is set before the field is assigned, so signatureHandler only ever
            // receives an already configured handler.
            handler.SetDigestAlgorithm(digestHashAlgorithm);
            this.signatureHandler = handler;
        }

        public PKCS7Detached()
        {
            signatureHandler = new Pkcs7Handler(true);
        }

        public PKCS7Detached(DigestHashAlgorithm digestHashAlgorithm)
        {
            Pkcs7Handler handler = new Pkcs7Handler(true);
            handler.SetDigestAlgorithm(digestHashAlgorithm);
            this.signatureHandler = handler;
        }

        public PKCS7Detached(string pfx, string password)
            : base(pfx, password)
        {
            signatureHandler = new Pkcs7Handler(true);
        }

        public PKCS7Detached(string pfx, string password, DigestHashAlgorithm digestHashAlgorithm)
            : base(pfx, password)
        {
            Pkcs7Handler handler = new Pkcs7Handler(true);
            handler.SetDigestAlgorithm(digestHashAlgorithm);
            this.signatureHandler = handler;
        }

        public PKCS7Detached(System.IO.Stream pfx, string password)
            : base(pfx, password)
        {
            signatureHandler = new Pkcs7Handler(true);
        }

        public PKCS7Detached(TimestampSettings timestampSettings)
        {
            signatureHandler = new Pkcs7Handler(true);
            // There is no digest overload for the timestamp form, so it always uses the handler's
            // default digest.
            this.TimestampSettings = timestampSettings;
        }

        /// <summary>
        /// Stream counterpart of the path-based overload, with the same digest handling.
        /// </summary>
        public PKCS7Detached(System.IO.Stream pfx, string password, DigestHashAlgorithm digestHashAlgorithm)
            : base(pfx, password)
        {
            Pkcs7Handler handler = new Pkcs7Handler(true);
            handler.SetDigestAlgorithm(digestHashAlgorithm);
            this.signatureHandler = handler;
        }
    }
}
