namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides PDF signing functionality.
    /// </summary>
    public sealed class SignOptions : OrganizerBaseOptions
    {
        /// <summary>
        /// Constructor for password-protected pfx.
        /// </summary>
        /// <param name="pfx">path to pfx.</param>
        /// <param name="password">password for pfx.</param>
        public SignOptions(string pfx, string password) : this()
        {
            // Reads the file into memory here, so no file handle stays open.
            this.PfxStream = new System.IO.MemoryStream(System.IO.File.ReadAllBytes(pfx));
            this.PfxPassword = password;
        }

        /// <summary>
        /// Constructor for password-protected pfx.
        /// </summary>
        /// <param name="pfx">pfx stream.</param>
        /// <param name="password">password for pfx.</param>
        public SignOptions(Stream pfx, string password) : this()
        {
            // Stores the caller's stream rather than copying it, so it must stay readable until
            // signing finishes.
            this.PfxStream = pfx;
            this.PfxPassword = password;
        }

        /// <summary>
        /// Private, so every instance receives a pfx through a public constructor, with these
        /// defaults applied first through this().
        /// </summary>
        private SignOptions()
        {
            // Page numbers are 1-based, and page 1 is the default.
            PageNumber = 1;
            Visible = true;
            // Spans 10 to 110 on both axes, a 100 by 100 box.
            Rectangle = new Rectangle(10, 10, 110, 110, true);
            // Empty strings rather than null, so the PKCS7 object gets empty values unless the
            // caller sets them.
            Reason = string.Empty;
            Contact = string.Empty;
            Location = string.Empty;
            // Null means a new signature field is always created.
            Name = null;
        }

        /// <summary>
        /// Gets or sets the page number.
        /// </summary>
        public int PageNumber { get; set; }

        /// <summary>
        /// Gets or sets the flag to set whether signature is visible or not.
        /// </summary>
        public bool Visible { get; set; }

        /// <summary>
        /// Gets or sets a signature Rectangle.
        /// </summary>
        /// <remarks>
        /// <para>
        /// <see cref="Rectangle"/> is used, if an existing
        /// signature is not set via <see cref="Name"/>.
        /// </para>
        /// <para>
        /// Use <see cref="Visible"/> to
        /// specify whether signature image will be surrounded by a frame or not.
        /// </para>
        /// </remarks>
        public Rectangle Rectangle { get; set; }

        /// <summary>
        /// Gets or sets a reason for document signing.
        /// </summary>
        public string Reason { get; set; }

        /// <summary>
        /// Gets or sets information of the person that have signed the document.
        /// </summary>
        public string Contact { get; set; }

        /// <summary>
        /// Gets or sets a location of the place the signing has been performed, e.g city, company, etc.
        /// </summary>
        public string Location { get; set; }

        /// <summary>
        /// Gets or sets the name of existing signature field.
        /// </summary>
        /// <remarks>
        /// To use existing signature set its name. If signature field with such name is not exist it uses a new one.
        /// </remarks>
        public string Name { get; set; }

        internal Stream PfxStream;
        internal string PfxPassword;
    }
}
