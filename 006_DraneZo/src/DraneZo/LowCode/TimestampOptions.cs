using DraneZo.Forms;
using System;
using System.Drawing;
using System.IO;

namespace DraneZo.LowCode
{    
    /// <summary>
    /// Represents timestamp options.
    /// </summary>
    public sealed class TimestampOptions : PdfConverterOptions
    {
        private readonly Stream _pfxStream;
        private readonly string _pfxPassword;
        private readonly bool _externalPfx;
        private string _serverUrl;
        private string _basicAuthCredentials;
        private DigestHashAlgorithm _digestHashAlgorithm;
        private int _pageNumber;
        private string _sigReason;
        private string _sigContact;
        private string _sigLocation;
        private bool _visible;
        private System.Drawing.Rectangle _rectangle;

        /// <summary>
        /// Initializes a new instance of the <see cref="TimestampOptions"/> class.
        /// </summary>
        /// <param name="pfxPath">The PFX path.</param>
        /// <param name="password">The password.</param>
        /// <exception cref="System.ArgumentException">Path to PFX is empty.</exception>
        public TimestampOptions(string pfxPath, string password)
            : this()
        {
            if (string.IsNullOrEmpty(pfxPath))
            {
                throw new ArgumentException("Path to PFX is empty.");
            }

            // The file is opened at construction and held until the plugin disposes it after
            // processing, so it stays locked against writes in the meantime.
            _pfxStream = new FileStream(pfxPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            _pfxPassword = password;
            // Marks the stream as owned by these options, so that Timestamp disposes it.
            _externalPfx = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimestampOptions"/> class.
        /// </summary>
        /// <param name="pfxStream">The PFX stream.</param>
        /// <param name="password">The password.</param>
        /// <exception cref="System.ArgumentNullException">Pfx stream is null.</exception>
        public TimestampOptions(Stream pfxStream, string password)
            : this()
        {
            if (pfxStream == null)
            {
                // The message string is passed as the parameter name, because this overload takes
                // only the parameter name.
                throw new ArgumentNullException("Pfx stream is null.");
            }

            _pfxStream = pfxStream;
            _pfxPassword = password;
            // A caller-supplied stream is not owned, so processing leaves it open.
            _externalPfx = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="TimestampOptions"/> class.
        /// </summary>
        public TimestampOptions()
        {
            // The page defaults to 1, the lowest value that validation accepts.
            _pageNumber = 1;
            SigReason = string.Empty;
            SigContact = string.Empty;
            SigLocation = string.Empty;
            Visible = false;
            // Default signature box: x 100, y 100, width 200, height 100. It applies only when
            // Visible is true.
            Rectangle = new System.Drawing.Rectangle(100, 100, 200, 100);
            // SHA-256 is the default digest sent to the timestamp server.
            DigestHashAlgorithm = Pdf.DigestHashAlgorithm.Sha256;
        }

        internal Stream GetCertificateStream()
        {
            return _pfxStream;
        }

        internal string GetCertificatePassword()
        {
            return _pfxPassword;
        }

        internal bool IsPfxFromPath()
        {
            return _externalPfx;
        }

        /// <summary>
        /// Gets or sets the server URL.
        /// </summary>
        /// <value>
        /// The server URL.
        /// </value>
        public string ServerUrl
        {
            get { return _serverUrl; }
            set { _serverUrl = value; }
        }

        /// <summary>
        /// Gets or sets the basic authentication credentials.
        /// </summary>
        /// <value>
        /// The basic authentication credentials.
        /// </value>
        public string BasicAuthCredentials
        {
            get { return _basicAuthCredentials;  }
            set { _basicAuthCredentials = value; }
        }

        /// <summary>
        /// Gets or sets the digest hash algorithm.
        /// </summary>
        /// <value>
        /// The digest hash algorithm.
        /// </value>
        public DigestHashAlgorithm DigestHashAlgorithm
        {
            get { return _digestHashAlgorithm; }
            set { _digestHashAlgorithm = value; }
        }

        /// <summary>
        /// Gets or sets the first page number.
        /// </summary>
        /// <value>
        /// The first page number.
        /// </value>
        public int PageNumber
        {
            // Values below 1 are rejected at processing time, not here.
            get { return _pageNumber; }
            set { _pageNumber = value; }
        }

        /// <summary>
        /// Gets or sets the signature reason.
        /// </summary>
        /// <value>
        /// The signature reason.
        /// </value>
        public string SigReason
        {
            get { return _sigReason; }
            set { _sigReason = value; }
        }

        /// <summary>
        /// Gets or sets the signature contact.
        /// </summary>
        /// <value>
        /// The signature contact.
        /// </value>
        public string SigContact
        {
            get { return _sigContact; }
            set { _sigContact = value; }
        }

        /// <summary>
        /// Gets or sets the signature location.
        /// </summary>
        /// <value>
        /// The signature location.
        /// </value>
        public string SigLocation
        {
            get { return _sigLocation; }
            set { _sigLocation = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether timestamp should be visible or not.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is visible; otherwise, <c>false</c>.
        /// </value>
        public bool Visible
        {
            get { return _visible; }
            set { _visible = value; }
        }

        /// <summary>
        /// Gets or sets the timestamp position.
        /// </summary>
        /// <value>
        /// The timestamp position.
        /// </value>
        public System.Drawing.Rectangle Rectangle
        {
            get { return _rectangle; }
            set { _rectangle = value; }
        }

        /// <summary>
        /// Gets the name of the operation.
        /// </summary>
        /// <value>
        /// The name of the operation.
        /// </value>
        public override string OperationName
        {
            get { return "Timestamp"; }
        }
    }
}
