using DraneZo.Security;
using DraneZo.Sanitization;

using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Forms
{
    /// <summary>
    /// Provides access to signature.
    /// </summary>
    public abstract class Signature
    {
        private string authority;

        private DateTime date;

        private string location;

        private string reason;

        private string contactInfo;

        private bool ownsPfxStream;

        private bool showProperties = true;

        internal Stream pfxStream;

        internal string pfxPassword;

        internal Stream inputStream;

        internal IPdfDocumentHost signatureProcessor;

        internal SignatureContext signatureContext;

        private string signatureName;

        /// <summary>
        /// Exposed directly by ByteRange, so callers receive this same array, not a copy.
        /// </summary>
        internal int[] byteRangeValues;

        private TimestampSettings timestampSettings;

        private OcspSettings ocspSettings;

        private IBrushList signatureSet;

        private IList<CertificateEntry> certificateEntries;

        private SigningOptions signingOptions;

        private SignatureCustomAppearance customAppearance;

        private SignHash customSignHash;

        /// <summary>
        /// Readonly and assigned only by the dictionary-based constructor. Instances built by any
        /// other constructor cannot be verified.
        /// </summary>
        private readonly IDocumentCollection signatureDictionary;

        private bool useLtv;

        private bool avoidEstimatingSignatureLength;

        private int defaultSignatureLength;

        /// <summary>
        /// Gets or sets value indicating whether the smart shows signature properties.
        /// </summary>
        public bool ShowProperties
        {
            get
            {
                return showProperties;
            }
            set
            {
                showProperties = value;
            }
        }

        /// <summary>
        /// Chains to the parameterless constructor so the signature length defaults still apply.
        /// </summary>
        internal Signature(Stream stream)
            : this()
        {
            inputStream = stream;
        }

        internal Signature(IDocumentCollection dictionary, IPdfDocumentHost processor)
            : this()
        {
            // Everything Verify and TryGetOcspResponse need comes from this dictionary, so only
            // signatures built this way can be verified.
            signatureDictionary = dictionary;
            signatureProcessor = processor;
            signatureContext = SignatureContextFactory.dsnj(dictionary);
        }

        /// <summary>
        /// Initialize an instance of Signature.
        /// </summary>
        public Signature()
        {
            // Every public and internal constructor chains here, so each instance starts with a
            // length of 3000 and with estimation enabled.
            DefaultSignatureLength = 3000;
            AvoidEstimatingSignatureLength = false;
        }

        /// <summary>
        /// Initialize an instance of Signature.
        /// </summary>
		/// <param name="pfx">The pfx certificate.</param>
		/// <param name="password">The pfx certificate's password.</param>
        public Signature(string pfx, string password)
            : this()
        {
            // The file is read into memory at once, so no file handle stays open.
            pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            // Set only here, because this class opened the stream. A stream supplied by the caller
            // is not marked as owned.
            ownsPfxStream = true;
            pfxPassword = password;
        }

        /// <summary>
        /// Initialize an instance of Signature.
        /// </summary>
        /// <param name="pfx">The pfx certificate stream.</param>
        /// <param name="password">The pfx certificate's password.</param>
        public Signature(Stream pfx, string password)
            : this()
        {
            // A null stream fails on the CanSeek check below with NullReferenceException.
            pfxStream = pfx;
            // Seekable streams are rewound so the certificate is read from the start even if the
            // caller already read from them. Non-seekable streams are used from their current
            // position.
            if (pfxStream.CanSeek)
            {
                pfxStream.Seek(0L, SeekOrigin.Begin);
            }

            pfxPassword = password;
        }

        /// <summary>
        /// Intenal use.
        /// </summary>
        /// <returns>Returns the signature name.</returns>
        internal string GetSignatureName()
        {
            return signatureName;
        }

        /// <summary>
        /// Intenal use.
        /// </summary>
        /// <param name="name">The signature name.</param>
        internal void SetSignatureName(string name)
        {
            signatureName = name;
        }

        /// <summary>
        /// Gets or sets signature custom appearance.
        /// </summary>
        public SignatureCustomAppearance CustomAppearance
        {
            get
            {
                return customAppearance;
            }
            set
            {
                customAppearance = value;
            }
        }

        /// <summary>
        /// Gets or sets the authority of the signature. Authority is the name of the person or authority signing the document.
        /// </summary>
        public string Authority
        {
            get
            {
                return authority;
            }
            set
            {
                authority = value;
            }
        }

        /// <summary>
        /// Gets or sets the date the signature was created.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }

        /// <summary>
        /// Gets or sets the location of the signature.
        /// </summary>
        public string Location
        {
            get
            {
                return location;
            }
            set
            {
                location = value;
            }
        }

        /// <summary>
        /// Gets or sets the reason of the signature.
        /// </summary>
        public string Reason
        {
            get
            {
                return reason;
            }
            set
            {
                reason = value;
            }
        }

        /// <summary>
        /// Gets or sets the contact info of the signature.
        /// </summary>
        public string ContactInfo
        {
            get
            {
                return contactInfo;
            }
            set
            {
                contactInfo = value;
            }
        }

        /// <summary>
        /// Gets integer array that specifies the byte range of the signature.
        /// </summary>
        public int[] ByteRange
        {
            // Returns the internal array, so callers can alter the stored range.
            get
            {
                return byteRangeValues;
            }
        }

        /// <summary>
        /// Gets or sets the timestamp settings.
        /// </summary>
        public TimestampSettings TimestampSettings
        {
            get
            {
                return timestampSettings;
            }
            set
            {
                timestampSettings = value;
            }
        }

        /// <summary>
        /// Gets or sets the OCSP settings.
        /// </summary>
        public OcspSettings OcspSettings
        {
            get
            {
                return ocspSettings;
            }
            set
            {
                ocspSettings = value;
            }
        }

		/// <summary>
		/// Gets or sets a value indicating whether to use LTV (Long Term Validation).
		/// </summary>
		public bool UseLtv
        {
            get
            {
                return useLtv;
            }
            set
            {
                useLtv = value;
            }
        }

        internal Stream GetInputStream()
        {
            return inputStream;
        }

        internal void SetInputStream(Stream stream)
        {
            inputStream = stream;
        }

        internal Stream GetPfxStream()
        {
            return pfxStream;
        }

        internal SignatureContext GetSignatureContext()
        {
            return signatureContext;
        }

        internal IBrushList GetSignatureSet()
        {
            return signatureSet;
        }

        /// <summary>
        /// A null set clears the entries. A non-null set appends to any existing list instead of
        /// replacing it, so calling this twice keeps entries from both calls, duplicates included.
        /// </summary>
        internal void SetSignatureSet(IBrushList set)
        {
            IDocumentCollection entryDictionary = null;
            if (set != null)
            {
                if (certificateEntries == null)
                {
                    certificateEntries = new List<CertificateEntry>();
                }

                foreach (PdfObject item in set)
                {
                    // Items that do not resolve to a dictionary are skipped silently.
                    entryDictionary = item.__n7357433a765929c19182e2ef();
                    if (entryDictionary == null)
                    {
                        continue;
                    }

                    // Items the factory rejects (it returns null) are dropped, so the entry count
                    // can be smaller than the set.
                    CertificateEntry entry = CertificateEntry.bolv(entryDictionary);
                    if (entry != null)
                    {
                        certificateEntries.Add(entry);
                    }
                }
            }
            else
            {
                certificateEntries = null;
            }

            // Assigned only after the entries are built, so the set and the entry list always
            // change together.
            signatureSet = set;
        }

        internal IList<CertificateEntry> GetCertificateEntries()
        {
            return certificateEntries;
        }

        internal void SetCertificateEntries(IList<CertificateEntry> entries)
        {
            certificateEntries = entries;
        }

        internal SigningOptions GetSigningOptions()
        {
            return signingOptions;
        }

        internal void SetSigningOptions(SigningOptions options)
        {
            signingOptions = options;
        }

        /// <summary>
        /// Gets or sets Avoid TooLongValueException.
        /// </summary>
        public bool AvoidEstimatingSignatureLength
        {
            get
            {
                return avoidEstimatingSignatureLength;
            }
            set
            {
                avoidEstimatingSignatureLength = value;
            }
        }

        /// <summary>
        /// Gets or sets DefaultSignatureLength for Avoid TooLongValueException when sign document.
        /// </summary>
        public int DefaultSignatureLength
        {
            get
            {
                return defaultSignatureLength;
            }
            set
            {
                defaultSignatureLength = value;
            }
        }

        /// <summary>
        /// Configures hash algorithm to be used for signing. Can be used to force document to be signed with one of GOST R 34.11-2012 algorithms.
        /// </summary>
        public SignHash CustomSignHash
        {
            get
            {
                return customSignHash;
            }
            set
            {
                customSignHash = value;
            }
        }

        /// <summary>
        /// Returns signature algorithm details.
        /// </summary>
        public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            return signatureContext.__n446b97f2232fa7472e1641b9();
        }

        /// <summary>
        /// Verifies that the signature is signed by publicKeyCertificate and has not been modified after signing.
        /// </summary>
        /// <returns>True if the signature is signed by publicKeyCertificate and has not been modified after signing, otherwise false.</returns>
        public bool Verify()
        {
            ValidationResult validationResult;
            // Uses default validation options and discards the details. Any exception thrown by
            // the full overload still propagates.
            return Verify(new ValidationOptions(), out validationResult);
        }

        /// <summary>
        /// Verifies that the signature is signed by publicKeyCertificate and has not been modified after signing.
        /// </summary>
        /// <param name="options">The options to use during validation.</param>
        /// <param name="validationResult">Validation check details.</param>
        public bool Verify(ValidationOptions options, out ValidationResult validationResult)
        {
            if (signatureDictionary == null)
                throw new ArgumentException(StringTable.alfo(-1310390086));

            // Sanitization runs before the OCSP entry is read. If it fails, SanitizationException
            // is thrown and no validation takes place.
            SanitizeSignature();

            IBrushList ocspResponse;
            // If the dictionary lacks the expected entry, or the entry has the wrong type, this
            // throws ArgumentException rather than returning false.
            if (TryGetOcspResponse(out ocspResponse))
            {
                return signatureProcessor.Validate(signatureContext, ocspResponse, options, out validationResult);
            }

            throw new ArgumentException(string.Format(StringTable.alfo(-1310320538), GetSignatureName()));

        }

        /// <summary>
        /// Verifies that the signature is signed by publicKeyCertificate and has not been modified after signing.
        /// </summary>
        /// <param name="publicKeyCertificate">Public key certificate for signing check.</param>
        /// <param name="options">The options to use during validation.</param>
        /// <param name="validationResult">Validation check details.</param>
        public bool Verify(System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            if (signatureDictionary == null)
                throw new ArgumentException(StringTable.alfo(-1310390086));

            SanitizeSignature();

            IBrushList ocspResponse;
            if (TryGetOcspResponse(out ocspResponse))
            {
                return signatureProcessor.Validate(signatureContext, publicKeyCertificate, ocspResponse, options, out validationResult);
            }

            throw new ArgumentException(string.Format(StringTable.alfo(-1310320538), GetSignatureName()));

        }

        private void SanitizeSignature()
        {
            ISanitizer sanitizer;
            // The direct cast throws InvalidCastException unless the processor is a
            // SanitizableSignatureProcessor.
            if (((SanitizableSignatureProcessor)signatureProcessor).ekhe().__nb0ae05abac7da3075883070c().EnableSignatureSanitization)
            {
                sanitizer = new SignatureSanitizer(signatureProcessor);
            }
            else
            {
                // With sanitization disabled, a no-op sanitizer still goes through Sanitize, so
                // both settings share one code path.
                sanitizer = new NullSanitizer();
            }

            Sanitize(sanitizer, signatureDictionary);
        }

        private void Sanitize(ISanitizer sanitizer, IDocumentCollection dictionary)
        {
            SanitizationResult result = sanitizer.__n09d18bac862239dd99c06775(dictionary);
            // On failure, the exception message carries the signature name and the result's detail
            // value.
            if (!result.awru)
            {
                throw new SanitizationException(string.Format(StringTable.alfo(-1310320585), GetSignatureName(), result.awrv));
            }
        }

        internal void SignDocument(string target, Stream pfx, string password)
        {
            // An ExternalSignature signs with its own Certificate, and the pfx and password
            // arguments are ignored. Otherwise the arguments are used, not the fields set by the
            // constructors.
            ExternalSignature externalSignature = this as ExternalSignature;
            SigningContext signingContext = new SigningContext(Authority, Date, Location, Reason, ContactInfo, GetCertificateEntries(), TimestampSettings, OcspSettings, UseLtv, CustomSignHash);
            // The length settings must be copied into the signing context before Sign, which
            // receives only that context.
            signingContext.edaq(DefaultSignatureLength);
            signingContext.edao(AvoidEstimatingSignatureLength);
            if (externalSignature != null)
            {
                signatureProcessor.Sign(target, signatureContext, signingContext, externalSignature.Certificate);
            }
            else
            {
                signatureProcessor.Sign(target, signatureContext, signingContext, pfx, password);
            }
        }

        internal void ApplySignatureName()
        {
            SanitizableSignatureProcessor processor = signatureProcessor as SanitizableSignatureProcessor;
            // If the processor is not a SanitizableSignatureProcessor, the as-cast gives null and
            // this call throws NullReferenceException.
            processor.ekhb(GetSignatureName());
        }

        private bool TryGetOcspResponse(out IBrushList ocspResponse)
        {
            ocspResponse = null;
            if (signatureDictionary == null)
            {
                return false;
            }

            // The entry must exist and pass the type check before it is converted, so a missing or
            // mistyped entry yields false instead of throwing.
            if (!signatureDictionary.__n74655e28256c12454c1bc034(StringTable.alfo(-1310388646)) || !signatureDictionary[StringTable.alfo(-1310388646)].__n62a6d5ce096d8ebf8c986a5c())
            {
                return false;
            }

            ocspResponse = signatureDictionary[StringTable.alfo(-1310388646)].__n50f4efdc1ed9c0dc4f0ee048();
            return true;
        }
    }
}
