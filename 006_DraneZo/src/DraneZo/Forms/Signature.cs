namespace DraneZo.Forms
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Security.Cryptography.X509Certificates;
    using DraneZo;
    using DraneZo.Sanitization;
    using DraneZo.Security;

    /// <summary>
    /// Represents a signature that corresponds to a <see href="PdfFacades/Signature.md">PdfFacades.Signature</see> object.
    /// </summary>
    public abstract class Signature
    {
        string authority;
        DateTime date;
        string location;
        string reason;
        string contactInfo;
        bool defaultProviderUsed;
        internal Stream certificateStream;
        internal string password;
        internal Stream signStream;
        internal IPdfDocument handler;
        internal ISignatureOptions signatureData;
        string sourceName;
        internal int[] byteRange;
        TimestampSettings timestampSettings;
        OcspSettings ocspSettings;
        IMutableNodeList signatureField;
        IList<SignatureDictionary> externalDssAttributes;
        AuthHeader ltvInfo;
        SignatureCustomAppearance customAppearance;
        readonly INamedValueMap source;
        bool useLtv;

        /// <summary>
        /// Stores the stream as the sign stream, not the certificate stream, and sets no password.
        /// </summary>
        internal Signature(Stream pfx) : this()
        {
            this.signStream = pfx;
        }

        /// <summary>
        /// The only constructor that sets source, handler and signatureData, which verification and
        /// signing depend on.
        /// </summary>
        internal Signature(INamedValueMap source, IPdfDocument handler) : this()
        {
            this.source = source;
            this.handler = handler;
            this.signatureData = DestinationFactory.Create(source);
        }

        /// <summary>
        /// Initializes a new instance of the <see href="PdfFacades/Signature.md">PdfFacades.Signature</see> class.
        /// </summary>
        public Signature()
        {
            // Every public constructor chains here, so all instances start with a 3000-byte
            // default length and with estimation enabled.
            DefaultSignatureLength = 3000;
            AvoidEstimatingSignatureLength = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see href="PdfFacades/Signature.md">PdfFacades.Signature</see> class.
        /// </summary>
        /// <param name="pfx">The path to the .pfx file containing the digital certificate, accessible by the system.</param>
        /// <param name="password">The password for accessing the certificate.</param>
        public Signature(string pfx, string password) : this()
        {
            // Reading throws when the file does not exist. The file is read whole into memory and
            // closed; the in-memory stream is kept by this instance.
            this.certificateStream = new MemoryStream(File.ReadAllBytes(pfx));
            // Set only in this constructor; the stream-based constructor leaves it false.
            this.defaultProviderUsed = true;
            this.password = password;
        }

        /// <summary>
        /// Initializes a new instance of the <see href="PdfFacades/Signature.md">PdfFacades.Signature</see> class.
        /// </summary>
        /// <param name="pfx">The stream containing the .pfx digital certificate.</param>
        /// <param name="password">The password for accessing the certificate.</param>
        public Signature(Stream pfx, string password) : this()
        {
            // The caller's stream is kept and used as is, so it has to stay open until signing is
            // done.
            this.certificateStream = pfx;
            // A seekable stream is rewound so the certificate is read from its start; a
            // non-seekable stream is read from its current position.
            if (this.certificateStream.CanSeek)
            {
                this.certificateStream.Seek(0, SeekOrigin.Begin);
            }
            this.password = password;
        }

        internal string GetName()
        {
            return this.sourceName;
        }

        internal void SetName(string sourceName)
        {
            this.sourceName = sourceName;
        }

        /// <summary>
        /// Gets or sets the type of custom appearance for digital signature.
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
        /// Gets or sets the signing authority of the signature.
        /// </summary>
        public string Authority
        {
            get { return this.authority; }
            set { this.authority = value; }
        }

        /// <summary>
        /// Gets or sets the date and time of the digital signature.
        /// </summary>
        public DateTime Date
        {
            get { return this.date; }
            set { this.date = value; }
        }

        /// <summary>
        /// Gets or sets the location of a digital signature.
        /// </summary>
        public string Location
        {
            get { return this.location; }
            set { this.location = value; }
        }

        /// <summary>
        /// Gets or sets the reason for signing the document.
        /// </summary>
        public string Reason
        {
            get { return this.reason; }
            set { this.reason = value; }
        }

        /// <summary>
        /// Gets or sets contact information to verify a signature.
        /// </summary>
        public string ContactInfo
        {
            get { return this.contactInfo; }
            set { this.contactInfo = value; }
        }

        /// <summary>
        /// Gets byte range of the signature.
        /// </summary>
        public int[] ByteRange { get { return this.byteRange; } }

        /// <summary>
        /// Gets or sets the timestamp settings used for the signature.
        /// </summary>
        public TimestampSettings TimestampSettings
        {
            get { return timestampSettings; }
            set { timestampSettings = value; }
        }

        /// <summary>
        /// Gets or sets the OCSP settings used for the signature.
        /// </summary>
        public OcspSettings OcspSettings
        {
            get { return ocspSettings; }
            set { ocspSettings = value; }
        }

        /// <summary>
        /// Indicates whether Long-Term Validation (LTV) material should be embedded when the signature is created.
        /// The default is <c>false</c>.
        /// </summary>
        public bool UseLtv
        {
            get { return useLtv; }
            set { useLtv = value; }
        }

        internal Stream GetSignStream()
        {
            return this.signStream;
        }

        internal void SetSignStream(Stream stream)
        {
            this.signStream = stream;
        }

        internal Stream GetCertificateStream()
        {
            return this.certificateStream;
        }

        internal ISignatureOptions GetSignatureData()
        {
            return this.signatureData;
        }

        internal IMutableNodeList GetSignatureField()
        {
            return this.signatureField;
        }

        internal void SetSignatureField(IMutableNodeList attributes)
        {
            if (attributes != null)
            {
                // When attributes are given, entries are appended to any existing list rather than
                // replacing it, so repeated calls accumulate entries.
                if (externalDssAttributes == null)
                {
                    externalDssAttributes = new List<SignatureDictionary>();
                }
                // Each element must be an IStreamObject, or the foreach cast throws
                // InvalidCastException; elements with no dictionary, or whose dictionary does not
                // parse, are skipped.
                foreach (IStreamObject attr in attributes)
                {
                    INamedValueMap dict = attr.ToDictionary();
                    if (dict != null)
                    {
                        SignatureDictionary entry = SignatureDictionary.FromDictionary(dict);
                        if (entry != null)
                        {
                            externalDssAttributes.Add(entry);
                        }
                    }
                }
            }
            else
            {
                // A null field also clears the collected entries, so GetCertificates then returns
                // null.
                externalDssAttributes = null;
            }
            this.signatureField = attributes;
        }

        internal IList<SignatureDictionary> GetCertificates()
        {
            return externalDssAttributes;
        }

        internal void SetCertificates(IList<SignatureDictionary> extAttributes)
        {
            // Replaces the whole list, unlike SetSignatureField, which appends to it.
            this.externalDssAttributes = extAttributes;
        }

        internal AuthHeader GetLtvInfo()
        {
            return ltvInfo;
        }

        internal void SetLtvInfo(AuthHeader ltvInfo)
        {
            this.ltvInfo = ltvInfo;
        }
        /// <summary>
        /// Gets or sets a value indicating whether the signature length should be avoided to be estimated by the library.
        /// </summary>
        /// <value>
        /// <c>false</c> by default. When this flag is <c>true</c> default <see cref="DefaultSignatureLength"/>
        ///  size will be used.
        /// </value>
        public bool AvoidEstimatingSignatureLength { get; set; }
        /// <summary>
        /// Gets or sets default signature length used with <see cref="AvoidEstimatingSignatureLength"/> flag.
        /// </summary>
        /// <value>
        /// 3000 bytes by default. Setting large value might have a performance penalty.
        /// </value>
        public int DefaultSignatureLength { get; set; }
        /// <summary>
        /// Gets or sets a custom signature hashing delegate. Optional.
        /// </summary>
        public SignHash CustomSignHash { get; set; }

        /// <summary>
        /// Gets information about the signature algorithm used to sign the digital signature.
        /// </summary>
        public DraneZo.Security.SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            // signatureData is set only by the constructor that takes a source, so on instances
            // built any other way this call throws NullReferenceException.
            return signatureData.GetSignatureAlgorithmInfo();
        }

        /// <summary>
        /// Verifies the specific digital signature
        /// </summary>
        /// <returns>true - if the signature is valid; otherwise, false.</returns>
        /// <exception cref="DraneZo.Sanitization.SanitizationException" />
        public bool Verify()
        {
            // Uses default validation options and discards the detailed validation result.
            return Verify(new DraneZo.Security.ValidationOptions(), out ValidationResult validationResult);
        }

        /// <summary>
        /// Verifies the specific digital signature.
        /// </summary>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Validation results with detailed errors.</param>
        /// <returns>true - if the signature is valid; otherwise, false.</returns>
        /// <exception cref="DraneZo.Sanitization.SanitizationException" />
        public bool Verify(DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult validationResult)
        {
            // Only the internal constructor that takes a source sets it; instances built through
            // the public constructors cannot be verified and throw ArgumentException here.
            if (source == null)
            {
                throw new ArgumentException(MessageLookup.GetString(1581116734));
            }
            // Sanitization runs before the field lookup, so a sanitization failure throws
            // SanitizationException even when the signature field would not resolve.
            Sanitize();
            if (TryResolveSignatureField(out IMutableNodeList field))
            {
                return handler.ValidateSignature(signatureData, field, options, out validationResult);
            }
            // Reached when the source has no resolvable field; the message includes the signature
            // name.
            throw new ArgumentException(string.Format(MessageLookup.GetString(1581029114), GetName()));
        }

        /// <summary>
        /// Verifies the specific digital signature with provided certificate.
        /// </summary>
        /// <param name="publicKeyCertificate">X509 public key certificate to verify, embedded signature certificate is replaced if not null.</param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Validation results with detailed errors.</param>
        /// <returns>true - if the signature is valid; otherwise, false.</returns>
        /// <exception cref="DraneZo.Sanitization.SanitizationException" />
        public bool Verify(X509Certificate2 publicKeyCertificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult validationResult)
        {
            if (source == null)
            {
                throw new ArgumentException(MessageLookup.GetString(1581116734));
            }
            Sanitize();
            if (TryResolveSignatureField(out IMutableNodeList field))
            {
                return handler.ValidateSignature(signatureData, publicKeyCertificate, field, options, out validationResult);
            }
            throw new ArgumentException(string.Format(MessageLookup.GetString(1581029114), GetName()));
        }

        /// <summary>
        /// Verifies the specific digital signature.
        /// </summary>
        /// <param name="verificationResult">Verification results.</param>
        /// <returns>true - if the signature is valid; otherwise, false.</returns>
        public bool TryVerify(out VerificationResult verificationResult)
        {
            return this.TryVerifyCore(null, new DraneZo.Security.ValidationOptions(), out DraneZo.Security.ValidationResult _, out verificationResult);
        }

        /// <summary>
        /// Verifies the specific digital signature.
        /// </summary>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Validation results with detailed errors.</param>
        /// <param name="verificationResult">Verification results.</param>
        /// <returns>true - if the signature is valid; otherwise, false.</returns>
        public bool TryVerify(DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult validationResult, out DraneZo.Security.VerificationResult verificationResult)
        {
            return this.TryVerifyCore(null, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Verifies the specific digital signature with provided certificate.
        /// </summary>
        /// <param name="publicKeyCertificate">X509 public key certificate to verify, embedded signature certificate is replaced if not null.</param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Validation results with detailed errors.</param>
        /// <param name="verificationResult">Verification results.</param>
        /// <returns>true - if the signature is valid; otherwise, false.</returns>
        public bool TryVerify(X509Certificate2 publicKeyCertificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult validationResult, out DraneZo.Security.VerificationResult verificationResult)
        {
            return this.TryVerifyCore(publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        private bool TryVerifyCore(X509Certificate2 publicKeyCertificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult validationResult, out DraneZo.Security.VerificationResult verificationResult)
        {
            bool verifyResult;

            // Assigned before the try because the out argument is not assigned when Verify throws,
            // and an out parameter must be definitely assigned on every path.
            validationResult = null;
            try
            {
                verifyResult = publicKeyCertificate != null ? this.Verify(publicKeyCertificate, options, out validationResult) : this.Verify(options, out validationResult);
                // A successful return only means verification ran to completion: both a valid and
                // an invalid signature return true, and the signature's validity is carried in
                // verificationResult.
                if (verifyResult)
                {
                    verificationResult = DraneZo.Security.VerificationResult.CreateValid();
                    return true;
                }

                verificationResult = DraneZo.Security.VerificationResult.CreateInvalid(MessageLookup.GetString(1581029035));
                return true;
            }
            catch (Exception ex)
            {
                verificationResult = DraneZo.Security.VerificationResult.CreateUndefined(string.Empty, ex);
                return false;
            }
        }

        private void Sanitize()
        {

            IContentConverter sanitizer;

            // Requires handler to be a SecuredPdfDocument; any other handler makes this cast throw
            // InvalidCastException.
            if (((SecuredPdfDocument)handler).GetIdGenerator().GetSettings().EnableSignatureSanitization)
            {
                sanitizer = new ResolverChain(handler);
            } 
            else
            {
                // With sanitization disabled, EmptyResultFactory2 is used instead, and its result
                // still goes through the same Success check.
                sanitizer = new EmptyResultFactory2();
            }
            Sanitize(sanitizer, source);
        }

        private void Sanitize(IContentConverter sanitizer, INamedValueMap source)
        {
            SanitizationResult result = sanitizer.Resolve(source);
            if (!result.Success)
            {
                // The message includes the signature name and the converter's error text, so the
                // caller can tell which signature failed.
                throw new SanitizationException(string.Format(MessageLookup.GetString(1581027656), GetName(), result.ErrorMsg));
            }
        }

        internal void SignInternal(string id, Stream appearance, string appearancePath)
        {
            ExternalSignature externalSignature = this as ExternalSignature;
            // The request is built from the current property values, so later changes to this
            // instance do not affect a signing already under way.
            SigningRequest options = new SigningRequest(Authority, Date, Location, Reason, ContactInfo, GetCertificates(), TimestampSettings, OcspSettings, UseLtv, CustomSignHash);
            // DefaultSignatureLength and AvoidEstimatingSignatureLength are passed on to the
            // request here, so set both before signing.
            options.SetTimeoutMs(DefaultSignatureLength);
            options.SetCancelRequested(AvoidEstimatingSignatureLength);
            // An ExternalSignature is signed with its own certificate, and the appearance
            // arguments are not used on that path.
            if (externalSignature != null)
            {
                handler.SignDocument(id, signatureData, options, externalSignature.Certificate);
            }
            else
            {
                handler.SignDocument(id, signatureData, options, appearance, appearancePath);
            }
        }

        internal void ClearSignatureValue()
        {
            // The as-cast yields null for any handler that is not a SecuredPdfDocument, and the
            // next line then throws NullReferenceException.
            SecuredPdfDocument document = handler as SecuredPdfDocument;
            document.RemoveSignatureValue(GetName());
        }

        private bool TryResolveSignatureField(out IMutableNodeList field)
        {
            field = null;
            // Returns false with field set to null in three cases: no source, no entry under the
            // looked-up key, or an entry for which HasSdl is false.
            if (this.source == null)
            {
                return false;
            }

            if (!this.source.ContainsKey(MessageLookup.GetString(1581150510)))
            {
                return false;
            }

            if (!this.source[MessageLookup.GetString(1581150510)].HasSdl())
            {
                return false;
            }

            field = this.source[MessageLookup.GetString(1581150510)].GetSdl();
            return true;
        }

        /// <summary>
        /// Gets or sets flag if signature properties should be shown.
        /// True by default.
        /// </summary>
        public bool ShowProperties { get; set; } = true;

    }
}
