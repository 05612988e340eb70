using System;
using System.Drawing;
using System.IO;

namespace DraneZo.LowCode
{
    /// <summary>
    /// The certificate source and password are fixed at construction; all other settings can be
    /// changed afterwards.
    /// </summary>
    public sealed class TimestampOptions : PdfConverterOptions
    {
        private readonly Stream _pfxStream;
        private readonly string _pfxPassword;
        private readonly bool _isPfxStreamOwned;

        private string _serverUrl;
        private string _basicAuthCredentials;
        private DigestHashAlgorithm _digestHashAlgorithm;
        private int _pageNumber;
        private string _sigReason;
        private string _sigContact;
        private string _sigLocation;
        private bool _visible;
        private Rectangle _rectangle;

        /// <summary>
        /// Options created from a PFX file path. The stream is opened here and disposed after processing.
        /// </summary>
        public TimestampOptions(string pfxPath, string password) : this()
        {
            // A null or empty path is rejected before any file is opened. A missing or locked file
            // throws from FileStream here, not during processing.
            if (string.IsNullOrEmpty(pfxPath))
            {
                throw new ArgumentException(PluginResources.PfxPathNull);
            }
            // FileShare.Read lets other readers open the certificate file while this stream stays
            // open until Timestamp disposes it.
            _pfxStream = new FileStream(pfxPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            _pfxPassword = password;
            // Ownership flag: Timestamp disposes the stream only when this is true.
            _isPfxStreamOwned = true;
        }

        /// <summary>
        /// Options created from a PFX stream.<br/>
        /// <b>Important:</b> The caller retains responsibility for disposing the stream.
        /// </summary>
        /// <param name="pfxStream">The caller must dispose the stream after use.</param>
        /// <param name="password">The password for the PFX certificate.</param>
        public TimestampOptions(Stream pfxStream, string password) : this()
        {
            // A null stream is rejected here so the failure appears at construction, not while
            // signing.
            if (pfxStream == null)
            {
                throw new ArgumentNullException(PluginResources.PfxStreamNull);
            }
            _pfxStream = pfxStream;
            _pfxPassword = password;
            _isPfxStreamOwned = false; // The caller is responsible for disposing the stream
        }

        /// <summary>
        /// Both public constructors chain here for their defaults. ServerUrl gets no default and
        /// must be set, or Timestamp rejects the options.
        /// </summary>
        private TimestampOptions()
        {
            // 1 passes Timestamp's lower-bound check; no upper bound against the page count is
            // checked in this class.
            PageNumber = 1;
            SigReason = string.Empty;
            SigContact = string.Empty;
            SigLocation = string.Empty;
            Visible = false;
            // In System.Drawing terms: x 100, y 100, width 200, height 100.
            Rectangle = new Rectangle(100, 100, 200, 100);
            DigestHashAlgorithm = DigestHashAlgorithm.Sha256;
        }

        #region Internal API
        internal Stream GetCertificateStream()
        {
            return _pfxStream;
        }

        internal string GetPassword()
        {
            return _pfxPassword;
        }

        /// <summary>
        /// Despite the name, this returns the ownership flag, which is true only for the path
        /// constructor.
        /// </summary>
        internal bool IsPfxFile()
        {
            return _isPfxStreamOwned;
        }
        #endregion

        #region API

        /// <summary>
        /// TSA Server URL
        /// </summary>
        public string ServerUrl
        {
            // Not checked here; Timestamp rejects a null, empty or whitespace value.
            get => _serverUrl;
            set => _serverUrl = value;
        }

        /// <summary>
        /// Credentials for HTTP authentication
        /// </summary>
        public string BasicAuthCredentials
        {
            get => _basicAuthCredentials;
            set => _basicAuthCredentials = value;
        }
        
        /// <summary>
        /// TSA request hash function
        /// </summary>
        public DigestHashAlgorithm DigestHashAlgorithm
        {
            get => _digestHashAlgorithm;
            set => _digestHashAlgorithm = value;
        }

        /// <summary>
        /// Gets or sets the page number where the signature will be placed.<br/>
        /// Defaults to 1.
        /// </summary>
        public int PageNumber
        {
            get => _pageNumber;
            set => _pageNumber = value;
        }

        /// <summary>
        /// Gets or sets the reason for signing the document.
        /// </summary>
        public string SigReason
        {
            get => _sigReason;
            set => _sigReason = value;
        }

        /// <summary>
        /// Gets or sets the contact information of the signer.
        /// </summary>
        public string SigContact
        {
            get => _sigContact;
            set => _sigContact = value;
        }

        /// <summary>
        /// Gets or sets the physical location where the document was signed.
        /// </summary>
        public string SigLocation
        {
            get => _sigLocation;
            set => _sigLocation = value;
        }

        /// <summary>
        /// Gets or sets whether the signature should be visible on the page.<br/>
        /// Defaults to false.
        /// </summary>
        public bool Visible
        {
            get => _visible;
            set => _visible = value;
        }

        /// <summary>
        /// Gets or sets the rectangle defining the position and size of the signature.<br/>
        /// Defaults to a 200x100 rectangle at coordinates (100, 100).
        /// </summary>
        public Rectangle Rectangle
        {
            get => _rectangle;
            set => _rectangle = value;
        }

        #endregion
        
        /// <summary>
        /// The name of operation
        /// </summary>
        public override string OperationName => PluginResources.TimestampOperation;
    }
}
