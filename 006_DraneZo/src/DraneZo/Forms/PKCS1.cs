/*
 * Configures a Signature to sign with a Pkcs1Handler; each constructor passes its image or its pfx
 * and password to the base class, then sets the handler.
 */
namespace DraneZo.Forms
{
    public sealed class PKCS1 : Signature
    {
        public PKCS1(System.IO.Stream image)
            : base(image)
        {
            signatureHandler = new Pkcs1Handler();
        }

        public PKCS1()
        {
            signatureHandler = new Pkcs1Handler();
        }

        public PKCS1(string pfx, string password)
            : base(pfx, password)
        {
            signatureHandler = new Pkcs1Handler();
        }

        public PKCS1(System.IO.Stream pfx, string password)
            : base(pfx, password)
        {
            signatureHandler = new Pkcs1Handler();
        }
    }
}
