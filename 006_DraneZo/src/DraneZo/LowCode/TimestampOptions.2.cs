/*
 * Holds the settings for a timestamp run: the signing certificate source, the timestamp server
 * URL, credentials and digest algorithm, and the page, texts and rectangle of the signature. Both
 * certificate constructors chain to the parameterless one first, so the defaults are set before
 * the certificate stream, password and ownership flag are fixed. The ownership flag tells
 * Timestamp.FinalProcess whether it must dispose the stream.
 */
using System;
using System.IO;
using DraneZo.Forms;
using DraneZo;
using System.Drawing;

namespace DraneZo.LowCode
{
    public sealed class TimestampOptions : PdfConverterOptions
    {
        private readonly Stream _pkcsStream;
        private readonly string _password;
        private readonly bool _isPkcsStreamOwner;
        private string _serverUrl;
        private string _basicAuthCredentials;
        private DigestHashAlgorithm _digestHashAlgorithm;
        private int _pageNumber;
        private string _sigReason;
        private string _sigContact;
        private string _sigLocation;
        private bool _visible;
        private System.Drawing.Rectangle _rectangle;

        public TimestampOptions(string pfxPath, string password)
            : this()
        {
            if (string.IsNullOrEmpty(pfxPath))
                throw new ArgumentException("pfxPath should not be empty");

            // The file is opened at once with read sharing, so a missing or locked path fails here
            // rather than during processing, and these options own the resulting stream.
            _pkcsStream = new FileStream(pfxPath, FileMode.Open, FileAccess.Read, FileShare.Read);
            _password = password;
            _isPkcsStreamOwner = true;
        }

        public TimestampOptions(Stream pfxStream, string password)
            : this()
        {
            if (pfxStream == null)
                throw new ArgumentNullException("pfxStream");

            _pkcsStream = pfxStream;
            _password = password;
            // A caller-supplied stream stays owned by the caller and is not disposed by the
            // timestamp run.
            _isPkcsStreamOwner = false;
        }

        /// <summary>
        /// Defaults are page 1, empty signature texts, a hidden signature with a 200 by 100
        /// rectangle at (100, 100), and SHA-256 digests. ServerUrl stays null and must be set,
        /// because Process rejects an empty URL. Without a certificate, signing uses timestamp
        /// settings only.
        /// </summary>
        public TimestampOptions()
        {
            PageNumber = 1;
            SigReason = string.Empty;
            SigContact = string.Empty;
            SigLocation = string.Empty;
            Visible = false;
            Rectangle = new System.Drawing.Rectangle(100,100,200,100);
            DigestHashAlgorithm = Pdf.DigestHashAlgorithm.Sha256;
        }

        internal Stream GetPfxStream()
        {
            return _pkcsStream;
        }

        internal string GetPfxPassword()
        {
            return _password;
        }

        internal bool IsFilePfx()
        {
            return _isPkcsStreamOwner;
        }

        public string ServerUrl
        {
            get { return _serverUrl; }
            set
            {
                _serverUrl = value;
            }
        }

        public string BasicAuthCredentials
        {
            get { return _basicAuthCredentials; }
            set
            {
                _basicAuthCredentials = value;
            }
        }

        public DigestHashAlgorithm DigestHashAlgorithm
        {
            get { return _digestHashAlgorithm; }
            set
            {
                _digestHashAlgorithm = value;
            }
        }

        /// <summary>
        /// One-based page that receives the signature; values below 1 are rejected before any
        /// document is opened.
        /// </summary>
        public int PageNumber
        {
            get { return _pageNumber; }
            set
            {
                _pageNumber = value;
            }
        }

        public string SigReason
        {
            get { return _sigReason; }
            set
            {
                _sigReason = value;
            }
        }

        public string SigContact
        {
            get { return _sigContact; }
            set
            {
                _sigContact = value;
            }
        }

        public string SigLocation
        {
            get { return _sigLocation; }
            set
            {
                _sigLocation = value;
            }
        }

        /// <summary>
        /// Passed together with Rectangle to the signer to choose whether the signature is drawn on
        /// the page.
        /// </summary>
        public bool Visible
        {
            get { return _visible; }
            set
            {
                _visible = value;
            }
        }

        public System.Drawing.Rectangle Rectangle
        {
            get { return _rectangle; }
            set
            {
                _rectangle = value;
            }
        }

        public override string OperationName
        {
            get { return "timestamp"; }
        }
    }
}
