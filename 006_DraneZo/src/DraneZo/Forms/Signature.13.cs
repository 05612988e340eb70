using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Sanitization;
using DraneZo.Security;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents a digital signature, which can be created externally or using a PKCS#12 certificate
    /// </summary>
    public abstract class Signature
    {
        /// <summary>
        /// Signer details and certificate source for a digital signature. Instances built from a
        /// signature dictionary can verify. Those built by the public constructors carry signing
        /// input instead.
        /// </summary>
        private string _author;
        private DateTime _date;
        private string _location;
        private string _reason;
        private string _contactInfo;
        private bool _externalSignature;

        internal Stream _inputStream;
        internal string certificatePassword;
        internal Stream _outputStream;
        internal MatchOptions _document;
        internal ISignatureHandler _signatureHandler;
        private string _fieldName;
        internal int[] byteRange;
        private TimestampSettings _timestampSettings;
        private OcspSettings _ocspSettings;
        private INodeList3 _signedAttributes;
        private IList<CertificateEntry> _certificateEntries;
        private SigningOptionsSet _signingOptions;
        private SignatureCustomAppearance _signatureAppearance;
        private SignHash _customSignHash;
        /// <summary>
        /// Get access signature dictionary.
        /// </summary>
        private readonly IAttributeMap3 _signatureDict;
        private bool _useLtvTimestamp;
        private bool _avoidEstimatingSignatureLength;
        private int _defaultSignatureLength;

        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class to create digital signature.
        /// </summary>
        /// <param name="outputStream">The output stream.</param>
        internal Signature(Stream outputStream)
            : this()
        {
            _outputStream = outputStream;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class.
        /// </summary>
        /// <param name="signatureDict">The signature field dictionary.</param>
        /// <param name="document">The document to work with.</param>
        internal Signature(IAttributeMap3 signatureDict, MatchOptions document)
          : this()
        {
            // Only this constructor sets the dictionary and handler. Verify throws
            // ArgumentException on instances from other constructors.
            _signatureDict = signatureDict;
            _document = document;
            _signatureHandler = SignatureContextFactory.Create(signatureDict);
        }

        /// <summary>
        /// Backs ShowProperties, which defaults to true.
        /// </summary>
        private bool _validAllowValueTypesToHoldingStatus = true;
        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class to sign PDF files.
        /// </summary>
        public Signature()
        {
            // Defaults applied by every constructor through this(): signature length 3000, and
            // length estimation enabled.
            DefaultSignatureLength = 3000;
            AvoidEstimatingSignatureLength = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class to sign PDF files. Use this constructor to sign PDF files.
        /// </summary>
        /// <param name="pfx">Path to the PKCS#12 certificate (pfx file) to sign with.</param>
        /// <param name="password">Password to use for private key in certificate.</param>
        public Signature(string pfx, string password) :
            this()
        {
            // Read into memory at once, so no file handle stays open.
            _inputStream = new MemoryStream(File.ReadAllBytes(pfx));
            _externalSignature = true;
            certificatePassword = password;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class.
        /// </summary>
        /// <param name="pfx">PKCS#12 certificate (pfx file) to sign with.</param>
        /// <param name="password">Password to use for private key in certificate.</param>
        public Signature(Stream pfx, string password) :
            this()
        {
            _inputStream = pfx;
            // Seekable streams are rewound so the certificate is read from its start. Non-seekable
            // streams are read from their current position.
            if (_inputStream.CanSeek)
                _inputStream.Seek(0, SeekOrigin.Begin);
            certificatePassword = password;
        }

        internal string GetSignatureName()
        {
            return _fieldName;
        }

        internal void SetSignatureName(string name)
        {
            _fieldName = name;
        }

        /// <summary>
        /// Gets or sets the information about the signature appearance
        /// </summary>
        /// <value>
        /// The signature appearance.
        /// </value>
        public SignatureCustomAppearance CustomAppearance
        {
            get { return _signatureAppearance; }
            set { _signatureAppearance = value; }
        }

        /// <summary>
        /// Gets or sets the entity signing the signature.
        /// </summary>
        public string Authority
        {
            get { return _author; }
            set { _author = value; }
        }

        /// <summary>
        /// Gets or sets the time of signing.
        /// </summary>
        public DateTime Date
        {
            get { return _date; }
            set { _date = value; }
        }

        /// <summary>
        /// Gets or sets the location of signing.
        /// </summary>
        public string Location
        {
            get { return _location; }
            set { _location = value; }
        }

        /// <summary>
        /// Gets or sets the reason for signing this signature.
        /// </summary>
        public string Reason
        {
            get { return _reason; }
            set { _reason = value; }
        }

        /// <summary>
        /// Gets or sets the contact info of the signing entity.
        /// </summary>
        public string ContactInfo
        {
            get { return _contactInfo; }
            set { _contactInfo = value; }
        }

        /// <summary>
        /// Gets an array that consists of pairs of offsets and lengths, that specify the byte range.
        /// </summary>
        public int[] ByteRange
        {
            // Returns the stored array itself, not a copy.
            get { return byteRange; }
        }

        /// <summary>
        /// Gets or sets the timestamp settings.
        /// </summary>
        /// <value>
        /// The timestamp settings.
        /// </value>
        public TimestampSettings TimestampSettings
        {
            get { return _timestampSettings; }
            set { _timestampSettings = value; }
        }

        /// <summary>
        /// Gets or sets the ocsp settings.
        /// </summary>
        /// <value>
        /// The ocsp settings.
        /// </value>
        public OcspSettings OcspSettings
        {
            get { return _ocspSettings; }
            set { _ocspSettings = value; }
        }

        /// <summary>
        /// Gets or sets the new original signature with DSS dictionary applied. This activates support of Long-Term Validation during signing.
        /// </summary>
        public bool UseLtv
        {
            get { return _useLtvTimestamp; }
            set { _useLtvTimestamp = value; }
        }


        internal Stream GetDataStream()
        {
            return _outputStream;
        }

        internal void SetDataStream(Stream value)
        {
            _outputStream = value;
        }

        internal Stream GetSourceStream()
        {
            return _inputStream;
        }

        internal ISignatureHandler GetSignatureContext()
        {
            return _signatureHandler;
        }

        internal INodeList3 GetSignedAttributes()
        {
            return _signedAttributes;
        }

        /// <summary>
        /// A non-null list appends to any existing certificate entries rather than replacing them.
        /// Items without a dictionary or not convertible are skipped. A null list clears the
        /// entries.
        /// </summary>
        internal void SetSignedAttributes(INodeList3 signedAttributes)
        {
            if (signedAttributes != null)
            {
                if (_certificateEntries == null)
                    _certificateEntries = new List<CertificateEntry>();

                foreach (IPdfObject value in signedAttributes)
                {
                    IAttributeMap3 entryDict = value.GetStreamData();
                    if (entryDict == null)
                        continue;
                    CertificateEntry entry = CertificateEntry.FromDictionary(entryDict);
                    if (entry != null)
                    {
                        _certificateEntries.Add(entry);
                    }
                }
            }
            else
            {
                _certificateEntries = null;
            }

            _signedAttributes = signedAttributes;
        }

        internal IList<CertificateEntry> GetCertificateEntries()
        {
            return _certificateEntries;
        }

        internal void SetCertificateEntries(IList<CertificateEntry> entries)
        {
            _certificateEntries = entries;
        }

        internal SigningOptionsSet GetSigningOptions()
        {
            return _signingOptions;
        }

        internal void SetSigningOptions(SigningOptionsSet value)
        {
            _signingOptions = value;
        }

        /// <summary>
        /// Gets or sets the property that avoids form field signing length estimate.
        /// </summary>
        public bool AvoidEstimatingSignatureLength
        {
            get { return _avoidEstimatingSignatureLength; }
            set { _avoidEstimatingSignatureLength = value; }
        }

        /// <summary>
        /// Gets or sets the property that to setting the DefaultSignatureLength.
        /// </summary>
        public int DefaultSignatureLength
        {
            get { return _defaultSignatureLength; }
            set { _defaultSignatureLength = value; }
        }

        /// <summary>
        /// Gets or sets the custom hash method for a signature
        /// </summary>
        /// <value>
        /// The custom sign hash.
        /// </value>
        public SignHash CustomSignHash
        {
            get { return _customSignHash; }
            set { _customSignHash = value; }
        }

        /// <summary>
        /// Obtains information about the signature algorithm used to sign this field.
        /// </summary>
        public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            // Only signatures built from a signature dictionary have a handler here.
            return _signatureHandler.GetSignatureAlgorithmInfo();
        }

        /// <summary>
        /// Verifies this signature.
        /// </summary>
        /// <returns><c>true</c>, if signature succeeded, otherwise <c>false</c>.</returns>
        public bool Verify()
        {
            // Uses default options and discards the detailed result.
            ValidationResult _;
            return Verify(new ValidationOptions(), out _);
        }

        /// <summary>
        /// Verifies this signature.
        /// </summary>
        /// <returns><c>true</c>, if signature succeeded, otherwise <c>false</c>.</returns>
        /// <param name="validationResult">Validation result.</param>
        /// <param name="options">Validation options.</param>
        public bool Verify(ValidationOptions options, out ValidationResult validationResult)
        {
            if (_signatureDict == null)
                throw new ArgumentException(StringTable.GetString(1487444647));

            IShapeFactory sanitizer;
            if (((IDocumentSignatureHost)_document).GetDocument().GetOptions().EnableSignatureSanitization)
            {
                sanitizer = new SanitizingSanitizer(_document);
            }
            else
            {
                // The check still runs when sanitization is disabled, with NullSanitizer in place
                // of the sanitizing one.
                sanitizer = new NullSanitizer();
            }

            CheckSanitized(sanitizer, _signatureDict);

            INodeList3 signatureDict;
            if(TryGetSignatureDictionary(out signatureDict))
            {
                return _document.VerifySignature(_signatureHandler, signatureDict, options, out validationResult);
            }
            else
            {
                throw new ArgumentException(string.Format(StringTable.GetString(1487506614), GetSignatureName()));
            }
        }

        private void CheckSanitized(IShapeFactory sanitizer, IAttributeMap3 signatureDict)
        {
            SanitizationResult sanitizeResult = sanitizer.CheckThatDocumentSanitized(signatureDict);
            if (!sanitizeResult.IsSanitized)
            {
                throw new SanitizationException(string.Format(StringTable.GetString(1487506661),
                    GetSignatureName(), sanitizeResult.DamageDescription));
            }
        }

        /// <summary>
        /// Settings are captured from the properties at call time. ExternalSignature instances pass
        /// their certificate; all others pass the document stream and password.
        /// </summary>
        internal void SaveSigned(string fieldName, Stream document, string password)
        {
            var externalSignature = this as ExternalSignature;

            var settings = new SignatureRequest(Authority, this.Date, Location, Reason, ContactInfo, this.GetCertificateEntries(), this.TimestampSettings, this.OcspSettings, UseLtv, CustomSignHash);
            settings.SetDefaultSignatureLength(DefaultSignatureLength);
            settings.SetAvoidEstimatingSignatureLength(AvoidEstimatingSignatureLength);
            if (externalSignature != null)
                _document.Encrypt(fieldName, _signatureHandler, settings, externalSignature.Certificate);
            else
                _document.Encrypt(fieldName, _signatureHandler, settings, document, password);
        }

        internal void ApplySignatureName()
        {
            (_document as IDocumentSignatureHost).AddSignatureField(GetSignatureName());
        }

            /// <summary>
            /// Returns false when the dictionary is absent, or its value entry is missing or
            /// invalid. signatureDict is null in every false case.
            /// </summary>
            private bool TryGetSignatureDictionary(out INodeList3 signatureDict)
            {
                signatureDict = null;
                if (_signatureDict == null)
                    return false;

                if (!_signatureDict.Contains(StringTable.GetString(1487447431)))
                    return false;

                if (!_signatureDict[StringTable.GetString(1487447431)].IsValid())
                    return false;

                signatureDict = _signatureDict[StringTable.GetString(1487447431)].GetNumber();
                return true;
            }

        /// <summary>
        /// Returns or sets a value indicating whether signature properties should be set as annotation properties
        /// </summary>
        public bool ShowProperties
        {
            get
            {
                return _validAllowValueTypesToHoldingStatus;
            }
            set { _validAllowValueTypesToHoldingStatus = value; }
        }
    }
}
