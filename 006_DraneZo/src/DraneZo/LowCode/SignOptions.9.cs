using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents the digital signature options.
    /// </summary>
    public sealed class SignOptions : OrganizerBaseOptions
    {
        /// <summary>
        /// Kept for the life of the options and read by every PKCS7Detached created in Signature.
        /// Nothing in this class closes it.
        /// </summary>
        internal Stream PfxStream;
        internal string PfxPassword;
        int pageNumber;
        bool visible;
        Rectangle rectangle;
        string reason;
        string contact;
        string location;
        string name;

        /// <summary>
        /// Private, so every instance comes from a public constructor. Those apply these defaults
        /// first and then store the certificate.
        /// </summary>
        private SignOptions()
            : base()
        {
            PageNumber = 1;
            Visible = true;
            // Spans 100 by 100 units, from corner (10, 10) to corner (110, 110).
            Rectangle = new Rectangle(10, 10, 110, 110);
            Reason = string.Empty;
            Contact = string.Empty;
            Location = string.Empty;
            // Null makes Signature add a new field. A non-null value selects an existing field by
            // that name.
            Name = null;
        }

        /// <summary>
        /// Options instance
        /// </summary>
        /// <param name="pfx">PFX file</param>
        /// <param name="password">Password of the pfx file</param>
        public SignOptions(string pfx, string password)
            : this()
        {
            // The file is read here, so a missing file throws at construction. No file handle stays
            // open after the constructor returns.
            this.PfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            this.PfxPassword = password;
        }

        /// <summary>
        /// Options instance
        /// </summary>
        /// <param name="pfx">stream to PFX data</param>
        /// <param name="password">Password of the pfx file</param>
        public SignOptions(Stream pfx, string password)
            : this()
        {
            // The caller's stream is kept by reference. It must stay readable until signing has
            // finished for every input.
            this.PfxStream = pfx;
            this.PfxPassword = password;
        }

        /// <summary>
        /// Page number where signature should be placed (if Visible to true). Default value is 1.
        /// </summary>
        public int PageNumber
        {
            // A 1-based page index, used only when Signature creates a new field.
            get { return pageNumber; }
            set { pageNumber = value; }
        }

        /// <summary>
        /// Is signature should be visible. Default value is true.
        /// </summary>
        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        /// <summary>
        /// Rectangle of the signature. Default by specification is 100 x 100 px (10,10,110,110).
        /// Used if Visible to True.
        /// </summary>
        public Rectangle Rectangle
        {
            // Used for a new field, and for a named field when Visible is true and this is not
            // null.
            get { return rectangle; }
            set { rectangle = value; }
        }

        /// <summary>
        /// Get or sets the reason of the signature.
        /// Default value is empty string.
        /// </summary>
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        /// <summary>
        /// Get or sets the contact name of the signature.
        /// Default value is empty string.
        /// </summary>
        public string Contact
        {
            get { return contact; }
            set { contact = value; }
        }

        /// <summary>
        /// Get or sets the location of the signature.
        /// Default value is empty string.
        /// </summary>
        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// Name of the signature field
        /// </summary>
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
