namespace DraneZo.Forms
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography.X509Certificates;
    using DraneZo;
    using DraneZo.Security;

    /// <summary>
    /// Base class for signature.
    /// </summary>
    public abstract class Signature
    {
        /// <summary>
        /// Specifies the signerʼs authority, reflecting how the signer is authorized to sign the document (for example, "Notary" or "Annotator").
        /// Set to <see langword="null"/> to remove the existing value from the signature dictionary.
        /// </summary>
        private string authority;

        /// <summary>
        /// Represents the signing time.
        /// </summary>
        private DateTime signingTime;

        /// <summary>
        /// Represents the geographic location chosen by the signer as the environment of signing.
        /// Set to <see langword="null"/> to remove the existing value from the signature dictionary.
        /// </summary>
        private string location;

        /// <summary>
        /// Represents the reason for signing and is displayed in the reason label of the signature appearance.
        /// Set to <see langword="null"/> to remove the existing value from the signature dictionary.
        /// </summary>
        private string reason;

        /// <summary>
        /// Represents a contact information for the signer. For example, email address.
        /// Set to <see langword="null"/> to remove the existing value from the signature dictionary.
        /// </summary>
        private string contactInfo;

        /// <summary>
        /// Only the path constructor sets this.
        /// </summary>
        private bool suppress;

        /// <summary>
        /// Signing certificate.
        /// </summary>
        internal Stream pfxStream;

        /// <summary>
        /// Password to the signing certificate.
        /// </summary>
        internal string pfxPassword;

        internal Stream contentStream;

        /// <summary>
        /// The existing-field constructor sets this. EnsureInitialized requires it to be a
        /// PdfSignatureHandler.
        /// </summary>
        internal IPdfSecureDocument handler;

        /// <summary>
        /// This is set only from an existing field dictionary, and it is passed to every handler
        /// call for signing and verifying.
        /// </summary>
        internal ISignatureOptions context;

        /// <summary>
        /// Signature field name.
        /// </summary>
        private string fieldName;

        /// <summary>
        /// ByteRange returns this array itself, not a copy, so a caller's changes to it are seen
        /// here.
        /// </summary>
        internal int[] byteRange;

        /// <summary>
        /// Timestamp server settings.
        /// </summary>
        private TimestampSettings timestampSettings;

        /// <summary>
        /// LTV settings.
        /// </summary>
        private OcspSettings ocspSettings;

        /// <summary>
        /// SetSignatureDictionary keeps this array and signatureInfos in step. A null value clears
        /// both.
        /// </summary>
        private PdfArray signatureDictionary;

        private System.Collections.Generic.IList<SignatureEntry> signatureInfos;

        private CertificateStore certificateStore;

        private SignatureCustomAppearance customAppearance;

        private SignHash customHash;

        /// <summary>
        /// This is readonly and assigned only in the existing-field constructor, so it is null for
        /// every other instance.
        /// </summary>
        private readonly IObjectDictionary fieldDictionary;

        private bool useLtv;
        /// <summary>
        /// Both are read when SignDocument builds its SigningOperation, so a change takes effect
        /// only for later signing calls.
        /// </summary>
        private bool avoidEstimatingSignatureLength;
        private int defaultSignatureLength;

        /// <summary>
        /// Flag, specifying whether to show properties of the signature using the PageName annotation.
        /// </summary>
        private bool showProperties = true;

        internal Signature(Stream forExternal)
            : this()
        {
            // This constructor only records the content stream. No certificate, field dictionary
            // or handler is set.
            this.contentStream = forExternal;
        }

        internal Signature(IObjectDictionary existing, IPdfSecureDocument document)
            : this()
        {
            this.fieldDictionary = existing;
            this.handler = document;
            // The signature options come from the existing field dictionary. Verify, SignDocument
            // and GetSignatureAlgorithmInfo all use them later.
            this.context = SignatureFactory.cebc(existing);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class.
        /// </summary>
        public Signature()
        {
            // Every other constructor chains here, so each instance starts with a signature length
            // of 3000 and with length estimation enabled.
            this.DefaultSignatureLength = 3000;
            this.AvoidEstimatingSignatureLength = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class.
        /// </summary>
        /// <param name="pfx">Path to the PFX certificate.</param>
        /// <param name="password">Password to the certificate.</param>
        public Signature(string pfx, string password)
            : this()
        {
            // The file is read into memory here, so no file handle stays open. A missing or
            // unreadable path throws at construction, not at signing.
            this.pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            // Only this constructor sets suppress to true, and it is the one that opens the stream
            // itself. The stream constructor leaves suppress false.
            this.suppress = true;
            this.pfxPassword = password;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class.
        /// </summary>
        /// <param name="pfx">Stream to the PFX certificate. NOTE: Do not dispose the stream before saving the PDF document.</param>
        /// <param name="password">Password to the certificate.</param>
        public Signature(Stream pfx, string password)
            : this()
        {
            this.pfxStream = pfx;
            // The stream is rewound so the PFX is read from its start even if the caller has
            // already read from it. A non-seekable stream must already be at its start. A null pfx
            // throws NullReferenceException here.
            if (this.pfxStream.CanSeek)
            {
                this.pfxStream.Seek(0, SeekOrigin.Begin);
            }

            this.pfxPassword = password;
        }

        internal string GetSignatureName()
        {
            return this.fieldName;
        }

        internal void SetSignatureName(string fieldName)
        {
            this.fieldName = fieldName;
        }

        /// <summary>
        /// Gets or sets the signature appearance settings.
        /// </summary>
        public SignatureCustomAppearance CustomAppearance
        {
            get => this.customAppearance;
            set => this.customAppearance = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show properties of the signature using the PageName annotation.
        /// </summary>
        public bool ShowProperties
        {
            get => this.showProperties;
            set => this.showProperties = value;
        }

        /// <summary>
        /// Gets or sets the signerʼs authority, reflecting how the signer is authorized to sign the document (for example, "Notary" or "Annotator").
        /// Set to <see langword="null"/> to remove the existing value from the signature dictionary.
        /// </summary>
        public string Authority
        {
            get => this.authority;
            set => this.authority = value;
        }

        /// <summary>
        /// Gets or sets the signing time.
        /// </summary>
        public DateTime Date
        {
            get => this.signingTime;
            set => this.signingTime = value;
        }

        /// <summary>
        /// Gets or sets the geographic location chosen by the signer as the environment of signing.
        /// Set to <see langword="null"/> to remove the existing value from the signature dictionary.
        /// </summary>
        public string Location
        {
            get => this.location;
            set => this.location = value;
        }

        /// <summary>
        /// Gets or sets the reason for signing and is displayed in the reason label of the signature appearance.
        /// Set to <see langword="null"/> to remove the existing value from the signature dictionary.
        /// </summary>
        public string Reason
        {
            get => this.reason;
            set => this.reason = value;
        }

        /// <summary>
        /// Gets or sets a contact information for the signer. For example, email address.
        /// Set to <see langword="null"/> to remove the existing value from the signature dictionary.
        /// </summary>
        public string ContactInfo
        {
            get => this.contactInfo;
            set => this.contactInfo = value;
        }

        public int[] ByteRange => this.byteRange;

        /// <summary>
        /// Gets or sets the timestamp server settings.
        /// </summary>
        public TimestampSettings TimestampSettings
        {
            get => this.timestampSettings;
            set => this.timestampSettings = value;
        }

        /// <summary>
        /// Gets or sets the revocation data settings.
        /// </summary>
        public OcspSettings OcspSettings
        {
            get => this.ocspSettings;
            set => this.ocspSettings = value;
        }

        /// <summary>
        /// This is passed to SigningOperation together with OcspSettings and TimestampSettings.
        /// </summary>
        public bool UseLtv
        {
            get => this.useLtv;
            set => this.useLtv = value;
        }

        internal Stream GetContentStream()
        {
            return this.contentStream;
        }

        internal void SetContentStream(Stream value)
        {
            this.contentStream = value;
        }

        internal Stream GetPfxStream()
        {
            return this.pfxStream;
        }

        internal ISignatureOptions GetSignatureContext()
        {
            return this.context;
        }

        internal PdfArray GetSignatureDictionary()
        {
            return this.signatureDictionary;
        }

        internal void SetSignatureDictionary(PdfArray value)
        {
            if (value != null)
            {
                // The list is created on the first non-null array and kept across later calls.
                if (this.signatureInfos == null)
                {
                    this.signatureInfos = new System.Collections.Generic.List<SignatureEntry>();
                }

                // Entries are appended to whatever list already exists, so calling this twice with
                // the same array adds each entry twice. Nodes without a dictionary are skipped,
                // and so are those that SignatureEntry.bytc turns into null.
                foreach (IDocumentNode2 node in value)
                {
                    IObjectDictionary entryDictionary = node.GetCollection();
                    if (entryDictionary == null)
                    {
                        continue;
                    }

                    SignatureEntry entry = SignatureEntry.bytc(entryDictionary);
                    if (entry != null)
                    {
                        this.signatureInfos.Add(entry);
                    }
                }
            }
            else
            {
                // A null value clears both the parsed list and the stored array.
                this.signatureInfos = null;
            }

            // The array is stored after parsing, so it and signatureInfos describe the same
            // entries until SetSignatureInfos replaces the list.
            this.signatureDictionary = value;
        }

        internal System.Collections.Generic.IList<SignatureEntry> GetSignatureInfos()
        {
            return this.signatureInfos;
        }

        internal void SetSignatureInfos(System.Collections.Generic.IList<SignatureEntry> value)
        {
            this.signatureInfos = value;
        }

        internal CertificateStore GetCertificateStore()
        {
            return this.certificateStore;
        }

        internal void SetCertificateStore(CertificateStore value)
        {
            this.certificateStore = value;
        }

        public bool AvoidEstimatingSignatureLength
        {
            get => avoidEstimatingSignatureLength;
            set => avoidEstimatingSignatureLength = value;
        }

        /// <summary>
        /// The default is 3000. The value is handed to SigningOperation.gjhu on both signing
        /// branches.
        /// </summary>
        public int DefaultSignatureLength
        {
            get => defaultSignatureLength;
            set => defaultSignatureLength = value;
        }

        public SignHash CustomSignHash
        {
            get => this.customHash;
            set => this.customHash = value;
        }

        /// <summary>
        /// Gets algorithm info describing previously signed document.
        /// </summary>
        /// <returns>Information about signature.</returns>
        public Security.SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            // This needs context, which in this class only the existing-field constructor sets.
            return this.context.GetAlgorithmInfo();
        }

        /// <summary>
        /// Verifies the signature.
        /// Unlike X.509 certificate method, PKCS#7 method (i.e. PdfSignature) contains signers certificate. This overload uses embedded signing certificate.
        /// </summary>
        /// <returns>True, when the signature has been verified.</returns>
        /// <exception cref="System.ArgumentException">Throw when the PdfDocument is not initialized yet.</exception>
        public bool Verify()
        {
            // Default ValidationOptions are used and the validation result is discarded.
            return this.Verify(new ValidationOptions(), out _);
        }

        /// <summary>
        /// Verifies the signature.
        /// Unlike X.509 certificate method, PKCS#7 method (i.e. PdfSignature) contains signers certificate. This overload uses embedded signing certificate.
        /// </summary>
        /// <param name="options">ValidationOptions reference.</param>
        /// <param name="validationResult">Validation result reference.</param>
        /// <returns>True, when the signature has been verified.</returns>
        /// <exception cref="System.ArgumentException">Throw when the PdfDocument is not initialized yet.</exception>
        public bool Verify(ValidationOptions options, out ValidationResult validationResult)
        {
            // Only the constructor that wraps an existing field sets fieldDictionary. A signature
            // built for signing therefore cannot be verified and throws here.
            if (this.fieldDictionary == null)
            {
                throw new ArgumentException(StringTable2.GetString2(-1500074506));
            }

            // The field is sanitized first, so SanitizationException can be thrown before any
            // range lookup.
            this.EnsureInitialized();
            // A field without a usable range is reported as an ArgumentException carrying the
            // field name, not as a false result.
            if (this.GetSignatureRange(out PdfArray signatureRange))
            {
                return this.handler.__n9fe2f76779cca9fd862e1be1(this.context, signatureRange, options, out validationResult);
            }
            else
            {
                throw new ArgumentException(string.Format(StringTable2.GetString2(-1500003779), this.GetSignatureName()));
            }
        }

        /// <summary>
        /// Verifies the signature.
        /// Unlike X.509 certificate method, PKCS#7 method (i.e. PdfSignature) contains signers certificate. This overload uses external signing certificate.
        /// </summary>
        /// <param name="publicKeyCertificate">X509Certificate2 public key certificate.</param>
        /// <param name="options">ValidationOptions reference.</param>
        /// <param name="validationResult">Validation result reference.</param>
        /// <returns>True, when the signature has been verified.</returns>
        /// <exception cref="System.ArgumentException">Throw when the PdfDocument is not initialized yet.</exception>
        public bool Verify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            if (this.fieldDictionary == null)
            {
                throw new ArgumentException(StringTable2.GetString2(-1500074506));
            }

            this.EnsureInitialized();
            if (this.GetSignatureRange(out PdfArray signatureRange))
            {
                return this.handler.__n9fe2f76779cca9fd862e1be1(this.context, publicKeyCertificate, signatureRange, options, out validationResult);
            }
            else
            {
                throw new ArgumentException(string.Format(StringTable2.GetString2(-1500003779), this.GetSignatureName()));
            }
        }

        /// <summary>
        /// Verifies the signature without throwing exceptions.
        /// </summary>
        /// <param name="verificationResult">When the method returns, contains the verification result.</param>
        /// <returns>True if the signature was successfully verified; otherwise, false.</returns>
        public bool TryVerify(out VerificationResult verificationResult)
        {
            X509Certificate2 publicKeyCertificate = null;
            ValidationOptions options = new ValidationOptions();
            return this.TryVerifyCore(publicKeyCertificate, options, out _, out verificationResult);
        }

        /// <summary>
        /// Verifies the signature without throwing exceptions.
        /// Unlike X.509 certificate method, PKCS#7 method (i.e. PdfSignature) contains signers certificate. This overload uses embedded signing certificate.
        /// </summary>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">When the method returns, contains the validation result.</param>
        /// <param name="verificationResult">When the method returns, contains the verification result.</param>
        /// <returns>True if the signature was successfully verified; otherwise, false.</returns>
        public bool TryVerify(ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            X509Certificate2 publicKeyCertificate = null;
            return this.TryVerifyCore(publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Verifies the signature without throwing exceptions.
        /// Unlike X.509 certificate method, PKCS#7 method (i.e. PdfSignature) contains signers certificate. This overload uses external signing certificate.
        /// </summary>
        /// <param name="publicKeyCertificate">X509Certificate2 public key certificate.</param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">When the method returns, contains the validation result.</param>
        /// <param name="verificationResult">When the method returns, contains the verification result.</param>
        /// <returns>True if the signature was successfully verified; otherwise, false.</returns>
        public bool TryVerify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            return this.TryVerifyCore(publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        private bool TryVerifyCore(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            // An out parameter must be assigned on every path before the method returns, including
            // the catch path.
            validationResult = null;
            try
            {
                // A null certificate selects the overload that uses the signing certificate
                // embedded in the signature. A supplied certificate is used instead of it.
                bool verified = publicKeyCertificate != null ? this.Verify(publicKeyCertificate, options, out validationResult) : this.Verify(options, out validationResult);
                // The return value only says that verification ran without an exception. A
                // signature that fails to verify still returns true here, and the failure is
                // carried in verificationResult.
                verificationResult = verified ? VerificationResult.hjpc() : VerificationResult.hjpd(StringTable2.GetString2(-1500003894));
                return true;
            }
            catch (Exception ex)
            {
                // Any exception from the Verify overloads ends here, including the sanitization
                // and missing-range errors, so TryVerify never throws. validationResult may then
                // still be null.
                verificationResult = VerificationResult.hjpe(string.Empty, ex);
                return false;
            }
        }

        private void EnsureInitialized()
        {
            IConverter3 sanitizer;
            // The document option EnableSignatureSanitization decides whether the field dictionary
            // is checked. When it is off, a NullSanitizer is used. The direct cast throws
            // InvalidCastException if handler is any other IPdfSecureDocument.
            if (((PdfSignatureHandler)this.handler).avdk().__n413fba1695cc482af3f1a5c5().EnableSignatureSanitization)
            {
                sanitizer = new SignatureSanitizer(this.handler);
            }
            else
            {
                sanitizer = new NullSanitizer();
            }

            this.EnsureInitialized(sanitizer, this.fieldDictionary);
        }

        private void EnsureInitialized(IConverter3 sanitizer, IObjectDictionary dictionary)
        {
            // This runs before the signature range is read. A field that fails the check is
            // rejected with a SanitizationException naming the field, and it never reaches the
            // handler.
            SanitizationResult result = sanitizer.__n9fe2f76779cca9fd862e1be1(dictionary);
            if (!result.fhge)
            {
                throw new Pdf.Sanitization.SanitizationException(string.Format(StringTable2.GetString2(-1500003861), this.GetSignatureName(), result.fhgf));
            }
        }

        internal void SignDocument(string name, Stream output, string exportFormat)
        {
            // External signing gives the handler the external certificate instead of the output
            // stream. output and exportFormat are not used on this branch.
            if (this is ExternalSignature external)
            {
                SigningOperation signatureOptions = new SigningOperation(this.Authority, this.Date, this.Location, this.Reason, this.ContactInfo, this.GetSignatureInfos(), this.TimestampSettings, this.OcspSettings, this.UseLtv, this.CustomSignHash);
                // The SigningOperation constructor does not take the length settings, so each
                // branch must apply them separately.
                signatureOptions.gjhu(this.DefaultSignatureLength);
                signatureOptions.gjhs(this.AvoidEstimatingSignatureLength);
                this.handler.__n284822df26f796e04f0269c4(name, this.context, signatureOptions, external.Certificate);
            }
            else
            {
                // This is built the same way as the external branch; the two branches differ only
                // in the final handler call.
                SigningOperation signatureOptions = new SigningOperation(this.Authority, this.Date, this.Location, this.Reason, this.ContactInfo, this.GetSignatureInfos(), this.TimestampSettings, this.OcspSettings, this.UseLtv, this.CustomSignHash);
                signatureOptions.gjhu(this.DefaultSignatureLength);
                signatureOptions.gjhs(this.AvoidEstimatingSignatureLength);
                this.handler.__n284822df26f796e04f0269c4(name, this.context, signatureOptions, output, exportFormat);
            }
        }

        internal void ApplySignatureName()
        {
            // handler must be a PdfSignatureHandler here, because the result of the as-cast is
            // used directly.
            PdfSignatureHandler signatureHandler = this.handler as PdfSignatureHandler;
            signatureHandler.avdh(this.GetSignatureName());
        }

        private bool GetSignatureRange(out PdfArray signatureRange)
        {
            signatureRange = null;
            if (this.fieldDictionary == null)
            {
                return false;
            }

            // Three conditions must all hold to yield a range: the field dictionary exists, it
            // contains this entry, and that entry passes the IsDeleted check. In every other case
            // the method returns false and signatureRange stays null.
            if (!this.fieldDictionary.__n3b2ca6e350c2d64c9ff84e18(StringTable2.GetString2(-1500175820)))
            {
                return false;
            }

            // This uses the same key as above. The range is read only when this check passes.
            if (this.fieldDictionary[StringTable2.GetString2(-1500175820)].IsDeleted())
            {
                signatureRange = this.fieldDictionary[StringTable2.GetString2(-1500175820)].GetRange();
                return true;
            }

            return false;
        }
    }

    /// <summary>
    /// Customization settings for digital signature fields.
    /// </summary>
    public sealed class SignatureCustomAppearance
    {
        private bool isForegroundImage;
        private string fontFamilyName = StringTable2.GetString2(-1499679483);
        /// <summary>
        /// Defaults to 10.
        /// </summary>
        private double fontSize = 10;
        private Color foregroundColor = CharTable.arby;
        private Color backgroundColor = CharTable.arbz;
        private bool showContactInfo = true;
        private bool showReason = true;
        private bool showLocation = true;
        private string contactInfoLabel = StringTable2.GetString2(-1500003962);
        private string reasonLabel = StringTable2.GetString2(-1500074756);
        private string locationLabel = StringTable2.GetString2(-1499943033);
        private string digitalSignedLabel = StringTable2.GetString2(-1500003916);
        private bool useDigitalSubjectFormat;
        /// <summary>
        /// By default the subject is formatted in the order CN, O, L, OU, S, C. The array is used
        /// only when UseDigitalSubjectFormat is true. Each instance gets its own copy of this
        /// default.
        /// </summary>
        private SubjectNameElements[] digitalSubjectFormat =
        {
            SubjectNameElements.CN,
            SubjectNameElements.O,
            SubjectNameElements.L,
            SubjectNameElements.OU,
            SubjectNameElements.S,
            SubjectNameElements.C
        };

        private string dateSignedAtLabel = StringTable2.GetString2(-1499693274);
        private string dateTimeLocalFormat = StringTable2.GetString2(-1500004002);
        private string dateTimeFormat = StringTable2.GetString2(-1500003972);
        /// <summary>
        /// The invariant culture is the default, so the formatted date does not change with the
        /// thread's culture.
        /// </summary>
        private System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;
        /// <summary>
        /// The enum's default value is used until a rotation is set.
        /// </summary>
        private Rotation rotation;

        /// <summary>
        /// Initializes a new instance of the <see cref="SignatureCustomAppearance"/> class.
        /// </summary>
        public SignatureCustomAppearance()
        {
        }

        /// <summary>
        /// Gets or sets a value indicating whether to add/remove foreground image.
        /// </summary>
        public bool IsForegroundImage
        {
            get => this.isForegroundImage;
            set => this.isForegroundImage = value;
        }

        /// <summary>
        /// Gets or sets the font.
        /// </summary>
        public string FontFamilyName
        {
            get => this.fontFamilyName;
            set => this.fontFamilyName = value;
        }

        /// <summary>
        /// Gets or sets the text font size.
        /// </summary>
        public double FontSize
        {
            get => this.fontSize;
            set => this.fontSize = value;
        }

        /// <summary>
        /// Gets or sets the text color of the signature appearance.
        /// </summary>
        public Color ForegroundColor
        {
            get => this.foregroundColor;
            set => this.foregroundColor = value;
        }

        /// <summary>
        /// Gets or sets the background color of the signature appearance.
        /// </summary>
        public Color BackgroundColor
        {
            get => this.backgroundColor;
            set => this.backgroundColor = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show <see cref="Signature.ContactInfo"/> inside the signature appearance.
        /// </summary>
        public bool ShowContactInfo
        {
            get => this.showContactInfo;
            set => this.showContactInfo = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show <see cref="Signature.Reason"/> inside the signature appearance.
        /// </summary>
        public bool ShowReason
        {
            get => this.showReason;
            set => this.showReason = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to show <see cref="Signature.Location"/> inside the signature appearance.
        /// </summary>
        public bool ShowLocation
        {
            get => this.showLocation;
            set => this.showLocation = value;
        }

        /// <summary>
        /// Gets or sets the label of the contact info as it will appear in the signature appearance, such as "Contact:", "Contact info:", "E-mail:", etc.
        /// </summary>
        public string ContactInfoLabel
        {
            get => this.contactInfoLabel;
            set => this.contactInfoLabel = value;
        }

        /// <summary>
        /// Gets or sets the label of the reason as it will appear in the signature appearance, such as "Reason:", "Reason for signing:", "Purpose:", etc.
        /// </summary>
        public string ReasonLabel
        {
            get => this.reasonLabel;
            set => this.reasonLabel = value;
        }

        /// <summary>
        /// Gets or sets the label of the location as it will appear in the signature appearance, such as "Location:".
        /// </summary>
        public string LocationLabel
        {
            get => this.locationLabel;
            set => this.locationLabel = value;
        }

        /// <summary>
        /// Gets or sets the label to indicate that the form was digitally signed.
        /// </summary>
        public string DigitalSignedLabel
        {
            get => this.digitalSignedLabel;
            set => this.digitalSignedLabel = value;
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use <see cref="DigitalSubjectFormat"/> as a subject in signature appearance.
        /// </summary>
        public bool UseDigitalSubjectFormat
        {
            get => this.useDigitalSubjectFormat;
            set => this.useDigitalSubjectFormat = value;
        }

        /// <summary>
        /// Gets or sets the array of roles of identities used in a formatted subject string in the signature appearance.
        /// </summary>
        public SubjectNameElements[] DigitalSubjectFormat
        {
            get => this.digitalSubjectFormat;
            // The caller's array is stored and returned as-is, so later changes to it alter this
            // appearance.
            set => this.digitalSubjectFormat = value;
        }

        /// <summary>
        /// Gets or sets the label of the signer at as it will appear in the signature appearance, such as "at:", "date of signing:", "date:", etc.
        /// </summary>
        public string DateSignedAtLabel
        {
            get => this.dateSignedAtLabel;
            set => this.dateSignedAtLabel = value;
        }

        /// <summary>
        /// Gets or sets the format of <see cref="Signature.Date"/> as it will appear in the signature appearance like signing local time.
        /// </summary>
        public string DateTimeLocalFormat
        {
            get => this.dateTimeLocalFormat;
            set => this.dateTimeLocalFormat = value;
        }

        /// <summary>
        /// Gets or sets the format of <see cref="Signature.Date"/> as it will appear in the signature appearance like signing UTC time.
        /// </summary>
        public string DateTimeFormat
        {
            get => this.dateTimeFormat;
            set => this.dateTimeFormat = value;
        }

        /// <summary>
        /// Gets or sets the culture information used for the format <see cref="DateTimeLocalFormat"/> or <see cref="DateTimeFormat"/>.
        /// </summary>
        public System.Globalization.CultureInfo Culture
        {
            get => this.culture;
            set => this.culture = value;
        }

        /// <summary>
        /// Gets or sets the rotation of the signature appearance.
        /// </summary>
        public Rotation Rotation { get => rotation; set => rotation = value; }
    }
}
