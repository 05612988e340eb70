using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for [adding digital signature]
    /// </summary>
    public sealed class SignOptions : OrganizerBaseOptions
    {
        // Stream to the PFX file containing the user certificate and private key.
        internal Stream PfxStream;
        // Password to PFX document containing the user certificate and private key
        internal string PfxPassword;
        // Number of page for insert the signature.
        private int pageNumber;
        // Toggle visible signature
        private bool visible;
        // Area position for visible signature
        private Rectangle rectangle;
        // Reason for the signature.
        private string reason;
        // Contact information.
        private string contact;
        // Location of the signed document.
        private string location;
        // Name of the signature field
        private string name;


        /// <summary>
        /// Constructor for SignOptions
        /// </summary>
        SignOptions()
        {
            // Page numbers are 1-based; the default is the first page.
            pageNumber = 1;
            // Visible by default, in a box with corners (10,10) and (110,110), that is 100 by 100.
            Visible = true;
            Rectangle = new Rectangle(10, 10, 110, 110, true);
            // Empty strings rather than null, because these values are copied onto the PKCS7
            // object as they are.
            Reason = string.Empty;
            Contact = string.Empty;
            Location = string.Empty;
            // A null name makes signing always create a new signature field.
            Name = null;
        }

        /// <summary>
        /// Constructor for SignOptions
        /// </summary>
        /// <param name="pfx">Path to the PFX file containing the user certificate and private key.</param>
        /// <param name="password">Password to PFX document containing the user certificate and private key</param>
        public SignOptions(string pfx, string password) : this()
        {
            // Read into memory at once, so no file handle stays open; a missing file throws here,
            // at construction.
            PfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            this.PfxPassword = password;
        }

        /// <summary>
        /// Constructor for SignOptions
        /// </summary>
        /// <param name="pfx">Stream to the PFX file containing the user certificate and private key.</param>
        /// <param name="password">Password to PFX document containing the user certificate and private key</param>
        public SignOptions(Stream pfx, string password) : this()
        {
            // Kept by reference and read when signing, so the stream must remain open until
            // Process runs.
            this.PfxStream = pfx;
            this.PfxPassword = password;
        }

        /// <summary>
        /// Page number for insert a signature
        /// </summary>
        public int PageNumber
        {
            get { return pageNumber; }
            // Used only when a new field is created, as an index into the document's pages.
            set { pageNumber = value; }
        }

        /// <summary>
        /// Visible or not last inserted signature on the page
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            // For an existing named field, false collapses its rectangle to Rectangle.Trivial.
            set { visible = value; }
        }

        /// <summary>
        /// Rectangle for visible signature
        /// </summary>
        public Rectangle Rectangle
        {
            get { return rectangle; }
            // When reusing an existing field, a null value leaves that field's rectangle
            // unchanged.
            set { rectangle = value; }
        }

        /// <summary>
        /// Reason for the signature.
        /// </summary>
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        /// <summary>
        /// Contact information.
        /// </summary>
        public string Contact
        {
            get { return contact; }
            set { contact = value; }
        }

        /// <summary>
        /// Physical location of the signed document.
        /// </summary>
        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// Name of the signature field to sign.
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
