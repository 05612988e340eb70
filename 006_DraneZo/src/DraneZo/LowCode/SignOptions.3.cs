using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Options for signing, include: PFX certificate data, settings for see the document signature fields.
    /// </summary>
    public sealed class SignOptions : OrganizerBaseOptions
    {
        // pfx data
        internal Stream pfxStream;
        /// <summary>
        /// The same PFX stream and password are handed to the signature for every input.
        /// </summary>
        internal string pfxPassword;

        // view settings
        int _PageNumber;
        bool _Visible;
        Rectangle _Rectangle;
        string _Reason;
        string _Contact;
        string _Location;
        string _Name;

        /// <summary>
        /// Defaults are page 1, visible, and a 100 by 100 rectangle from (10,10) to (110,110). A
        /// null Name means a new field is created.
        /// </summary>
        private SignOptions()
        {
            PageNumber = 1;
            Visible = true;
            Rectangle = new Rectangle(10, 10, 110, 110, true);
            Reason = string.Empty;
            Contact = string.Empty;
            Location = string.Empty;
            Name = null;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SignOptions"/> class.
        /// </summary>
        /// <param name="pfx">The PFX.</param>
        /// <param name="password">The password.</param>
        public SignOptions(string pfx, string password)
            : this()
        {
            // Reads the certificate file into memory at once, so no file handle stays open.
            pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            pfxPassword = password;
        }

        /// <summary>
        /// The caller's stream is stored as given, not copied.
        /// </summary>
        public SignOptions(Stream pfx, string password)
            : this()
        {
            pfxStream = pfx;
            pfxPassword = password;
        }

        /// <summary>
        /// 1-based page that receives a newly created signature field.
        /// </summary>
        public int PageNumber { get { return _PageNumber; } set { _PageNumber = value; } }

        public bool Visible { get { return _Visible; } set { _Visible = value; } }

        public Rectangle Rectangle { get { return _Rectangle; } set { _Rectangle = value; } }

        public string Reason { get { return _Reason; } set { _Reason = value; } }

        public string Contact { get { return _Contact; } set { _Contact = value; } }

        public string Location { get { return _Location; } set { _Location = value; } }

        /// <summary>
        /// Name of an existing signature field to sign; null creates a new field instead.
        /// </summary>
        public string Name { get { return _Name; } set { _Name = value; } }
    }
}
