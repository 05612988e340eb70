using DraneZo.Forms;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Sign options class
    /// </summary>
    public sealed class SignOptions : OrganizerBaseOptions
    {
        #region Fields
        /// <summary>
        /// The certificate stream belongs to these options and is reused for every input signed
        /// with them.
        /// </summary>
        internal Stream certificateStream;
        internal string certificatePassword;
        private int _pageindex;
        private bool _isVisible;
        private Rectangle _rectangle;
        private string _reason;
        private string _contact;
        private string _location;
        private string _name;
        #endregion

        #region Constructors
        /// <summary>
        /// Init SignOptions with default parameters.
        /// </summary>
        private SignOptions()
        {
            // Defaults: page 1 (1-based), visible, with a 100-by-100 box whose corners are (10,10)
            // and (110,110).
            this.PageNumber = 1;
            Visible = true;
            this.Rectangle = new Rectangle(10, 10, 110, 110);
            Reason = string.Empty;
            Contact = string.Empty;
            Location = string.Empty;
            // A null Name means a new signature field is created on PageNumber. A non-null Name
            // selects an existing field of that name.
            Name = null;
        }
        /// <summary>
        /// Create sign options with PFX File and password.
        /// </summary>
        /// <param name="pfx">Path to PFX file.</param>
        /// <param name="password">Password</param>
        public SignOptions(string pfx, string password)
            : this()
        {
            // The PFX file is read into memory at once, so no file handle stays open.
            certificateStream = new MemoryStream(File.ReadAllBytes(pfx));
            certificatePassword = password;
        }
        /// <summary>
        /// Create sign options with PFX Stream and password.
        /// </summary>
        /// <param name="pfx">Stream with PFX data.</param>
        /// <param name="password">Password</param>
        public SignOptions(Stream pfx, string password)
            :this()
        {
            // The caller's stream is kept as given, not copied, and must stay open until every
            // input is signed.
            certificateStream = pfx;
            certificatePassword = password;
        }
        #endregion

        #region Internal Properties
        /// <summary>
        /// Gets or sets the page number of page to sign
        /// </summary>
        public int PageNumber { get => _pageindex; set => _pageindex = value; }
        /// <summary>
        /// Gets or sets a value indicating whether the text will be displayed in the appearance view
        /// </summary>
        public bool Visible { get => _isVisible; set => _isVisible = value; }
        /// <summary>
        /// Gets or sets the rectangle where the sign will be placed on the page.
        /// </summary>
        public Rectangle Rectangle { get => _rectangle; set => _rectangle = value; }
        /// <summary>
        /// Gets or sets the value of "Reason" parameter in certificate.
        /// </summary>
        public string Reason { get => _reason; set => _reason = value; }
        /// <summary>
        /// Gets or sets the value of "Contact" parameter in certificate.
        /// </summary>
        public string Contact { get => _contact; set => _contact = value; }
        /// <summary>
        /// Gets or sets the value of "Location" parameter in certificate.
        /// </summary>
        public string Location { get => _location; set => _location = value; }
        /// <summary>
        /// Gets or sets the name of an existing signature field to sign.
        /// </summary>
        public string Name { get => _name; set => _name = value; }
        #endregion
    }
}
