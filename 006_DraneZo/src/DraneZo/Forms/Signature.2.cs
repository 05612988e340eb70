using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Security;
using DraneZo.Sanitization;

namespace DraneZo.Forms
{
    /// <summary>
    /// Base class for digital signatures.
    /// </summary>
    public abstract class Signature
    {
        private string authority;
        private DateTime date;
        private string location;
        private string reason;
        private string contactInfo;
        private bool isFileStream;
        internal Stream pfxStream;
        internal string password;
        internal Stream contentStream;
        internal CoreDocument document;
        internal ISignatureHandler signatureContext;
        private string signatureName;
        internal int[] byteRangeValues;
        private TimestampSettings timestampSettings;
        private OcspSettings ocspSettings;
        private IItemList3 certificateChain;
        private IList<SignatureInfo2> certificateList;
        private SignatureData signatureData;
        private SignatureCustomAppearance customAppearance;
        private SignHash customSignHash;
        private readonly INamedNodeCollection signatureDictionary;
        private bool useLtv;
        private bool avoidEstimatingSignatureLength;
        private int defaultSignatureLength;

        internal Signature(Stream contentStream)
            : this()
        {
            // The content stream is kept as given; no position reset is done here.
            this.contentStream = contentStream;
        }

        internal Signature(INamedNodeCollection dictionary, CoreDocument document)
            : this()
        {
            this.signatureDictionary = dictionary;
            this.document = document;
            // For an existing signature the handler is derived from the stored dictionary, which
            // later verification and algorithm queries rely on.
            this.signatureContext = nfr.dhjg(dictionary);
        }

        /// <summary>
        /// Visible signatures show the properties dialog unless this is turned off.
        /// </summary>
        private bool showProperties = true;

        /// <summary>
        /// Initializes a new instance of the Signature class.
        /// </summary>
        public Signature()
        {
            // Every other constructor chains to this one, so these defaults apply to all
            // signatures; each can be overridden through its property.
            this.DefaultSignatureLength = 3000;
            this.AvoidEstimatingSignatureLength = false;
        }

        /// <summary>
        /// Initializes a new instance of the Signature class from PKCS12 infos.
        /// </summary>
        /// <param name="pfx">A path to a PKCS12 certificate file.</param>
        /// <param name="password">The password of the certificate.</param>
        public Signature(string pfx, string password)
            : this()
        {
            // The file is read into memory at once, so no file handle stays open.
            this.pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            // Records that this stream was opened here from a path rather than supplied by the
            // caller.
            this.isFileStream = true;
            this.password = password;
        }

        /// <summary>
        /// Initializes a new instance of the Signature class.
        /// </summary>
        /// <param name="pfx">A stream of vanilla bytes of a PKCS12 certificate.Advise to use a MemoryStream.</param>
        /// <param name="password">The password of the certificate.</param>
        public Signature(Stream pfx, string password)
            : this()
        {
            this.pfxStream = pfx;
            // A non-seekable stream is read from its current position, so the caller must supply
            // it positioned at the start of the PKCS12 data.
            if (this.pfxStream.CanSeek)
            {
                this.pfxStream.Seek(0, SeekOrigin.Begin);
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
        /// Custom appearance for the signature.
        /// </summary>
        public SignatureCustomAppearance CustomAppearance
        {
            get { return this.customAppearance; }
            set { this.customAppearance = value; }
        }

        /// <summary>
        /// Authority.
        /// </summary>
        public string Authority
        {
            get { return this.authority; }
            set { this.authority = value; }
        }

        /// <summary>
        /// The date of the signature.
        /// </summary>
        public DateTime Date
        {
            get { return this.date; }
            set { this.date = value; }
        }

        /// <summary>
        /// The location of the signature.
        /// </summary>
        public string Location
        {
            get { return this.location; }
            set { this.location = value; }
        }

        /// <summary>
        /// The reason of the sign that has been done.
        /// </summary>
        public string Reason
        {
            get { return this.reason; }
            set { this.reason = value; }
        }

        /// <summary>
        /// Contact information of the signator.
        /// </summary>
        public string ContactInfo
        {
            get { return this.contactInfo; }
            set { this.contactInfo = value; }
        }

        /// <summary>
        /// ByteRange of the signature
        /// </summary>
        public int[] ByteRange
        {
            // Returns the internal array itself, so changes made by a caller are seen by this
            // signature.
            get { return this.byteRangeValues; }
        }

        /// <summary>
        /// Timestamp authority settings for timestamped signature.
        /// </summary>
        public TimestampSettings TimestampSettings
        {
            get { return this.timestampSettings; }
            set { this.timestampSettings = value; }
        }

        /// <summary>
        /// Gets or sets the OCSP responder settings.
        /// </summary>
        public OcspSettings OcspSettings
        {
            get { return this.ocspSettings; }
            set { this.ocspSettings = value; }
        }

        /// <summary>
        /// Gets or sets a condition whether LTV (Long Term Validation) function is enabled or not.
        /// </summary>
        public bool UseLtv
        {
            get { return this.useLtv; }
            set { this.useLtv = value; }
        }

        internal Stream GetContentStream()
        {
            return this.contentStream;
        }

        internal void SetContentStream(Stream stream)
        {
            this.contentStream = stream;
        }

        internal Stream GetPfxStream()
        {
            return this.pfxStream;
        }

        internal ISignatureHandler GetSignatureContext()
        {
            return this.signatureContext;
        }

        internal IItemList3 GetCertificateChain()
        {
            return this.certificateChain;
        }

        /// <summary>
        /// Converted entries are appended to any existing list rather than replacing it, so entries
        /// from earlier calls remain. Chain items without a dictionary, or that do not convert, are
        /// skipped. A null chain clears the list as well as the chain.
        /// </summary>
        internal void SetCertificateChain(IItemList3 chain)
        {
            if (chain != null)
            {
                if (this.certificateList == null)
                {
                    this.certificateList = new List<SignatureInfo2>();
                }
                foreach (PdfObject item in chain)
                {
                    INamedNodeCollection dictionary = item.__n60ce7a6f460d0f6727ed136b();
                    if (dictionary == null)
                    {
                        continue;
                    }
                    SignatureInfo2 certificate = SignatureInfo2.FromDictionary(dictionary);
                    if (certificate != null)
                    {
                        this.certificateList.Add(certificate);
                    }
                }
            }
            else
            {
                this.certificateList = null;
            }
            // The raw chain is stored even when some items produced no list entry, so the chain
            // and the list can differ in length.
            this.certificateChain = chain;
        }

        internal IList<SignatureInfo2> GetCertificateList()
        {
            return this.certificateList;
        }

        internal void SetCertificateList(IList<SignatureInfo2> certificates)
        {
            this.certificateList = certificates;
        }

        internal SignatureData GetSignatureData()
        {
            return this.signatureData;
        }

        internal void SetSignatureData(SignatureData data)
        {
            this.signatureData = data;
        }

        /// <summary>
        /// Gets or sets the option to avoid estimating the signature length.
        /// Default value - false.
        /// </summary>
        public bool AvoidEstimatingSignatureLength
        {
            get { return this.avoidEstimatingSignatureLength; }
            set { this.avoidEstimatingSignatureLength = value; }
        }

        /// <summary>
        /// Gets or sets the value of the Contents tag length.
        /// Default value is 3000.
        /// </summary>
        public int DefaultSignatureLength
        {
            get { return this.defaultSignatureLength; }
            set { this.defaultSignatureLength = value; }
        }

        /// <summary>
        /// Gets or sets the hash algorithm to be used for the signature.
        /// Default value is null.
        /// </summary>
        public SignHash CustomSignHash
        {
            get { return this.customSignHash; }
            set { this.customSignHash = value; }
        }

        /// <summary>
        /// Delegates to the signature handler; in this class the handler is set only by the
        /// dictionary constructor.
        /// </summary>
        public DraneZo.Security.SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            return this.signatureContext.GetAlgorithmInfo();
        }

        /// <summary>
        /// Verifies the signature.
        /// </summary>
        /// <returns>True - verification succeeded, otherwise - false.</returns>
        public bool Verify()
        {
            // Uses default validation options and discards the detailed result.
            ValidationResult _;
            return Verify(new ValidationOptions(), out _);
        }

        /// <summary>
        /// Verifies the signature.
        /// </summary>
        /// <param name="options">The verification options.</param>
        /// <param name="validationResult">The verification result.</param>
        /// <returns>True - verification succeeded, otherwise - false.</returns>
        public bool Verify(ValidationOptions options, out ValidationResult validationResult)
        {
            // Only signatures built from an existing dictionary can be verified; one created for
            // signing has none and is rejected here.
            if (this.signatureDictionary == null)
            {
                throw new ArgumentException(StringTable5.Lookup(-844356143));
            }
            // Sanitization runs before the byte range is read, so a rejected dictionary throws
            // SanitizationException and the document is never asked to verify.
            VerifySanitization();
            IItemList3 byteRange;
            if (TryGetByteRange(out byteRange))
            {
                return this.document.__n44a439774e98299e9d025985(this.signatureContext, byteRange, options, out validationResult);
            }
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844294756), GetSignatureName()));
        }

        /// <summary>
        /// Verifies the signature using the provided certificate.
        /// </summary>
        /// <param name="publicKeyCertificate">The certificate to use during the verification.</param>
        /// <param name="options">The verification options.</param>
        /// <param name="validationResult">The verification result.</param>
        /// <returns>True - verification succeeded, otherwise - false.</returns>
        public bool Verify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            if (this.signatureDictionary == null)
            {
                throw new ArgumentException(StringTable5.Lookup(-844356143));
            }
            VerifySanitization();
            IItemList3 byteRange;
            if (TryGetByteRange(out byteRange))
            {
                return this.document.__n44a439774e98299e9d025985(this.signatureContext, publicKeyCertificate, byteRange, options, out validationResult);
            }
            throw new ArgumentException(string.Format(StringTable5.Lookup(-844294756), GetSignatureName()));
        }

        /// <summary>
        /// Tries to verify the signature.
        /// </summary>
        /// <param name="verificationResult">The verification result</param>
        /// <returns>True - verification was performed, otherwise - false.</returns>
        public bool TryVerify(out VerificationResult verificationResult)
        {
            X509Certificate2 publicKeyCertificate = null;
            var options = new ValidationOptions();
            ValidationResult validationResult;
            return TryVerifyCore(publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Tries to verify the signature.
        /// </summary>
        /// <param name="options">The verification options.</param>
        /// <param name="validationResult">The validation result.</param>
        /// <param name="verificationResult">The verification result.</param>
        /// <returns>True - verification was performed, otherwise - false.</returns>
        public bool TryVerify(ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            X509Certificate2 publicKeyCertificate = null;
            return TryVerifyCore(publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Tries to verify the signature using the provided certificate.
        /// </summary>
        /// <param name="publicKeyCertificate">The certificate to use during the verification.</param>
        /// <param name="options">The verification options.</param>
        /// <param name="validationResult">The validation result.</param>
        /// <param name="verificationResult">The verification result.</param>
        /// <returns>True - verification was performed, otherwise - false.</returns>
        public bool TryVerify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            return TryVerifyCore(publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Runs one of the Verify overloads and maps the outcome. The return value says whether
        /// verification was carried out, not whether the signature is good. A failed check still
        /// returns true with an invalid result. Any exception, including a missing dictionary, a
        /// missing byte range or a sanitization failure, returns false with an undefined result
        /// carrying the exception.
        /// </summary>
        private bool TryVerifyCore(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            // The out parameter must be assigned on every path, including the catch, so it starts
            // as null and stays null when Verify throws before setting it.
            validationResult = null;
            try
            {
                // A null certificate selects the overload that verifies with the signature's own
                // material; otherwise the supplied certificate is used.
                bool isValid = publicKeyCertificate != null
                    ? this.Verify(publicKeyCertificate, options, out validationResult)
                    : this.Verify(options, out validationResult);
                if (isValid)
                {
                    verificationResult = VerificationResult.CreateValid();
                    return true;
                }
                else
                {
                    verificationResult = VerificationResult.CreateInvalid(StringTable5.Lookup(-844294579));
                    return true;
                }
            }
            catch (Exception ex)
            {
                // The message is left empty because the exception itself carries the cause.
                verificationResult = VerificationResult.CreateUndefined(string.Empty, ex);
                return false;
            }
        }

        private void VerifySanitization()
        {
            IMapper2 sanitizer;
            // With sanitization disabled, a no-op mapper still goes through Sanitize, so both
            // settings share one code path and one result check.
            if (((DocumentWriter)this.document).fxnc().__n1477420c2ed11ef59d2e5b3f().EnableSignatureSanitization)
            {
                sanitizer = new ProviderChain(this.document);
            }
            else
            {
                sanitizer = new NoOpSanitizer();
            }
            Sanitize(sanitizer, this.signatureDictionary);
        }

        private void Sanitize(IMapper2 sanitizer, INamedNodeCollection dictionary)
        {
            NamedFlag sanitizationResult = sanitizer.Map(dictionary);
            // A mapping that does not pass stops verification with an error naming the signature
            // and the result's DisplayName.
            if (!sanitizationResult.dgad)
            {
                throw new SanitizationException(string.Format(StringTable5.Lookup(-844294546), GetSignatureName(), sanitizationResult.DisplayName));
            }
        }

        /// <summary>
        /// Options are built before branching so both signing paths get the same length settings.
        /// An ExternalSignature passes its own certificate and does not use output or pdfId.
        /// </summary>
        internal void SignInternal(string id, Stream output, string pdfId)
        {
            ExternalSignature externalSignature = this as ExternalSignature;
            SignatureOptions signInfo = new SignatureOptions(Authority, Date, Location, Reason, ContactInfo, GetCertificateList(), this.TimestampSettings, this.OcspSettings, UseLtv, CustomSignHash);
            // The Contents length and the estimation flag are not constructor arguments and must
            // be set on the options before signing.
            signInfo.dwbd(DefaultSignatureLength);
            signInfo.dwbb(AvoidEstimatingSignatureLength);
            if (externalSignature != null)
            {
                this.document.__n304c559a1f33dda95db81e05(id, this.signatureContext, signInfo, externalSignature.Certificate);
                return;
            }
            this.document.__n304c559a1f33dda95db81e05(id, this.signatureContext, signInfo, output, pdfId);
        }

        /// <summary>
        /// Works on the field named by this signature, so the name must already be set.
        /// </summary>
        internal void ResetSignatureField()
        {
            DocumentWriter writer = this.document as DocumentWriter;
            writer.fxmz(GetSignatureName());
        }

        /// <summary>
        /// Returns false, leaving byteRange null, when there is no dictionary, the entry is absent,
        /// or its value fails the check; the Verify overloads then throw naming the signature.
        /// </summary>
        private bool TryGetByteRange(out IItemList3 byteRange)
        {
            byteRange = null;
            if (this.signatureDictionary == null)
            {
                return false;
            }
            if (!this.signatureDictionary.Contains(StringTable5.Lookup(-844125634)))
            {
                return false;
            }
            if (!this.signatureDictionary[StringTable5.Lookup(-844125634)].__n5a785295b18b9d9dc573f12f())
            {
                return false;
            }
            byteRange = this.signatureDictionary[StringTable5.Lookup(-844125634)].__n11a3872c28fcfe6b207b95d2();
            return true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether show the properties dialog for visible signatures.
        /// </summary>
        public bool ShowProperties
        {
            get { return this.showProperties; }
            set { this.showProperties = value; }
        }
    }
}
