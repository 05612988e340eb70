/*
 * Holds the settings for one PDF signature field and uses them either to sign a document or to
 * check a signature that already exists. An instance built from a certificate file or stream keeps
 * the certificate and password for signing. SignDocument packs the descriptive fields,
 * certificates, timestamp, OCSP and LTV settings and the length options into a SignatureRequest
 * and hands it to the document. An instance built from a field dictionary and a document gets its
 * handler from SignatureFactory.fcez and can be verified: Verify sanitizes the dictionary first,
 * then looks up the signature node and passes it to document.Validate. SignatureCustomAppearance
 * is a separate set of display settings with defaults, attached through CustomAppearance.
 */
using DraneZo.Security;
using DraneZo.Sanitization;
using DraneZo;
using System;
using System.IO;
using System.Collections.Generic;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Forms
{
    /// <summary>
    /// Base for the signature kinds; SignDocument treats an ExternalSignature subclass differently
    /// by passing its Certificate instead of a stream and password.
    /// </summary>
    public abstract class Signature
    {
        private string authority;
        private DateTime date;
        private string location;
        private string reason;
        private string contactInfo;
        /// <summary>
        /// True only when the file-path constructor created certificateStream itself; a stream
        /// passed in by the caller leaves it false.
        /// </summary>
        private bool ownsCertificateStream;
        internal Stream certificateStream;
        internal string certificatePassword;
        internal Stream outputStream;
        internal IPdfDocument document;
        internal ISignatureHandler signatureHandler;
        private string fieldName;
        /// <summary>
        /// Exposed read-only through ByteRange, which returns this array itself, so a caller can
        /// change its elements.
        /// </summary>
        internal int[] byteRange;
        private TimestampSettings timestampSettings;
        private OcspSettings ocspSettings;
        private INodeList fieldCollection;
        /// <summary>
        /// Filled by SetFieldCollection or replaced by SetCertificates, and passed into the
        /// SignatureRequest built by SignDocument.
        /// </summary>
        private IList<CertificateInfo> certificates;
        private SigningOptions signingOptions;
        private SignatureCustomAppearance customAppearance;
        private SignHash customSignHash;
        /// <summary>
        /// Assigned only by the dictionary-and-document constructor; every other constructor leaves
        /// it null, and both Verify overloads then throw ArgumentException.
        /// </summary>
        private readonly IMutableDictionary signatureDictionary;
        private bool useLtv;
        private bool avoidEstimatingSignatureLength;
        /// <summary>
        /// Starts at 3000 through the parameterless constructor and reaches the request through
        /// equb in SignDocument.
        /// </summary>
        private int defaultSignatureLength;

        /// <summary>
        /// The stream given here is the output target, not a certificate, so certificateStream and
        /// certificatePassword stay null.
        /// </summary>
        internal Signature(Stream stream): this()
        {
            this.outputStream = stream;
        }

        /// <summary>
        /// Chains to this() so the length defaults apply. The handler is chosen from the field
        /// dictionary itself, and that dictionary is what Verify sanitizes and searches later.
        /// </summary>
        internal Signature(IMutableDictionary catalog, IPdfDocument document)
            : this()
        {
            this.signatureDictionary = catalog;
            this.document = document;
            this.signatureHandler = SignatureFactory.fcez(catalog);
        }

        /// <summary>
        /// Field initializers run before any constructor body, so every instance starts with
        /// ShowProperties true.
        /// </summary>
        private bool showProperties = true;


        /// <summary>
        /// Every other constructor chains here, so all instances start with a default length of
        /// 3000 and with length estimation left on.
        /// </summary>
        public Signature()
        {
            this.DefaultSignatureLength = 3000;
            this.AvoidEstimatingSignatureLength = false;
        }

        public Signature(string pfx, string password) : this()
        {
            // The file is read into memory at once, so no file handle stays open. The stream was
            // created here, so it is marked as owned by this instance.
            this.certificateStream = new MemoryStream(File.ReadAllBytes(pfx));
            this.ownsCertificateStream = true;
            this.certificatePassword = password;
        }

        /// <summary>
        /// A seekable stream is rewound so the certificate is read from its start even if the
        /// caller already read from it; a non-seekable one is used from its current position. The
        /// caller keeps ownership, because ownsCertificateStream stays false.
        /// </summary>
        public Signature(Stream pfx, string password) : this()
        {
            this.certificateStream = pfx;
            if (this.certificateStream.CanSeek)
            {
                this.certificateStream.Seek(0, SeekOrigin.Begin);
            }

            this.certificatePassword = password;
        }

        internal string GetFieldName()
        {
            return this.fieldName;
        }

        internal void SetFieldName(string value)
        {
            this.fieldName = value;
        }

        public SignatureCustomAppearance CustomAppearance
        {
            get
            {
                return this.customAppearance;
            }
            set
            {
                this.customAppearance = value;
            }
        }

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

        public int[] ByteRange
        {
            get { return byteRange; }
        }

        public TimestampSettings TimestampSettings
        {
            get
            {
                return this.timestampSettings;
            }
            set
            {
                this.timestampSettings = value;
            }
        }

        public OcspSettings OcspSettings
        {
            get
            {
                return this.ocspSettings;
            }
            set
            {
                this.ocspSettings = value;
            }
        }

        public bool UseLtv
        {
            get { return this.useLtv; }
            set { this.useLtv = value; }
        }

        internal Stream GetOutputStream()
        {
            return this.outputStream;
        }

        internal void SetOutputStream(Stream value)
        {
            this.outputStream = value;
        }

        internal Stream GetInputStream()
        {
            return this.certificateStream;
        }

        internal ISignatureHandler GetSignatureContext()
        {
            return this.signatureHandler;
        }

        internal INodeList GetFieldCollection()
        {
            return this.fieldCollection;
        }

        /// <summary>
        /// Appends to the existing certificate list instead of replacing it, so two calls with
        /// non-null lists collect entries from both. For each node it takes the root dictionary,
        /// skips nodes without one and adds whatever CertificateInfo.gipd returns unless that is
        /// null. Example: three nodes, one with a null root and one for which gipd gives null, add
        /// one entry.
        /// </summary>
        internal void SetFieldCollection(INodeList value)
        {
            IMutableDictionary item;
            if (value != null)
            {
                // The list is created lazily, only when there is a collection to read certificates
                // from.
                if (this.certificates == null)
                {
                    this.certificates = new List<CertificateInfo>();
                }

                foreach (IPdfNode node in value)
                {
                    IMutableDictionary root = node.GetRoot();
                    if (root == null)
                    {
                        continue;
                    }

                    item = root;
                    CertificateInfo certificateInfo = CertificateInfo.gipd(item);
                    if (certificateInfo != null)
                    {
                        this.certificates.Add(certificateInfo);
                    }
                }
            }
            else
            {
                // A null collection discards the certificate list as well, including one set
                // through SetCertificates.
                this.certificates = null;
            }

            this.fieldCollection = value;
        }

        internal IList<CertificateInfo> GetCertificates()
        {
            return this.certificates;
        }

        internal void SetCertificates(IList<CertificateInfo> value)
        {
            this.certificates = value;
        }

        internal SigningOptions GetSigningOptions()
        {
            return this.signingOptions;
        }

        internal void SetSigningOptions(SigningOptions value)
        {
            this.signingOptions = value;
        }

        /// <summary>
        /// Defaults to false and is passed into the request through eqtz in SignDocument.
        /// </summary>
        public bool AvoidEstimatingSignatureLength
        {
            get { return this.avoidEstimatingSignatureLength; }
            set { this.avoidEstimatingSignatureLength = value; }
        }

        public int DefaultSignatureLength
        {
            get { return this.defaultSignatureLength; }
            set { this.defaultSignatureLength = value; }
        }

        public SignHash CustomSignHash
        {
            get { return this.customSignHash; }
            set { this.customSignHash = value; }
        }

        /// <summary>
        /// Gets a signature algorithm info by cms signature.
        /// </summary>
        /// <returns><see cref="SignatureAlgorithmInfo"/></returns>
        public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            return this.signatureHandler.GetAlgorithmInfo();
        }

        /// <summary>
        /// Uses fresh ValidationOptions and discards the detailed result, so it throws in the same
        /// cases as the overload it calls.
        /// </summary>
        public bool Verify()
        {
            return this.Verify(new ValidationOptions(), out var validationResult);
        }

        /// <summary>
        /// The order is fixed: a null-dictionary check, then sanitization, which can throw
        /// SanitizationException, then the node lookup. A missing or disabled signature node ends
        /// in an ArgumentException whose message includes the field name, not in a false return.
        /// </summary>
        public bool Verify(ValidationOptions options, out ValidationResult validationResult)
        {
            if (this.signatureDictionary == null)
            {
                throw new ArgumentException(StringTable.bbaj(1814425971));
            }

            // Sanitizing before the lookup means the dictionary is checked before Validate reads
            // anything from it.
            this.SanitizeDocument();

            if (this.TryGetSignatureNodes(out var catalog))
            {
                return this.document.Validate(this.signatureHandler, catalog, options, out validationResult);
            }

            throw new ArgumentException(string.Format(StringTable.bbaj(1814364456), this.GetFieldName()));
        }

        /// <summary>
        /// Same sequence as the overload above, but the given certificate is passed to Validate
        /// along with the handler and the node list.
        /// </summary>
        public bool Verify(
            X509Certificate2 publicKeyCertificate,
            ValidationOptions options,
            out ValidationResult validationResult)
        {
            if (this.signatureDictionary == null)
            {
                throw new ArgumentException(StringTable.bbaj(1814425971));
            }

            this.SanitizeDocument();

            if (this.TryGetSignatureNodes(out var catalog))
            {
                return this.document.Validate(this.signatureHandler, publicKeyCertificate, catalog, options,
                    out validationResult);
            }

            throw new ArgumentException(string.Format(StringTable.bbaj(1814364456), this.GetFieldName()));
        }

        /// <summary>
        /// Picks ExtendedSanitizer when the document's EnableSignatureSanitization flag is set and
        /// BasicSanitizer otherwise. The cast to PdfDocumentHost throws InvalidCastException for
        /// any other IPdfDocument.
        /// </summary>
        private void SanitizeDocument()
        {
            IPropertyFactory sanitizer = ((PdfDocumentHost)this.document).ejep().__n5d685552258f4f276579a655().EnableSignatureSanitization
                ? (IPropertyFactory)new ExtendedSanitizer(this.document)
                : new BasicSanitizer();

            this.ApplySanitizer(sanitizer, this.signatureDictionary);
        }

        /// <summary>
        /// Apart from the failure check the sanitization result is discarded. When ejrt is false,
        /// the exception message combines the field name with ejru.
        /// </summary>
        private void ApplySanitizer(IPropertyFactory sanitizer, IMutableDictionary catalog)
        {
            SanitizationResult sanitizationResult = sanitizer.CreateProperty(catalog);
            if (!sanitizationResult.ejrt)
            {
                throw new SanitizationException(string.Format(StringTable.bbaj(1814364443), this.GetFieldName(), sanitizationResult.ejru));
            }
        }

        /// <summary>
        /// Both branches build the same SignatureRequest from the current properties and apply the
        /// same length settings; they differ only in the last argument to Sign. An
        /// ExternalSignature supplies its Certificate and ignores certStream and password. Every
        /// other kind passes the certStream and password arguments, not this instance's
        /// certificateStream and certificatePassword fields. certLocation is passed through
        /// unchanged in both cases.
        /// </summary>
        internal void SignDocument(string certLocation, Stream certStream, string password)
        {
            SignatureRequest suboptions;
            if (this is ExternalSignature externalSignature)
            {
                suboptions = new SignatureRequest(this.Authority, this.Date, this.Location, this.Reason, this.ContactInfo, this.GetCertificates(), this.TimestampSettings, this.OcspSettings, this.UseLtv, this.CustomSignHash);
                // The length options are set on the request after construction, so they must be
                // copied here in both branches to reach Sign.
                suboptions.equb(DefaultSignatureLength);
                suboptions.eqtz(AvoidEstimatingSignatureLength);
                this.document.Sign(certLocation, this.signatureHandler, suboptions, externalSignature.Certificate);
            }
            else
            {
                suboptions = new SignatureRequest(this.Authority, this.Date, this.Location, this.Reason, this.ContactInfo, this.GetCertificates(), this.TimestampSettings, this.OcspSettings, this.UseLtv, this.CustomSignHash);
                suboptions.equb(DefaultSignatureLength);
                suboptions.eqtz(AvoidEstimatingSignatureLength);
                this.document.Sign(certLocation, this.signatureHandler, suboptions, certStream, password);
            }
        }

        /// <summary>
        /// Because of the as-cast, a document that is not a PdfDocumentHost gives null here and the
        /// call throws NullReferenceException.
        /// </summary>
        internal void RegisterFieldName()
        {
            (this.document as PdfDocumentHost).ejem(this.GetFieldName());
        }

        /// <summary>
        /// Returns false, with catalog left null, when there is no dictionary, when the signature
        /// key is absent or when the node under it is not enabled. Only on success is catalog set,
        /// to the node's GetBorder() list.
        /// </summary>
        private bool TryGetSignatureNodes(out INodeList catalog)
        {
            catalog = null;
            if (this.signatureDictionary == null)
            {
                return false;
            }

            IPdfNode signature;
            // Presence is checked with __nc9ebb106ebe4514a9d7a7d0c before the indexer is used, so
            // the indexer only runs for a key that exists.
            if (!this.signatureDictionary.__nc9ebb106ebe4514a9d7a7d0c(StringTable.bbaj(1814455013)))
            {
                return false;
            }
            else
            {
                signature = this.signatureDictionary[StringTable.bbaj(1814455013)];
                if (!signature.IsEnabled())
                {
                    return false;
                }
            }

            catalog = signature.GetBorder();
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
                this.showProperties = value;
            }
        }
    }

    /// <summary>
    /// Plain display settings whose setters do no checks, so null labels, a null culture or a
    /// negative font size are stored as given.
    /// </summary>
    public sealed class SignatureCustomAppearance
    {
        /// <summary>
        /// Starts at the default Rotation value, since nothing assigns it before the setter.
        /// </summary>
        private Rotation rotation;

        private string fontFamilyName = StringTable.bbaj(1815061956);

        private double fontSize = 10.0d;

        private Color foregroundColor = DefaultColors.cbai;

        private Color backgroundColor = DefaultColors.cbaj;

        private bool showContactInfo = true;

        private bool showReason = true;

        private bool showLocation = true;

        /// <summary>
        /// These label and format defaults come from StringTable.bbaj lookups made when each
        /// instance is created.
        /// </summary>
        private string dateSignedAtLabel = StringTable.bbaj(1815048099);

        private string contactInfoLabel = StringTable.bbaj(1814364620);

        private string reasonLabel = StringTable.bbaj(1814425709);

        private string locationLabel = StringTable.bbaj(1814807824);

        private string digitalSignedLabel = StringTable.bbaj(1814364638);

        /// <summary>
        /// False by default, even though digitalSubjectFormat already holds a preset order.
        /// </summary>
        private bool useDigitalSubjectFormat;

        /// <summary>
        /// The default order is CN, O, L, OU, S, C. The getter returns this array itself, so
        /// changing its elements changes this instance's order.
        /// </summary>
        private SubjectNameElements[] digitalSubjectFormat =
            new SubjectNameElements[]
            {
                SubjectNameElements.CN, SubjectNameElements.O, SubjectNameElements.L, SubjectNameElements.OU, SubjectNameElements.S, SubjectNameElements.C
            };

        private string dateTimeLocalFormat = StringTable.bbaj(1814364596);

        private string dateTimeFormat = StringTable.bbaj(1814364566);

        private bool isForegroundImage;

        /// <summary>
        /// Invariant culture by default, so culture-dependent formatting does not follow the
        /// machine's regional settings unless Culture is set.
        /// </summary>
        private System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;

        public SignatureCustomAppearance()
        {
        }

        public bool IsForegroundImage
        {
            get
            {
                return this.isForegroundImage;
            }
            set
            {
                this.isForegroundImage = value;
            }
        }

        public string FontFamilyName
        {
            get
            {
                return this.fontFamilyName;
            }
            set
            {
                this.fontFamilyName = value;
            }
        }

        public double FontSize
        {
            get
            {
                return this.fontSize;
            }
            set
            {
                this.fontSize = value;
            }
        }

        public Color ForegroundColor
        {
            get
            {
                return this.foregroundColor;
            }
            set
            {
                this.foregroundColor = value;
            }
        }

        public Color BackgroundColor
        {
            get
            {
                return this.backgroundColor;
            }
            set
            {
                this.backgroundColor = value;
            }
        }

        public bool ShowContactInfo
        {
            get
            {
                return this.showContactInfo;
            }
            set
            {
                this.showContactInfo = value;
            }
        }

        public bool ShowReason
        {
            get
            {
                return this.showReason;
            }
            set
            {
                this.showReason = value;
            }
        }

        public bool ShowLocation
        {
            get
            {
                return this.showLocation;
            }
            set
            {
                this.showLocation = value;
            }
        }

        public string ContactInfoLabel
        {
            get
            {
                return this.contactInfoLabel;
            }
            set
            {
                this.contactInfoLabel = value;
            }
        }

        public string ReasonLabel
        {
            get
            {
                return this.reasonLabel;
            }
            set
            {
                this.reasonLabel = value;
            }
        }

        public string LocationLabel
        {
            get
            {
                return this.locationLabel;
            }
            set
            {
                this.locationLabel = value;
            }
        }

        public string DigitalSignedLabel
        {
            get
            {
                return this.digitalSignedLabel;
            }
            set
            {
                this.digitalSignedLabel = value;
            }
        }

        public bool UseDigitalSubjectFormat
        {
            get
            {
                return this.useDigitalSubjectFormat;
            }
            set
            {
                this.useDigitalSubjectFormat = value;
            }
        }

        public SubjectNameElements[] DigitalSubjectFormat
        {
            get
            {
                return this.digitalSubjectFormat;
            }
            set
            {
                this.digitalSubjectFormat = value;
            }
        }

        public string DateSignedAtLabel
        {
            get
            {
                return this.dateSignedAtLabel;
            }
            set
            {
                this.dateSignedAtLabel = value;
            }
        }

        public string DateTimeLocalFormat
        {
            get
            {
                return this.dateTimeLocalFormat;
            }
            set
            {
                this.dateTimeLocalFormat = value;
            }
        }

        public string DateTimeFormat
        {
            get
            {
                return this.dateTimeFormat;
            }
            set
            {
                this.dateTimeFormat = value;
            }
        }

        public System.Globalization.CultureInfo Culture
        {
            get
            {
                return this.culture;
            }
            set
            {
                this.culture = value;
            }
        }

        public Rotation Rotation
        {
            get { return this.rotation; }
            set { this.rotation = value; }
        }
    }
}
