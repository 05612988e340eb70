namespace DraneZo.LowCode
{
    using System;
    using System.Drawing;
    using System.IO;
    using DraneZo.Forms;

    /// <summary>
    /// Timestamp options.
    /// </summary>
    public sealed class TimestampOptions : PdfConverterOptions
    {
        private readonly Stream certificateStream;
        private readonly string certPassword;
        private readonly bool pfxIsFile;

        // API fields.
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
        /// Initializes a new instance of the <see cref="TimestampOptions"/> class.
        /// </summary>
        /// <param name="pfxPath">The path to the file that is used as a certificate holder.</param>
        /// <param name="password">The password which is needed to get certificate from pfx file.</param>
        public TimestampOptions(string pfxPath, string password)
            : this()
        {
            if (string.IsNullOrEmpty(pfxPath))
            {
                throw new ArgumentException(ExceptionMessages.PfxPathIsNull);
            }

            // The file stays open, with shared read access, until Timestamp.CloseStreams disposes
            // it after all inputs are signed.
            this.certificateStream = new FileStream(pfxPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            this.certPassword = password;
            // Marks the stream as owned, so it is closed after processing.
            this.pfxIsFile = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimestampOptions"/> class.
        /// </summary>
        /// <param name="pfxStream">The file stream of certificate holder.</param>
        /// <param name="password">The password which is needed to get certificate from pfx file.</param>
        public TimestampOptions(Stream pfxStream, string password)
            : this()
        {
            if (pfxStream == null)
            {
                throw new ArgumentNullException(ExceptionMessages.PfxStreamParameterCantBeNull);
            }

            // The caller keeps ownership of this stream; it is never disposed here and must stay
            // readable until processing ends.
            this.certificateStream = pfxStream;
            this.certPassword = password;
            // A caller's stream is not owned, so it is left open after processing.
            this.pfxIsFile = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimestampOptions"/> class.
        /// </summary>
        public TimestampOptions()
        {
            // Page numbers are 1-based; Timestamp rejects values below 1.
            this.PageNumber = 1;
            // Reason, contact and location default to empty strings rather than null, so they can
            // be passed to the signer unchanged.
            this.SigReason = string.Empty;
            this.SigContact = string.Empty;
            this.SigLocation = string.Empty;
            this.Visible = false;
            // The arguments are x, y, width and height: a 200 by 100 box with its corner at (100,
            // 100). It is used only when Visible is true.
            this.Rectangle = new Rectangle(100, 100, 200, 100);

            // SHA-256 is used unless the caller picks another digest for the timestamp request.
            this.DigestHashAlgorithm = DigestHashAlgorithm.Sha256;
        }

        internal Stream GetPfxStream()
        {
            return this.certificateStream;
        }

        internal string GetPfxPassword()
        {
            return this.certPassword;
        }

        internal bool IsPfxStreamOwned()
        {
            return this.pfxIsFile;
        }

        /// <summary>
        /// Gets or sets URL of timestamp server.
        /// </summary>
        public string ServerUrl
        {
            get
            {
                return this.serverUrl;
            }

            set
            {
                // Checked only at processing time, where a null, empty or whitespace URL is
                // rejected.
                this.serverUrl = value;
            }
        }

        /// <summary>
        /// Gets or sets basic authentication credentials if it's needed to use timestamp server.
        /// </summary>
        public string BasicAuthCredentials
        {
            get
            {
                return this.basicAuthCredentials;
            }

            set
            {
                this.basicAuthCredentials = value;
            }
        }

        /// <summary>
        /// Gets or sets digest hash algorithm for timestamping. By default is set to SHA256. Determines algorithm of digest hash that'll be sent to TimestampServer.
        /// </summary>
        public DigestHashAlgorithm DigestHashAlgorithm
        {
            get
            {
                return this.digestHashAlgorithm;
            }

            set
            {
                this.digestHashAlgorithm = value;
            }
        }

        /// <summary>
        /// Gets or sets number of page where signature will be placed.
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

        /// <summary>
        /// Gets or sets reason of signature.
        /// </summary>
        public string SigReason
        {
            get
            {
                return this.sigReason;
            }

            set
            {
                this.sigReason = value;
            }
        }

        /// <summary>
        /// Gets or sets contact of that made signature.
        /// </summary>
        public string SigContact
        {
            get
            {
                return this.sigContact;
            }

            set
            {
                this.sigContact = value;
            }
        }

        /// <summary>
        /// Gets or sets location of signature (city, state).
        /// </summary>
        public string SigLocation
        {
            get
            {
                return this.sigLocation;
            }

            set
            {
                this.sigLocation = value;
            }
        }

        /// <summary>
        /// Gets or sets include or not signature to visible area of page.
        /// </summary>
        public bool Visible
        {
            get
            {
                return this.visible;
            }

            set
            {
                this.visible = value;
            }
        }

        /// <summary>
        /// Gets or sets area at signed page where signature is placed (if signature is visible).
        /// </summary>
        public Rectangle Rectangle
        {
            get
            {
                return this.rectangle;
            }

            set
            {
                this.rectangle = value;
            }
        }

        /// <inheritdoc />
        public override string OperationName => "Timestamp";
    }
}
