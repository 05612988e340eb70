/*
 * Holds the certificate and placement settings for signing documents. The certificate is kept as a
 * stream plus a password, which Signature reads to build a PKCS7Detached signer for each input. By
 * default a visible signature goes on page 1 in a fixed rectangle, with empty reason, contact and
 * location. A null Name means a new signature field is created instead of an existing one being
 * reused.
 */
namespace DraneZo.LowCode
{
    using System.IO;

    public sealed class SignOptions : OrganizerBaseOptions
    {
        internal Stream pfxStream;

        internal string pfxPassword;

        private int page = 1;

        private bool visible = true;

        private Rectangle rect = new Rectangle(10, 10, 110, 110, true);

        private string reason = string.Empty;

        private string contact = string.Empty;

        private string location = string.Empty;

        private string name = null;

        /// <summary>
        /// Private, so these options cannot be created without a certificate.
        /// </summary>
        private SignOptions()
        {
        }

        public SignOptions(string pfx, string password)
        {
            // Reads the certificate file into memory, so no file handle stays open; this one stream
            // is passed to every signature made from these options.
            pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            pfxPassword = password;
        }

        /// <summary>
        /// Keeps the caller's stream itself rather than a copy. It is read for every input signed
        /// with these options, so it has to stay usable until processing ends.
        /// </summary>
        public SignOptions(Stream pfx, string password)
        {
            pfxStream = pfx;
            pfxPassword = password;
        }

        public int PageNumber 
        { 
            get
            {
                return page;
            } 
            
            set
            {
                page = value;
            }
        }

        public bool Visible 
        {
            get
            {
                return visible;
            }

            set
            {
                visible = value;
            }
        }

        public Rectangle Rectangle
        {
            get
            {
                return rect;
            }

            set
            {
                rect = value;
            }
        }

        public string Reason
        {
            get
            {
                return reason;
            }

            set
            {
                reason = value;
            }
        }

        public string Contact
        {
            get
            {
                return contact;
            }

            set
            {
                contact = value;
            }
        }

        public string Location
        {
            get
            {
                return location;
            }

            set
            {
                location = value;
            }
        }

        /// <summary>
        /// When set, Signature looks for an existing signature field with this name. If none is
        /// found, it creates a new field with a generated name instead.
        /// </summary>
        public string Name
        {
            get
            {
                return name;
            }

            set
            {
                name = value;
            }
        }
    }
}
