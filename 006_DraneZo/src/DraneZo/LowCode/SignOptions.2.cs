using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides options to add signature on PDF files.
    /// </summary>
    public sealed class SignOptions : OrganizerBaseOptions
    {
        /// <summary>
        /// Read by Signature for every input when it builds the PKCS7Detached signer.
        /// </summary>
        internal Stream pfxStream;
        internal string pfxPassword;
        private int _pageNumber;
        private bool _visible;

        private Rectangle _rectangle;
        private string _reason;
        private string _contact;
        private string _location;
        private string _name;

        /// <summary>
        /// Private, so both public constructors chain here and start from the same defaults before
        /// the certificate is set.
        /// </summary>
        private SignOptions()
        {
            // 1-based; it indexes Pages and is also the page a new field is added to.
            this.PageNumber = 1;
            this.Visible = true;
            // The default box spans 10 to 110 on both axes, a 100 by 100 area.
            this.Rectangle = new Rectangle(10, 10, 110, 110, true);
            this.Reason = string.Empty;
            this.Contact = string.Empty;
            this.Location = string.Empty;
            // A null Name makes Signature create a new field; a non-null Name targets an existing
            // field of that name in the form.
            this.Name = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignOptions"/> class.
        /// </summary>
        /// <param name="pfx"> Path to  *.pfx certificate file.</param>
        /// <param name="password"> Password for certificate. </param>
        public SignOptions(string pfx, string password) : this()
        {
            // The certificate file is read into memory at once, so no file handle stays open.
            this.pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            this.pfxPassword = password;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignOptions"/> class.
        /// </summary>
        /// <param name="pfx"> Binary data for  *.pfx certificate.</param>
        /// <param name="password"> Password for certificate. </param>
        public SignOptions(Stream pfx, string password) : this()
        {
            // The caller's stream reference is stored as-is, so it must stay readable until
            // signing is done.
            this.pfxStream = pfx;
            this.pfxPassword = password;
        }

        /// <summary>
        /// Gets or sets the number of the page for signature. Default value is 1, which represents the first page.
        /// </summary>
        public int PageNumber
        {
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether it is revealed during the signing process that the format of the digital signature is visible or invisible. The default value is <see langword="true"/>.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>
        /// Gets or sets a <see cref="Rectangle"/> object specifying the on-page placement of the PDF signature if it is visible.
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _rectangle; }
            set { _rectangle = value; }
        }

        /// <summary>
        /// Gets or sets the information about the reason for signing.
        /// </summary>
        public string Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        /// <summary>
        /// Gets or sets the contact information of the signing subject (Person, Company etc.).
        /// </summary>
        public string Contact
        {
            get { return _contact; }
            set { _contact = value; }
        }

        /// <summary>
        /// Gets or sets location where the signing is taking place (company name, every other info relevant to the location).
        /// </summary>
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// Gets or sets the already existed signature field name.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; }
        }
    }
}
