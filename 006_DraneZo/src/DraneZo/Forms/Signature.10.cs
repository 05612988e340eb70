using System;
using System.Collections.Generic;
using System.IO;
using DraneZo.Sanitization;
using DraneZo.Security;
using DraneZo.Utility;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents a digital signature.
    /// </summary>
    public abstract class Signature
    {
        private string authority;
        private DateTime date;
        private string location;
        private string reason;
        private string contactInfo;
        private bool ownsPfxStream;
        internal Stream pfxStream;
        internal string password;
        internal Stream documentStream;
        internal IDocumentFile documentFile;
        internal ISignatureOptions signatureContext;
        private string signatureName;
        /// <summary>
        /// Properties are shown unless this is turned off.
        /// </summary>
        private bool showProperties = true;
        /// <summary>
        /// ByteRange hands out this array itself, so changes made by callers to its elements are
        /// seen here too.
        /// </summary>
        internal int[] byteRange;
        private TimestampSettings timestampSettings;
        private OcspSettings ocspSettings;
        private IItemList2 certificates;
        private IList<SignerCertificate> certificateList;
        private SigningOptions signingOptions;
        private SignatureCustomAppearance customAppearance;
        private SignHash customSignHash;
        private readonly IPdfDictionary signatureDictionary;
        private bool useLtv;
        private bool avoidEstimatingSignatureLength;
        private int defaultSignatureLength;

        /// <summary>
        /// No field dictionary is set here, so Verify throws on instances made this way.
        /// </summary>
        internal Signature(Stream documentStream) : this()
        {
            this.documentStream = documentStream;
        }

        /// <summary>
        /// Builds a signature over an existing field. This is the only constructor shown that sets
        /// signatureDictionary and signatureContext, so only it yields a verifiable instance.
        /// </summary>
        internal Signature(IPdfDictionary dictionary, IDocumentFile documentFile) : this()
        {
            signatureDictionary = dictionary;
            this.documentFile = documentFile;
            signatureContext = SignatureOptionsFactory.Create(dictionary);
        }

        /// <summary>
        /// Creates a digital signature with default settings.
        /// </summary>
        public Signature()
        {
            // Every public constructor chains here, so all start with a 3000 length and estimation
            // enabled.
            DefaultSignatureLength = 3000;
            AvoidEstimatingSignatureLength = false;
        }

        /// <summary>
        /// Represents a digital signature attached to some document.
        /// </summary>
        /// <param name="pfx">Path to .pfx certificate file.</param>
        /// <param name="password">Certificate password.</param>
        public Signature(string pfx, string password)
            : this()
        {
            // This instance opened the file itself, so it marks the stream as owned.
            // The pfx is read into memory at once, so no file handle stays open.
            pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            ownsPfxStream = true;
            this.password = password;
        }

        /// <summary>
        /// Represents a digital signature attached to some document.
        /// </summary>
        /// <param name="pfx">Stream containing contents of .pfx certificate file.</param>
        /// <param name="password">Certificate password.</param>
        public Signature(Stream pfx, string password)
            : this()
        {
            // The caller keeps ownership of this stream. ownsPfxStream stays false.
            this.pfxStream = pfx;
            // A seekable stream is rewound so the pfx is read from its start even if the caller
            // has already moved the position. A non-seekable stream is read from wherever it
            // stands.
            if (pfxStream.CanSeek)
            {
                pfxStream.Seek(0, SeekOrigin.Begin);
            }
            this.password = password;
        }

        internal string GetSignatureName()
        {
            return this.signatureName;
        }

        internal void SetSignatureName(string name)
        {
            this.signatureName = name;
        }

        /// <summary>
        /// Specifies rules for appearance of created digital signature.
        /// </summary>
        public SignatureCustomAppearance CustomAppearance
        {
            get
            {
                return this.customAppearance;
            }
            set
            {
                customAppearance = value;
            }
        }

        /// <summary>
        /// Represents authority attribute for the signature.
        /// </summary>
        public string Authority
        {
            get
            {
                return this.authority;
            }
            set
            {
                this.authority = value;
            }
        }

        /// <summary>
        /// Represents date associated with the signature.
        /// </summary>
        public DateTime Date
        {
            get
            {
                return this.date;
            }
            set
            {
                this.date = value;
            }
        }

        /// <summary>
        /// Represents location attribute for the signature.
        /// </summary>
        public string Location
        {
            get
            {
                return this.location;
            }
            set
            {
                this.location = value;
            }
        }

        /// <summary>
        /// Represents reason attribute for the signature.
        /// </summary>
        public string Reason
        {
            get
            {
                return this.reason;
            }
            set
            {
                this.reason = value;
            }
        }

        /// <summary>
        /// Represents contact info attribute for the signature.
        /// </summary>
        public string ContactInfo
        {
            get
            {
                return this.contactInfo;
            }
            set
            {
                this.contactInfo = value;
            }
        }

        /// <summary>
        /// Get byte range of the signature.
        /// </summary>
        public int[] ByteRange => this.byteRange;

        /// <summary>
        /// Timestamp related settings.
        /// </summary>
        public TimestampSettings TimestampSettings
        {
            get
            {
                return this.timestampSettings;
            }
            set
            {
                timestampSettings = value;
            }
        }

        /// <summary>
        /// OCSP related settings.
        /// </summary>
        public OcspSettings OcspSettings
        {
            get
            {
                return this.ocspSettings;
            }
            set
            {
                ocspSettings = value;
            }
        }

        /// <summary>
        /// Indicates whether to apply LTV enabling or not.
        /// </summary>
        public bool UseLtv
        {
            get
            {
                return this.useLtv;
            }
            set
            {
                useLtv = value;
            }
        }

        internal Stream GetDocumentStream()
        {
            return this.documentStream;
        }

        internal void SetDocumentStream(Stream stream)
        {
            documentStream = stream;
        }

        internal Stream GetPfxStream()
        {
            return this.pfxStream;
        }

        internal ISignatureOptions GetSignatureContext()
        {
            return this.signatureContext;
        }

        internal IItemList2 GetCertificates()
        {
            return this.certificates;
        }

        internal void SetCertificates(IItemList2 items)
        {
            // A non-null list is appended to any certificate list already held, so passing the
            // same items twice adds them twice. Nodes without a dictionary, and dictionaries that
            // FromDictionary turns into null, are skipped. Passing null clears the list.
            if (items != null)
            {
                if (certificateList == null)
                {
                    certificateList = new List<SignerCertificate>();
                }
                foreach (IDocumentNode3 item in items)
                {
                    IPdfDictionary dictionary = item.GetDictionary();
                    if (dictionary == null)
                    {
                        continue;
                    }
                    SignerCertificate certificate = SignerCertificate.FromDictionary(dictionary);
                    if (certificate != null)
                    {
                        certificateList.Add(certificate);
                    }
                }
            }
            else
            {
                certificateList = null;
            }
            // The raw items are kept even when none of them became a SignerCertificate.
            certificates = items;
        }

        internal IList<SignerCertificate> GetCertificateList()
        {
            return this.certificateList;
        }

        internal void SetCertificateList(IList<SignerCertificate> list)
        {
            // This replaces the converted list without touching the raw items, so the two can stop
            // matching.
            this.certificateList = list;
        }

        internal SigningOptions GetSigningOptions()
        {
            return this.signingOptions;
        }

        internal void SetSigningOptions(SigningOptions options)
        {
            this.signingOptions = options;
        }

        /// <summary>
        /// If set to true the pre-estimation of the signature size with real signing will be skipped.
        /// The set value of the <see cref="Signature.DefaultSignatureLength"/> default signature length will be used.
        /// </summary>
        public bool AvoidEstimatingSignatureLength
        {
            get
            {
                return this.avoidEstimatingSignatureLength;
            }
            set
            {
                avoidEstimatingSignatureLength = value;
            }
        }
        /// <summary>
        /// Gets or sets the default value of signature length.
        /// </summary>
        public int DefaultSignatureLength
        {
            get
            {
                return this.defaultSignatureLength;
            }
            set
            {
                defaultSignatureLength = value;
            }
        }

        /// <summary>
        /// Gets or sets the custom signature hash implementation
        /// </summary>
        public SignHash CustomSignHash
        {
            get
            {
                return this.customSignHash;
            }
            set
            {
                customSignHash = value;
            }
        }

        /// <summary>
        /// Gets information about algorithm used for signing a signature field. A PDF document can be signed by multiple signature fields, and each field can use an own algorithm.
        /// </summary>
        /// <returns>Information about the algorithm used for signing or null if the formed signature doesn't have info about the algorithm (e.g. for Document Time Stamp signatures).</returns>
        public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            // signatureContext is set only by the dictionary constructor, so other instances fail
            // here with NullReferenceException.
            return signatureContext.GetAlgorithmInfo();
        }

        /// <summary>
        /// This method verifies cryptographically the signature check sum and its' certificate using default platform storage.
        /// </summary>
        public bool Verify()
        {
            // Default options are used and the detailed result is discarded.
            return Verify(new ValidationOptions(), out _);
        }

        /// <summary>
        /// This method verifies cryptographically the signature check sum
        /// and its' certificate using default platform storage.
        /// </summary>
        public bool Verify(ValidationOptions options, out ValidationResult validationResult)
        {
            // Only instances built from an existing field dictionary can be verified. Signatures
            // created from a pfx or a document stream reach this check with a null dictionary and
            // throw.
            if (signatureDictionary == null)
            {
                throw new ArgumentException("PDF form signature validation requires init document parameter to be not null");
            }

            // Sanitization runs before the contents are read, so validation only sees a dictionary
            // that passed the check. A failed check throws SanitizationException instead of
            // returning false.
            SanitizeSignature();

            if (TryGetSignatureContents(out var arrayOfSignedData))
            {
                return documentFile.Validate(signatureContext, arrayOfSignedData, options, out validationResult);
            }

            // A field without a signature value is an error here and throws, rather than counting
            // as a failed verification.
            throw new ArgumentException($"PDF form doesn't contain signature value for digital signature field '{GetSignatureName()}' in the PDF form data");
        }

        /// <summary>
        /// This method verifies cryptographically the signature check sum
        /// and its' certificate using the specified X.509 certificate to validate.
        /// </summary>
        /// <param name="publicKeyCertificate">X.509 certificate to verify against.</param>
        public bool Verify(System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            if (signatureDictionary == null)
            {
                throw new ArgumentException("PDF form signature validation requires init document parameter to be not null");
            }

            SanitizeSignature();

            if (TryGetSignatureContents(out var arrayOfSignedData))
            {
                // Same flow as the parameterless overload, but validation runs against the given
                // certificate.
                return documentFile.Validate(signatureContext, publicKeyCertificate, arrayOfSignedData, options, out validationResult);
            }

            throw new ArgumentException($"PDF form doesn't contain signature value for digital signature field '{GetSignatureName()}' in the PDF form data");
        }

        private void SanitizeSignature()
        {
            IObjectConverter sanitizer;
            // documentFile must be a DocumentHost, or this cast throws InvalidCastException. The
            // document setting chooses strict checking or passthrough.
            if (((DocumentHost)documentFile).GetDocument().GetSettings().EnableSignatureSanitization)
            {
                sanitizer = new StrictSanitizer(documentFile);
            }
            else
            {
                sanitizer = new PassthroughSanitizer();
            }
            ApplySanitizer(sanitizer, signatureDictionary);
        }

        private void ApplySanitizer(IObjectConverter sanitizer, IPdfDictionary dictionary)
        {
            // Any invalid result stops verification. The message names the field for diagnosis.
            SanitizationResult result = sanitizer.Convert(dictionary);
            if (!result.IsValid)
            {
                throw new SanitizationException($"Sanitization of PDF form digital signature field '{GetSignatureName()}' is triggered but failed verification: " + result.Message);
            }
        }

        internal void SignInternal(string fieldName, Stream pfx, string pfxPassword)
        {
            // An ExternalSignature signs with its own Certificate, and the pfx and password
            // arguments are then ignored.
            ExternalSignature externalSignature = this as ExternalSignature;
            // Property values are read once here. Reassigning properties afterwards does not
            // change this signing.
            SignatureRequest signOptions = new SignatureRequest(Authority, Date, Location, Reason, ContactInfo, GetCertificateList(), TimestampSettings, OcspSettings, UseLtv, CustomSignHash);
            // With the defaults, estimation is performed and 3000 is the fallback length. If
            // AvoidEstimatingSignatureLength is true, 3000 is used as is.
            signOptions.SetDefaultSignatureLength(DefaultSignatureLength);
            signOptions.SetAvoidEstimatingSignatureLength(AvoidEstimatingSignatureLength);
            if (externalSignature != null)
            {
                documentFile.Sign(fieldName, signatureContext, signOptions, externalSignature.Certificate);
            }
            else
            {
                documentFile.Sign(fieldName, signatureContext, signOptions, pfx, pfxPassword);
            }
        }

        internal void ApplySignatureName()
        {
            // documentFile must be a DocumentHost. Otherwise host is null and the next call throws
            // NullReferenceException.
            DocumentHost host = documentFile as DocumentHost;
            host.SetSignatureFieldName(GetSignatureName());
        }

        /// <summary>
        /// Returns false when there is no dictionary or no signature value entry; contents is then
        /// null.
        /// </summary>
        private bool TryGetSignatureContents(out IItemList2 contents)
        {
            contents = null;
            if (signatureDictionary == null || !signatureDictionary.ContainsKey(CryptoFieldNames.Signature))
            {
                return false;
            }
            contents = signatureDictionary[CryptoFieldNames.Signature].ToItemList();
            return true;
        }

        public bool ShowProperties
        {
            get
            {
                return this.showProperties;
            }
            set
            {
                showProperties = value;
            }
        }

    }
}
