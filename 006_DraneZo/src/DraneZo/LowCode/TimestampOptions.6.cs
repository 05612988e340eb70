using System;
using System.Drawing;
using System.IO;


namespace DraneZo.LowCode
{
    /// <summary>
    /// Provides options for timestamping a PDF document.
    /// </summary>
    public sealed class TimestampOptions : PdfConverterOptions
    {
        /// <summary>
        /// This object owns the stream only when the path constructor opened it. A stream passed in
        /// stays owned by the caller.
        /// </summary>
        private readonly Stream pfxStream;
        private readonly string password;
        /// <summary>
        /// True only for the path constructor. Timestamp reads it through IsFileBased to decide
        /// whether to dispose the certificate stream after processing.
        /// </summary>
        private readonly bool isOpenStreamExecuted;

        private string serverUrl;
        private string basicAuthCredentials;
        private DigestHashAlgorithm digestHashAlgorithm;

        private int pageNumber;

        private string sigReason;
        private string sigContact;
        private string sigLocation;
        private bool visible;
        private Rectangle rectangle;
        
        /// <summary>
        /// Creates instance of the Timestamp options from pfx file.
        /// </summary>
        /// <param name="pfxPath">PFX certificate path.</param>
        /// <param name="password">Password.</param>
        public TimestampOptions(string pfxPath, string password) : this()
        {
            if (string.IsNullOrEmpty(pfxPath))
            {
                throw new ArgumentException(ExceptionMessages.PathToPfxIsEmpty);
            }

            // Opened read-only with FileShare.Read, so other readers can still open the
            // certificate file. It stays open until processing ends and disposes it; a missing
            // file throws here.
            pfxStream = new FileStream(pfxPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            this.password = password;
            isOpenStreamExecuted = true;
        }

        /// <summary>
        /// Creates instance of Timestamp option using certificate stream.
        /// </summary>
        /// <param name="pfxStream">PFX certificate stream.</param>
        /// <param name="password">Password.</param>
        public TimestampOptions(Stream pfxStream, string password) : this()
        {
            if (pfxStream is null)
            {
                throw new ArgumentNullException(nameof(pfxStream));
            }

            this.pfxStream = pfxStream;
            this.password = password;
            isOpenStreamExecuted = false;
        }

        /// <summary>
        /// Defaults shared by both public constructors: page 1, empty reason, contact and location,
        /// an invisible signature, and a SHA-256 digest.
        /// </summary>
        private TimestampOptions()
        {
            pageNumber = 1;
            SigReason = string.Empty;
            SigContact = string.Empty;
            SigLocation = string.Empty;
            Visible = false;
            // System.Drawing.Rectangle takes x, y, width and height. This default box is 200 wide
            // and 100 high, with its corner at (100, 100).
            Rectangle = new Rectangle(100, 100, 200, 100);
            DigestHashAlgorithm = DigestHashAlgorithm.Sha256;
        }
        
        internal Stream GetPfxStream()
        {
            return pfxStream;
        }

        internal string GetPfxPassword()
        {
            return password;
        }

        internal bool IsFileBased()
        {
            return isOpenStreamExecuted;
        }

        /// <summary>
        /// Gets or sets server url that will be used for timestamping.
        /// </summary>
        public string ServerUrl
        {
            get
            {
                return serverUrl;
            }
            set
            {
                // No check is made here. A null or whitespace URL is rejected only when Timestamp
                // starts processing.
                serverUrl = value;
            }
        }
        /// <summary>
        /// Gets or sets basic auth credentials in format username:password for timestamping server.
        /// </summary>
        public string BasicAuthCredentials
        {
            get
            {
                return basicAuthCredentials;
            }
            set
            {
                basicAuthCredentials = value;
            }
        }

        /// <summary>
        /// Gets or sets digest hash algorithm.
        /// </summary>
        public DigestHashAlgorithm DigestHashAlgorithm
        {
            get
            {
                return digestHashAlgorithm;
            }
            set
            {
                digestHashAlgorithm = value;
            }
        }

        /// <summary>
        /// Gets or sets page number to add timestamp stamp.
        /// </summary>
        public int PageNumber
        {
            get
            {
                return pageNumber;
            }
            set
            {
                // Values below 1 are accepted here but rejected by Timestamp before any document
                // is signed.
                pageNumber = value;
            }
        }

        /// <summary>
        /// Gets or sets signature reason.
        /// </summary>
        public string SigReason
        {
            get
            {
                return sigReason;
            }
            set
            {
                sigReason = value;
            }
        }

        /// <summary>
        /// Gets or sets signature contact.
        /// </summary>
        public string SigContact
        {
            get
            {
                return sigContact;
            }
            set
            {
                sigContact = value;
            }
        }

        /// <summary>
        /// Gets or sets signature location.
        /// </summary>
        public string SigLocation
        {
            get
            {
                return sigLocation;
            }
            set
            {
                sigLocation = value;
            }
        }

        /// <summary>
        /// When true creates visible signature on provided page number.
        /// </summary>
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

        /// <summary>
        /// Gets of sets signature place rectangle.
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                return rectangle;
            }
            set
            {
                rectangle = value;
            }
        }

        /// <inheritdoc/>
        public override string OperationName => "Timestamp";
    }
}
