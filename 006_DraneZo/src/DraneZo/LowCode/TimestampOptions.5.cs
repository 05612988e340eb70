using System;
using System.Drawing;

namespace DraneZo.LowCode
{
    /// <summary>
    /// Represents options for timestamping PDF document.
    /// </summary>
    public sealed class TimestampOptions : PdfConverterOptions
    {
        /// <summary>
        /// Set only by the PFX constructors. With the parameterless constructor it stays null,
        /// which makes the signature timestamp-only.
        /// </summary>
        private readonly System.IO.Stream _pfxStream;
        private readonly string _pfxPassword;
        /// <summary>
        /// True only when this class opened the PFX file itself, which tells Timestamp to close the
        /// stream after processing.
        /// </summary>
        private readonly bool _isPfxOwner;

        /// <summary>
        /// Has no default. Timestamp rejects a null or whitespace URL before it processes any
        /// input.
        /// </summary>
        private string _serverUrl;
        private string _basicAuthCredentials;
        private DigestHashAlgorithm _digestHashAlgorithm;
        private int _pageNum;

        private string _sigReason;
        private string _sigContact;
        private string _sigLocation;
        private bool _isVisible;
        private Rectangle _rectangle;

        /// <summary>
        /// Signs document with specified pfx certificate.
        /// </summary>
        /// <param name="pfxPath">Path to pfx certificate.</param>
        /// <param name="password">Pfx certificate password.</param>
        public TimestampOptions(string pfxPath, string password) : this()
        {
            if(string.IsNullOrEmpty(pfxPath))
                throw new ArgumentException("PFX path can't be empty.");

            // The file is opened at construction, so a missing or locked file throws here rather
            // than during processing. FileShare.Read lets other readers open it at the same time.
            _pfxStream = new System.IO.FileStream(pfxPath, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
            _pfxPassword = password;
            _isPfxOwner = true;
        }

        /// <summary>
        /// Signs document with specified pfx certificate.
        /// </summary>
        /// <param name="pfxStream">Pfx certificate stream.</param>
        /// <param name="password">Pfx certificate password.</param>
        public TimestampOptions(System.IO.Stream pfxStream, string password) : this()
        {
            if (pfxStream == null)
                throw new ArgumentNullException("PFX stream can't be null.");

            _pfxStream = pfxStream;
            _pfxPassword = password;
            // The caller keeps ownership of a stream passed in here and must close it.
            _isPfxOwner = false;
        }

        /// <summary>
        /// Initializes default values for signature_info named parameter.
        /// </summary>
        public TimestampOptions()
        {
            // PageNumber starts at 1 because Timestamp rejects values below 1. The signature
            // strings default to empty rather than null.
            _pageNum = 1;
            SigReason = string.Empty;
            SigContact = string.Empty;
            SigLocation = string.Empty;
            Visible = false;
            // System.Drawing.Rectangle takes x, y, width, height, so this is a 200 by 100 box at
            // (100, 100). It is used only when Visible is true.
            Rectangle = new Rectangle(100, 100, 200, 100);
            DigestHashAlgorithm = DigestHashAlgorithm.Sha256;
        }

        internal System.IO.Stream GetPfxStream()
        {
            return _pfxStream;
        }

        internal string GetPfxPassword()
        {
            return _pfxPassword;
        }

        internal bool IsPfxFromFile()
        {
            return _isPfxOwner;
        }

        /// <summary>
        /// Gets or sets server url.
        /// </summary>
        public string ServerUrl
        {
            get { return _serverUrl; }
            set { _serverUrl = value; }
        }

        /// <summary>
        /// Gets or sets Basic Auth credentials.
        /// </summary>
        public string BasicAuthCredentials
        {
            get { return _basicAuthCredentials; }
            set { _basicAuthCredentials = value; }
        }

        /// <summary>
        /// Gets or sets digest hash algorithm.
        /// </summary>
        public DigestHashAlgorithm DigestHashAlgorithm
        {
            get { return _digestHashAlgorithm; }
            set { _digestHashAlgorithm = value; }
        }

        /// <summary>
        /// Gets or sets page number to add signture
        /// </summary>
        public int PageNumber
        {
            get { return _pageNum; }
            set { _pageNum = value; }
        }

        /// <summary>
        /// Gets or sets reason the document was signed
        /// </summary>
        public string SigReason
        {
            get { return _sigReason; }
            set { _sigReason = value; }
        }

        /// <summary>
        /// Gets or sets contact name of the person signed the document
        /// </summary>
        public string SigContact
        {
            get { return _sigContact; }
            set { _sigContact = value; }
        }

        /// <summary>
        /// Gets or sets location where the document was signed
        /// </summary>
        public string SigLocation
        {
            get { return _sigLocation; }
            set { _sigLocation = value; }
        }

        /// <summary>
        /// Gets or sets if signature will appear in signed document or not
        /// </summary>
        public bool Visible
        {
            get { return _isVisible; }
            set { _isVisible = value; }
        }

        /// <summary>
        /// Gets or sets rectangle to place signature if the visible mode is true
        /// </summary>
        public Rectangle Rectangle
        {
            get { return _rectangle; }
            set { _rectangle = value; }
        }

        /// <summary>
        /// Gets operation name.
        /// </summary>
        public override string OperationName {
            get { return "DraneZo.Facades.PdfFileSignature"; }
        }
    }
}
