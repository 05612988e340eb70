/*
 * Configures a Signature with a Pkcs7Handler built with false. Every constructor except the
 * parameterless one also sets the digest to Sha1, and the timestamp constructor also stores
 * TimestampSettings.
 */
namespace DraneZo.Forms
{
    public sealed class PKCS7 : Signature
    {
        /// <summary>
        /// Private, so callers outside this class cannot build this form from an image stream.
        /// </summary>
        private PKCS7(System.IO.Stream image)
            : base(image)
        {
            Pkcs7Handler handler = new Pkcs7Handler(false);
            handler.SetDigestAlgorithm(DigestHashAlgorithm.Sha1);
            this.signatureHandler = handler;
        }

        public PKCS7()
        {
            // Unlike the other constructors, this one never calls SetDigestAlgorithm, so the
            // handler keeps whatever digest Pkcs7Handler uses by default.
            signatureHandler = new Pkcs7Handler(false);
        }

        public PKCS7(string pfx, string password)
            : base(pfx, password)
        {
            Pkcs7Handler handler = new Pkcs7Handler(false);
            handler.SetDigestAlgorithm(DigestHashAlgorithm.Sha1);
            this.signatureHandler = handler;
        }

        public PKCS7(System.IO.Stream pfx, string password)
            : base(pfx, password)
        {
            Pkcs7Handler handler = new Pkcs7Handler(false);
            handler.SetDigestAlgorithm(DigestHashAlgorithm.Sha1);
            this.signatureHandler = handler;
        }

        public PKCS7(TimestampSettings timestampSettings)
        {
            Pkcs7Handler handler = new Pkcs7Handler(false);
            handler.SetDigestAlgorithm(DigestHashAlgorithm.Sha1);
            this.signatureHandler = handler;
            // Set after the handler, with no image or certificate passed to the base constructor.
            this.TimestampSettings = timestampSettings;
        }
    }
}
