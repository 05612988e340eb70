/*
 * Holds the certificate and appearance settings that Signature reads when it signs each input.
 * Both public constructors run the private one first for defaults, then store the certificate as a
 * stream and its password in internal fields that Signature hands to PKCS7Detached.
 */
using System;
using System.IO;

namespace DraneZo.LowCode
{
    public sealed class SignOptions : OrganizerBaseOptions
    {
        internal Stream pfxStream;
        internal string pfxPassword;
        private int pageNumber;
        private bool visible;
        private Rectangle rectangle;
        private string reason;
        private string contact;
        private string location;
        private string name;

        /// <summary>
        /// Defaults: page 1, a visible field at Rectangle(10, 10, 110, 110, true), empty reason,
        /// contact and location, and a null Name, which makes Signature create a new field.
        /// </summary>
        private SignOptions()
        {
            this.PageNumber = 1;
            this.Visible = true;
            this.Rectangle = new Rectangle(10, 10, 110, 110, true);
            this.Reason = String.Empty;
            this.Contact = String.Empty;
            this.Location = String.Empty;
            this.Name = null;
        }

        public SignOptions(string pfx, string password)
            : this()
        {
            // The certificate file is read into memory at once, so no file handle stays open
            // for the life of these options.
            this.pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            this.pfxPassword = password;
        }

        /// <summary>
        /// The given stream is stored as is rather than copied, and the same stream object is
        /// handed to a new PKCS7Detached for every input that Signature signs.
        /// </summary>
        public SignOptions(Stream pfx, string password)
            : this()
        {
            this.pfxStream = pfx;
            this.pfxPassword = password;
        }

        /// <summary>
        /// Not range-checked here; Signature uses it directly to index document.Pages and as the
        /// page for a newly added form field.
        /// </summary>
        public int PageNumber
        {
            get
            {
                return this.pageNumber;
            }
            set
            {
                this.pageNumber = value;
            }
        }

        public bool Visible
        {
            get { return visible; }
            set { visible = value; }
        }

        public Rectangle Rectangle
        {
            get { return rectangle; }
            set { rectangle = value; }
        }

        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        public string Contact
        {
            get { return contact; }
            set { contact = value; }
        }

        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
