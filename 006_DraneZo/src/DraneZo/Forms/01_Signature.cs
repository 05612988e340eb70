namespace DraneZo.Forms
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using DraneZo.Sanitization;
    using DraneZo.Security;

    /// <summary>
    /// Represents the base of a PDF DigitalSignature.
    /// </summary>
    public abstract class Signature
    {
        #region field

        private string SignName;
        private DateTime SignDate;
        private string SignLocation;
        private string SignReason;
        private string SignContactInfo;
        private bool IsAppSign;
        /// <summary>
        /// Properties are shown by default.
        /// </summary>
        private bool _showProperties = true;
        internal Stream certificateStream;
        internal string certificatePassword;
        internal Stream dataStream;
        internal ISignatureOptions signatureData;
        internal IPdfDocument signer;
        private string SignFieldName;
        internal int[] byteRangeValues;
        private TimestampSettings _timestampSettings;
        private OcspSettings _ocspSettings;
        private IItemCollection2 _signatureFieldCollection;
        private IList<PermissionEntry> _signatureEntries;
        private SigningContext _signingContext;
        private SignatureCustomAppearance _signatureCustomAppearance;
        private SignHash _customSignHash;
        private readonly INameValueMap _stampInfos;
        private bool _useLtv;
        private bool _avoidEstimatingSignatureLength;
        private int _defaultSignatureLength;
        #endregion

        /// <summary>
        /// Initializes a new instance of the Signature class.
        /// </summary>
        public Signature()
        {
            // Default Contents length used when signing, unless the caller changes
            // DefaultSignatureLength before ApplySignature.
            _defaultSignatureLength = 3000;
            _avoidEstimatingSignatureLength = false;
        }

        /// <summary>
        /// Leaves the certificate, signer and stamp infos unset, so an instance built this way
        /// cannot be verified.
        /// </summary>
        internal Signature(Stream st) : this(){ dataStream = st; }

        internal Signature(INameValueMap stampInfos, IPdfDocument data)
            : this()
        {
            _stampInfos = stampInfos;
            signer = data;
            signatureData = SignatureDataFactory.caev(stampInfos);
        }

        /// <summary>
        /// Initializes a new instance of the Signature class.
        /// </summary>
        /// <param name="pfx">Creates Signature object with given Pfx file.</param>
        /// <param name="password">Credential file password.</param>
        public Signature(string pfx, string password) : this()
        {
            // The file is read into memory at construction, so a missing or locked file throws here
            // rather than at signing, and no file handle stays open.
            certificateStream = new MemoryStream(File.ReadAllBytes(pfx));
            // Only this constructor sets IsAppSign.
            IsAppSign = true;
            certificatePassword = password;
         }

        /// <summary>
        /// Initializes a new instance of the Signature class.
        /// </summary>
        /// <param name="pfx">The cert file stream.</param>
        /// <param name="password">Credential file password.</param>
        public Signature(Stream pfx, string password) : this()
        {
            certificateStream = pfx;
            // Seekable streams are rewound so a stream that was already read is used from its
            // start. Non-seekable streams are used from their current position. A null stream
            // throws NullReferenceException here.
            if (certificateStream.CanSeek)
            {
                certificateStream.Seek(0, SeekOrigin.Begin);
            }

            certificatePassword = password;
        }

        internal string GetSignatureName() { return SignFieldName; }
        internal void SetSignatureName(string value) { SignFieldName = value; }

        /// <summary>
        /// Gets custom signature appearance settings. Changes made to these settings have no effect
        /// if the source PDF file contains one or more signatures and the <see cref="PdfFileSignature.SignatureAppearance"/> property wasn't set.
        /// </summary>
        public SignatureCustomAppearance CustomAppearance { get { return _signatureCustomAppearance; } set { _signatureCustomAppearance = value; } }
        
        /// <summary>
        /// Gets or sets the authority, represents name of signer.
        /// </summary>
        public string Authority { get { return SignName; } set { SignName = value; } }

        /// <summary>
        /// Gets or sets the date when the signature created. 
        /// </summary>
        public DateTime Date { get { return SignDate; } set { SignDate = value; } }

        /// <summary>
        /// Gets or sets the location of the place where the document was signed.
        /// </summary>
        public string Location { get { return SignLocation; } set { SignLocation = value; } }

        /// <summary>
        /// Gets or sets the reason why the document was signed.
        /// </summary>
        public string Reason { get { return SignReason; } set { SignReason = value; } }

        /// <summary>
        /// Gets or sets the contact information of signer.
        /// </summary>
        public string ContactInfo { get { return SignContactInfo; } set { SignContactInfo = value; } }

        /// <summary>
        /// Gets the array indicating the parts of the document that have been signed.
        /// </summary>
        public int[] ByteRange { get { return byteRangeValues; } }

        /// <summary>
        /// Gets or sets the parameters used to add timestamp via Timestamp Authority to the PDF document. The default value is NULL (no Timestamp).
        /// </summary>
        public TimestampSettings TimestampSettings { get { return _timestampSettings; } set { _timestampSettings = value; } }

        /// <summary>
        /// Gets or sets the parameters used to add timestamp via Online Certificate Status Protocol while signing document. 
        /// The default value is NULL (no OCSP).
        /// </summary>
        public OcspSettings OcspSettings { get { return _ocspSettings; } set { _ocspSettings = value; } }

        /// <summary>
        /// Gets or sets the value indicating whether to use Long Term Validation while signing document.
        /// The default value is false. This option shouldn't be used for timestamp and external signing.
        /// </summary>
        public bool UseLtv { get { return _useLtv; } set { _useLtv = value; } }
        
        /// <summary>
        /// Gets or sets a value indicating whether to show properties modal dialog.
        /// </summary>
        public bool ShowProperties { get { return _showProperties; } set { _showProperties = value; } }
        
        internal Stream GetSignedStream() { return dataStream; }

        internal void SetSignedStream(Stream st) { dataStream = st; }

        internal Stream GetCertificateStream() { return certificateStream; }

        internal ISignatureOptions GetSignatureData() { return signatureData; }

        internal IItemCollection2 GetSignatureFieldCollection() { return _signatureFieldCollection; }
        /// <summary>
        /// A null collection clears the entries list as well. A non-null one appends to any list
        /// already present without clearing it first, so repeated calls accumulate entries.
        /// </summary>
        internal void SetSignatureFieldCollection(IItemCollection2 value)
        {
            if (value != null)
            {
                if (_signatureEntries == null)
                {
                    _signatureEntries = new List<PermissionEntry>();
                }

                INameValueMap cert = null;
                foreach (INode2 tempCert in value)
                {
                    var certificate = tempCert.__n1fc074184ec6d0c8d1fa7a2c();
                    cert = certificate;
                    // Nodes without a certificate map are skipped rather than failing the whole
                    // collection.
                    if (cert == null) continue;
                    var hash = PermissionEntry.emlo(cert);
                    // Entries for which PermissionEntry.emlo yields null are dropped, so the list
                    // can be shorter than the collection.
                    if (hash != null)
                    {
                        _signatureEntries.Add(hash);
                    }
                }
            }
            else
            {
                _signatureEntries = null;
            }

            // The collection is stored after the entries are built, so both reflect the same
            // input.
            _signatureFieldCollection = value;
        }

        internal IList<PermissionEntry> GetSignatureEntries() { return _signatureEntries; }
        internal void SetSignatureEntries(IList<PermissionEntry> value) { _signatureEntries = value; }

        internal SigningContext GetSigningContext() { return _signingContext; }
        internal void SetSigningContext(SigningContext value) { _signingContext = value; }
        /// <summary>
        /// Gets or sets a value indicating whether avoid change length of Contents element in DocumentCatalog for test purpose.
        /// </summary>
        public bool AvoidEstimatingSignatureLength { get { return _avoidEstimatingSignatureLength; } set { _avoidEstimatingSignatureLength = value; } }
        /// <summary>
        /// Gets or sets default length of Contents element in DocumentCatalog.
        /// </summary>
        public int DefaultSignatureLength { get { return _defaultSignatureLength; } set { _defaultSignatureLength = value; } }
        /// <summary>
        /// Gets or sets the custom sign hash.
        /// </summary>
        public SignHash CustomSignHash { get { return _customSignHash; } set { _customSignHash = value; } }

        /// <summary>
        /// Gets information about signature algorithm.
        /// </summary>
        public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            // Requires signatureData, which this class sets only in the constructor taking stamp
            // infos. Otherwise this throws NullReferenceException.
            return signatureData.GetAlgorithmInfo();
        }

        /// <summary>
        /// Verifies whether this signature is valid.
        /// </summary>
        /// <returns>True if the signature is valid. Otherwise, False.</returns>
        /// <exception cref="SignatureException">Unhandled exception.</exception>
        public bool Verify()
        {
            // Uses default validation options and discards the detailed result. Unlike TryVerify,
            // a missing signature or failed sanitization surfaces as an exception.
            return Verify(new ValidationOptions(), out ValidationResult _);
        }

        /// <summary>
        /// Verifies whether this signature is valid.
        /// </summary>
        /// <param name="options">Options for signature validation.</param>
        /// <param name="validationResult">Verification result.</param>
        /// <returns>True if the signature is valid. Otherwise, False.</returns>
        /// <exception cref="ArgumentException">Unable to find signature in the document.</exception>
        /// <exception cref="SignatureException">Unhandled exception.</exception>
        public bool Verify(ValidationOptions options, out ValidationResult validationResult)
        {
            // Of this class's constructors, only the one taking stamp infos sets _stampInfos,
            // signer and signatureData. Signatures built from a certificate or a plain stream
            // therefore throw here rather than reaching signer.Validate.
            if (_stampInfos == null)
                throw new ArgumentException("Empty document");

            // Sanitization runs before the signature lookup. If it fails, a SanitizationException
            // propagates out of Verify, not the ArgumentException below.
            initializeSanitizer();
            // A false return means the signature entry is absent or unusable. That is reported by
            // throwing, so Verify never returns false for a missing signature.
            if (tryGetSignatureInfo(out var signatureInfo))
                return signer.Validate(signatureData, signatureInfo, options, out validationResult);

            throw new ArgumentException($"Signature \"{GetSignatureName()}\" not found in the document.");
        }

        /// <summary>
        /// Verifies whether this signature is valid.
        /// </summary>
        /// <param name="options">Options for signature validation.</param>
        /// <param name="publicKeyCertificate">Public key certificate for PKI.</param>
        /// <param name="validationResult">Verification result.</param>
        /// <returns>True if the signature is valid. Otherwise, False.</returns>
        /// <exception cref="ArgumentException">Unable to find signature in the document.</exception>
        /// <exception cref="SignatureException">Unhandled exception.</exception>
        public bool Verify(System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            // Same precondition as the other Verify overload: without stamp infos there is no
            // document to validate against.
            if (_stampInfos == null)
                throw new ArgumentException("Empty document");

            initializeSanitizer();
            // Only the validation call differs from the overload above: the caller's certificate
            // is passed to signer.Validate.
            if (tryGetSignatureInfo(out IItemCollection2 signatureInfo))
                return signer.Validate(
                    signatureData, publicKeyCertificate, signatureInfo,
                    options, out validationResult);

            throw new ArgumentException($"Signature \"{GetSignatureName()}\" not found in the document.");
        }

        /// <summary>
        /// Verifies whether this signature is valid.
        /// </summary>
        /// <param name="verificationResult">Verification result.</param>
        /// <returns>True if the signature is valid. Otherwise, False.</returns>
        public bool TryVerify(out VerificationResult verificationResult)
        {
            System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate = null;
            var options = new ValidationOptions();
            // A null certificate routes tryVerify to the overload without an explicit public key.
            return tryVerify(publicKeyCertificate, options, out ValidationResult _, out verificationResult);
        }

        /// <summary>
        /// Verifies whether this signature is valid.
        /// </summary>
        /// <param name="options">Options for signature validation.</param>
        /// <param name="validationResult">Validation result.</param>
        /// <param name="verificationResult">Verification result.</param>
        /// <returns>True if the signature is valid. Otherwise, False.</returns>
        public bool TryVerify(ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate = null;
            var validationOptions = options;
            return tryVerify(publicKeyCertificate, validationOptions, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Verifies whether this signature is valid.
        /// </summary>
        /// <param name="publicKeyCertificate">Public key certificate for PKI.</param>
        /// <param name="options">Options for signature validation.</param>
        /// <param name="validationResult">Validation result.</param>
        /// <param name="verificationResult">Verification result.</param>
        /// <returns>True if the signature is valid. Otherwise, False.</returns>
        public bool TryVerify(System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            return tryVerify(publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// All TryVerify overloads funnel through here. Any exception from Verify, including a
        /// missing signature, a failed sanitization or a validation error, becomes a false return
        /// with a result built from the exception, so this method only throws if result
        /// construction itself does.
        /// </summary>
        private bool tryVerify(System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            // Out parameters must be assigned before the catch block can return. A null
            // validationResult after a false return means Verify threw before producing one.
            validationResult = null;
            try
            {
                // A null certificate selects the overload that validates without an explicit
                // public key.
                var isVerified = publicKeyCertificate != null 
                                    ? Verify(publicKeyCertificate, options, out validationResult) 
                                    : Verify(options, out validationResult);
                if (isVerified)
                {
                    verificationResult = VerificationResult.CreateValid();
                    return true;
                }

                // Reached only when signer.Validate returned false, i.e. the signature entry was
                // found but did not validate.
                verificationResult = VerificationResult.CreateInvalid($"Signature \"{GetSignatureName()}\" not found in the document.");
                return false;
            }
            catch (Exception ex)
            {
                // The empty string is passed as the first argument, so the exception carries the
                // failure details.
                verificationResult = VerificationResult.CreateFromException(string.Empty, ex);
                return false;
            }
        }

        internal void ApplySignature(string filePath, Stream deStream, string password)
        {
            // Property values are copied at call time, so later changes to this Signature do not
            // affect a signing already started.
            var signingOptions = new SignatureOptions(
                Authority, Date, Location, Reason, ContactInfo,
                GetSignatureEntries(), TimestampSettings, OcspSettings, UseLtv, CustomSignHash);
            // These two settings are not constructor arguments. They must be applied before Sign
            // is called, or the defaults of SignatureOptions apply instead.
            signingOptions.eble(DefaultSignatureLength);
            signingOptions.eblc(AvoidEstimatingSignatureLength);

            // External signatures are signed with their own Certificate; deStream and password are
            // not used on this path.
            if (this is ExternalSignature externalSignature)
            {
                signer.Sign(filePath, signatureData, signingOptions, externalSignature.Certificate);
                return;
            }

            signer.Sign(filePath, signatureData, signingOptions, deStream, password);
        }

        private void initializeSanitizer()
        {
            IFactory sanitizer;
            // The cast throws InvalidCastException if signer is not a ResourceEntry. The
            // configuration flag decides whether signature data is sanitized before verification.
            var config = ((ResourceEntry)signer).cahd().__nbff701b4af7f39952e9a8b5a().EnableSignatureSanitization;
            if (config)
            {
                sanitizer = new EnabledSanitizer(signer);
            }
            else
            {
                // With sanitization disabled, a pass-through sanitizer is still run, so the
                // failure check below applies on both paths.
                sanitizer = new PassThroughSanitizer();
            }

            initializeSanitizer(sanitizer, _stampInfos);
        }

        private void initializeSanitizer(IFactory sanitizer, INameValueMap value)
        {
            var sanitizingResult = sanitizer.Create(value);
            // A failed result aborts verification. The message combines the field name with the
            // detail carried by the result.
            if (!sanitizingResult.glcm)
            {
                throw new SanitizationException($"Signature \"{GetSignatureName()}\" not found in the document. {sanitizingResult.glcn}");
            }
        }

        /// <summary>
        /// Returns false instead of throwing, so each caller can raise its own error naming the
        /// signature.
        /// </summary>
        private bool tryGetSignatureInfo(out IItemCollection2 signatureInfo)
        {
            signatureInfo = null;

            if (_stampInfos == null) return false;
            // The same key is used for the presence check, the value check and the conversion
            // below. Changing one lookup without the others breaks the sequence.
            var containsName = _stampInfos.__nb94a0d23bf64166ccedf2baf(StringTable3.fnyf(-1480331337));
            if (!containsName)
                return false;

            // A key that is present but whose value fails this check is treated the same as a
            // missing one.
            if (!_stampInfos[StringTable3.fnyf(-1480331337)].__nb3f743dd8bbe2bf0784d4878())
                return false;

            signatureInfo = _stampInfos[StringTable3.fnyf(-1480331337)].__n671f567720dcf4596ae97b18();

            return true;
        }

        internal void RegisterSignatureName()
        {
            // An as-cast yields null when signer is not a ResourceEntry, and the next call then
            // throws NullReferenceException.
            var entry = signer as ResourceEntry;
            entry.caha(GetSignatureName());
        }
    }

    /// <summary>
    /// Represents the signature custom appearance class.
    /// </summary>
    public sealed class SignatureCustomAppearance
    {
        private string _fontFamilyName = "Arial";
        private double _fontSize = 10;
        private Color _foregroundColor = AngleMath.evax;
        private Color _backgroundColor = AngleMath.evay;
        private bool _showContactInfo = true;
        private bool _showReason = true;
        private bool _showLocation = true;
        private string _dateSignedAtLabel = "Digitally signed at:";
        private string _contactInfoLabel = "Contact Info:";
        private string _reasonLabel = "Reason:";
        private string _locationLabel = "Location:";
        private string _digitallySignedLabel = "Digitally signed by:";
        private bool _useDigitalSubjectFormat;
        /// <summary>
        /// Default order of subject name elements, used only when UseDigitalSubjectFormat is true.
        /// </summary>
        private SubjectNameElements[] _digitalSubjectFormat = { SubjectNameElements.CN, SubjectNameElements.O, 
                                                                SubjectNameElements.L, SubjectNameElements.OU, 
                                                                SubjectNameElements.S, SubjectNameElements.C };
        /// <summary>
        /// "zzz" appends the UTC offset as hours and minutes with a sign, for example +02:00.
        /// </summary>
        private string _dateTimeLocalFormat = "yyyy.MM.dd HH:mm:ss zzz";
        /// <summary>
        /// "d" is the standard short date pattern, so its layout depends on Culture. Under the
        /// invariant culture it yields month/day/year with four-digit years.
        /// </summary>
        private string _dateTimeFormat = "d";
        /// <summary>
        /// The invariant culture keeps the rendered date independent of the machine's regional
        /// settings unless a caller sets Culture.
        /// </summary>
        private System.Globalization.CultureInfo _culture = System.Globalization.CultureInfo.InvariantCulture;
        private Rotation _rotation;
        private bool _isForegroundImage; 
        
        public SignatureCustomAppearance() { }
        
        /// <summary>
        /// Gets or sets a value indicating whether the image represents the foreground (True) or the background (False).
        /// </summary>
        public bool IsForegroundImage { get { return _isForegroundImage; } set { _isForegroundImage = value; } }

        /// <summary>
        /// Gets or sets font family name. Arial is the default font family value.
        /// </summary>
        public string FontFamilyName { get { return _fontFamilyName; } set { _fontFamilyName = value; } }

        /// <summary>
        /// Gets or sets the font size in points. The default value is 10.
        /// </summary>
        public double FontSize { get { return _fontSize; } set { _fontSize = value; } }

        /// <summary>
        /// Gets or sets the texts font and image border color. The default value is Black.
        /// </summary>
        public Color ForegroundColor { get { return _foregroundColor; } set { _foregroundColor = value; } }

        /// <summary>
        /// Gets or sets the color of texts background and visible area of image. The default value is White.
        /// </summary>
        public Color BackgroundColor { get { return _backgroundColor; } set { _backgroundColor = value; } }

        /// <summary>
        /// Gets or sets the value indicating whether contact information has to be shown or not.
        /// </summary>
        public bool ShowContactInfo { get { return _showContactInfo; } set { _showContactInfo = value; } }

        /// <summary>
        /// Gets or sets the value indicating whether reason has to be shown or not.
        /// </summary>
        public bool ShowReason { get { return _showReason; } set { _showReason = value; } }

        /// <summary>
        /// Gets or sets the value indicating whether location has to be shown or not.
        /// </summary>
        public bool ShowLocation { get { return _showLocation; } set { _showLocation = value; } }

        /// <summary>
        /// Gets or sets the label of Contact Info field.
        /// </summary>
        public string ContactInfoLabel { get { return _contactInfoLabel; } set { _contactInfoLabel = value; } }

        /// <summary>
        /// Gets or sets the label of Reason field.
        /// </summary>
        public string ReasonLabel { get { return _reasonLabel; } set { _reasonLabel = value; } }

        /// <summary>
        /// Gets or sets the label of Location field.
        /// </summary>
        public string LocationLabel { get { return _locationLabel; } set { _locationLabel = value; } }

        /// <summary>
        /// Gets or sets the string displayed in the custom appearance prior to the name of the certificate owner.
        /// </summary>
        public string DigitalSignedLabel { get { return _digitallySignedLabel; } set { _digitallySignedLabel = value; } }

        /// <summary>
        /// Gets or sets the boolean value specifying whether to use DigitalSubjectFormat when creating string displayed 
        /// prior to the name of the certificate owner in the signature appearance.
        /// </summary>
        public bool UseDigitalSubjectFormat { get { return _useDigitalSubjectFormat; } set { _useDigitalSubjectFormat = value; } }

        /// <summary>
        /// Gets or sets the array of values from <see cref="T:DraneZo.Forms.SubjectNameElements"/> enumerator,
        /// defines how to generate string displayed prior to the name of the certificate owner in the
        /// signature appearance.
        /// </summary>
        public SubjectNameElements[] DigitalSubjectFormat { get { return _digitalSubjectFormat; } set { _digitalSubjectFormat = value; } }

        /// <summary>
        /// Gets or sets the string displayed in the custom appearance prior to the date and time the signing has happened.
        /// </summary>
        public string DateSignedAtLabel { get { return _dateSignedAtLabel; } set { _dateSignedAtLabel = value; } }

        /// <summary>
        /// Gets or sets the custom format string for datetime in UTC timezone.
        /// </summary>
        public string DateTimeLocalFormat { get { return _dateTimeLocalFormat; } set { _dateTimeLocalFormat = value; } }

        /// <summary>
        /// Gets or sets the custom format string for datetime, displayed in the custom appearance.
        /// </summary>
        public string DateTimeFormat { get { return _dateTimeFormat; } set { _dateTimeFormat = value; } }

        /// <summary>
        /// Gets or sets the object that supplies culture-specific formatting information for datetime, 
        /// displayed in the custom appearance.
        /// </summary>
        public System.Globalization.CultureInfo Culture { get { return _culture; } set { _culture = value; } }

        /// <summary>
        /// Gets or sets the angle value in degrees by which the signature appearance will be rotated.
        /// </summary>
        public Rotation Rotation { get { return _rotation; } set { _rotation = value; } }
    }
}
