using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Security;
using DraneZo.Sanitization;

namespace DraneZo.Forms
{
    /// <summary>
    /// Holds the settings for one signature. Only the constructor that takes a field sets the
    /// field, the document session and the signature context; the public constructors leave them
    /// unset, so Verify and GetSignatureAlgorithmInfo need an instance bound to a field.
    /// </summary>
    public abstract class Signature
    {
        #region Fields
		
		private bool showProperties;

        private string authority;
        private DateTime date;
        private string location;
        private string reason;
        private string contactInfo;
        private bool pfxOpenedFromFile;

        internal Stream pfxStream;
        internal string pfxPassword;
        internal Stream contentStream;

        internal IDocumentSession documentSession;
        internal ISignatureOptions signatureContext;

        private string fieldName;
        internal int[] byteRange;
        private TimestampSettings timestampSettings = null;
        private OcspSettings ocspSettings = null;
        private IObjectList fieldCollection;
        private IList<CertificateEntry> certificateEntries;
        private HashConfig hashConfig;

        private SignatureCustomAppearance customAppearance;

        private SignHash customSignHash;

        private readonly IDictionaryNode acroField;

        private bool useLtv;

        private bool avoidEstimatingSignatureLength;

        private int defaultSignatureLength;

        #endregion

        #region Constructors

        /// <summary>
        /// Keeps only the content stream; the field stays null, so Verify on this instance throws
        /// ArgumentException.
        /// </summary>
        internal Signature(Stream stream) :
            this()
        {
            contentStream = stream;
        }

        /// <summary>
        /// The signature context comes from the field through SignatureContextFactory, so later
        /// verification and algorithm queries work from this field.
        /// </summary>
        internal Signature(IDictionaryNode acroField, IDocumentSession signatureFacade) :
            this()
        {
            this.acroField = acroField;
            documentSession = signatureFacade;
            signatureContext = SignatureContextFactory.beqd(acroField);
        }

        /// <summary>
        /// Creates a new instance of <see cref="Signature"/> to use with <see cref="PdfFileSignature"/>.
        /// </summary>
        public Signature()
        {
			// Defaults: properties shown, a signature length of 3000, and length estimation left
			// on.
			showProperties = true;
            DefaultSignatureLength = 3000;
            AvoidEstimatingSignatureLength = false;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Signature"/> to use with <see cref="PdfFileSignature"/>.
        /// </summary>
        /// <param name="pfx">Path to the Personal Info Exchange file.</param>
        /// <param name="password">Password.</param>
        public Signature(string pfx, string password) :
            this()
        {
            // The file is read into memory at once, so no file handle stays open;
            // pfxOpenedFromFile marks that this object, not the caller, created the
            // stream.
            pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            pfxOpenedFromFile = true;
            pfxPassword = password;
        }

        /// <summary>
        /// Creates a new instance of <see cref="Signature"/> to use with <see cref="PdfFileSignature"/>.
        /// </summary>
        /// <param name="pfx">Personal Info Exchange Stream.</param>
        /// <param name="password">Password.</param>
        public Signature(Stream pfx, string password) :
            this()
        {
            // The caller's stream is used as is, not copied. Seekable streams are rewound so the
            // certificate is read from the start even if the caller left the position at the end;
            // non-seekable ones are read from their current position.
            pfxStream = pfx;
            if (pfxStream.CanSeek)
            {
                pfxStream.Seek(0, SeekOrigin.Begin);
            }
            pfxPassword = password;
        }

        #endregion

        #region Functions

        internal string GetFieldName()
        {
            return fieldName;
        }

        internal void SetFieldName(string fieldName)
        {
            this.fieldName = fieldName;
        }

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

        #endregion

        #region Properties

        /// <summary>
        /// Get or set the name of the authority computing the signature.
        /// </summary>
        public string Authority
        {
            get { return authority; }
            set { authority = value; }
        }

        /// <summary>
        /// Get or set the date and time when the signature was computed.
        /// </summary>
        public DateTime Date
        {
            get { return date; }
            set { date = value; }
        }

        /// <summary>
        /// Get or set the CPU host name or physical location of the signing.
        /// </summary>
        public string Location
        {
            get { return location; }
            set { location = value; }
        }

        /// <summary>
        /// Get or set the reason for the signing, such as (I agree…).
        /// </summary>
        public string Reason
        {
            get { return reason; }
            set { reason = value; }
        }

        /// <summary>
        /// Get or set information provided by the signer to enable a recipient to contact
        /// the signer to verify the signature. For example, a phone number.
        /// </summary>
        public string ContactInfo
        {
            get { return contactInfo; }
            set { contactInfo = value; }
        }

        /// <summary>
        /// Get byte range of signature.
        /// </summary>
        public int[] ByteRange
        {
            // Returns the internal array itself, so changes made through it alter this signature's
            // byte range.
            get { return byteRange; }
        }

        public TimestampSettings TimestampSettings
        {
            get { return timestampSettings; }
            set
            {
                timestampSettings = value;
            }
        }

        public OcspSettings OcspSettings
        {
            get { return ocspSettings; }
            set
            {
                ocspSettings = value;
            }
        }

        public bool UseLtv
        {
            get { return useLtv; }
            set
            {
                useLtv = value;
            }
        }

        #endregion

        internal Stream GetContentStream()
        {
            return contentStream;
        }

        internal void SetContentStream(Stream contentStream)
        {
            this.contentStream = contentStream;
        }

        internal Stream GetPfxStream()
        {
            return pfxStream;
        }

        internal ISignatureOptions GetSignatureContext()
        {
            return signatureContext;
        }


        internal IObjectList GetFieldCollection()
        {
            return fieldCollection;
        }

        /// <summary>
        /// A non-null list adds its entries to any already held, so calling this twice with the
        /// same list records each certificate twice. Items without a parent dictionary, or for
        /// which CertificateEntry.cuph returns null, are skipped. Null clears the entries instead.
        /// </summary>
        internal void SetFieldCollection(IObjectList certificates)
        {
            if (certificates != null)
            {
                if (certificateEntries == null) certificateEntries = new List<CertificateEntry>();

                foreach (IPdfObject cert in certificates)
                {
                    IDictionaryNode data = cert.GetParent();
                    if (data == null)
                        continue;

                    CertificateEntry export = CertificateEntry.cuph(data);
                    if (export != null)
                    {
                        certificateEntries.Add(export);
                    }
                }
            }
            else
            {
                certificateEntries = null;
            }

            // Stored even when null, so GetFieldCollection reflects the last call.
            this.fieldCollection = certificates;
        }

        internal IList<CertificateEntry> GetCertificates()
        {
            return certificateEntries;
        }

        internal void SetCertificates(IList<CertificateEntry> list)
        {
            certificateEntries = list;
        }
		
		internal HashConfig GetHashConfig()
        {
            return hashConfig;
        }

        internal void SetHashConfig(HashConfig hashConfig)
        {
            this.hashConfig = hashConfig;
        }

        public bool AvoidEstimatingSignatureLength
        {
            get
            {
                return this.avoidEstimatingSignatureLength;
            }
            set
            {
                this.avoidEstimatingSignatureLength = value;
            }
        }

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
        /// Set a custom signature initialization call here.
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
        /// Gets the signature algorithm object identifier (OID) alongside its human-readable equivalent.
        /// </summary>
        /// <returns>A <see cref="SignatureAlgorithmInfo"/> struct that contains two properties: Oid and HumanReadableAlgorithmName.</returns>
        public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            // Relies on the signature context, which only the field constructor sets.
            return GetSignatureContext().__n1a68f0ca2de1c2717996deaf();   
        }

        /// <summary>
        /// Verifies the current PDF signature using default options.
        /// </summary>
        /// <returns>true, if the signature is valid</returns>
        public bool Verify()
        {
            // Uses fresh default options and discards the validation details.
            return Verify(new ValidationOptions(), out _);
        }

        /// <summary>
        /// Verifies the current PDF signature using the specified validation options.
        /// </summary>
        /// <param name="options">The validation options.</param>
        /// <param name="validationResult">Contains validation information such as: is validation successful,
        /// the failed steps of validation, heuristic reasoning for the failures, etc.</param>
        /// <returns>true, if the signature is valid</returns>
        public bool Verify(ValidationOptions options, out ValidationResult validationResult)
        {
            if (this.acroField == null)
            {
                throw new ArgumentException("Can't verify signature without source.");
            }

            // Sanitization runs before certificates are read, so a field that fails the check
            // throws SanitizationException and is never verified.
            this.SanitizeSignatureField();
            IObjectList certs;

            // Without a usable certificate entry on the field this throws ArgumentException rather
            // than returning false.
            if (this.TryGetCertificates(out certs))
            {
                return this.documentSession.__nfa3e1b392e978a718f330d00(this.signatureContext, certs, options, out validationResult);
            }
            throw new ArgumentException("Can't verify '" + this.GetFieldName() + "' signature, certificates are empty");
        }

        /// <summary>
        /// Verifies the current PDF signature against a specific public key certificate.
        /// </summary>
        /// <param name="publicKeyCertificate">An explicit X509Certificate2 used to verify the signature.</param>
        /// <param name="options">The validation options.</param>
        /// <param name="validationResult">Contains validation information such as: is validation successful,
        /// the failed steps of validation, heuristic reasoning for the failures, etc.</param>
        /// <returns>true, if the signature is valid</returns>
        public bool Verify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            if (this.acroField == null)
            {
                throw new ArgumentException("Can't verify signature without source.");
            }

            this.SanitizeSignatureField();
            IObjectList certs;

            if (this.TryGetCertificates(out certs))
            {
                return this.documentSession.__nfa3e1b392e978a718f330d00(this.signatureContext, publicKeyCertificate, certs, options, out validationResult);
            }
            throw new ArgumentException("Can't verify '" + this.GetFieldName() + "' signature, certificates are empty");
        }

        /// <summary>
        /// The document's EnableSignatureSanitization setting selects the real sanitizer; otherwise
        /// a no-op one keeps the same call path. The cast requires the session to be a
        /// PdfDocumentAccess.
        /// </summary>
        private void SanitizeSignatureField()
        {
            ILayoutProvider3 sanitizer;
            if(((PdfDocumentAccess)documentSession).fqiv().__nded634bded90d08bdb00a110().EnableSignatureSanitization)
            {
                sanitizer = new SignatureSanitizer(documentSession);
            }
            else
            {
                sanitizer = new NoOpSanitizer();
            }

            ApplySanitizer(sanitizer, acroField);
        }

        private void ApplySanitizer(ILayoutProvider3 sanitizer, IDictionaryNode field)
        {
            SanitizationResult sanitizationResult = sanitizer.GetLayout(field);
            // A failed result always throws, with the sanitizer's reason in the message.
            if (!sanitizationResult.evwh)
            {
                throw new SanitizationException($"Can't sign '{GetFieldName()}', the field widget is incorrect. " +
                    $"Reason: {sanitizationResult.evwi}");
            }
        }

        /// <summary>
        /// An ExternalSignature supplies its own certificate, and the pfx and password arguments
        /// are not passed on; every other subclass signs with the given pfx stream and password.
        /// </summary>
        internal void SignDocument(string name, Stream pfx, string password)
        {
            ExternalSignature externalSignature = this as ExternalSignature;

            SignatureRequest externalSignatureContainer = new SignatureRequest(this.Authority, this.Date, this.Location, this.Reason, this.ContactInfo, this.GetCertificates(), this.TimestampSettings, this.OcspSettings, this.UseLtv, this.CustomSignHash);
            // Length settings go onto the request before the branch, so both signing paths use
            // them.
            externalSignatureContainer.ckiq(this.DefaultSignatureLength);
            externalSignatureContainer.ckio(this.AvoidEstimatingSignatureLength);

            if (externalSignature != null)
            {
                this.documentSession.__n8b97f37bd2d9026a18699eee(name, this.signatureContext, externalSignatureContainer, externalSignature.Certificate);
            }
            else
            {
                this.documentSession.__n8b97f37bd2d9026a18699eee(name, this.signatureContext, externalSignatureContainer, pfx, password);
            }
        }

        internal void ApplyFieldName()
        {
            (this.documentSession as PdfDocumentAccess).fqis(this.GetFieldName());
        }

        /// <summary>
        /// Returns true only when the field has the entry and it passes the check; on false, certs
        /// is always null.
        /// </summary>
        private bool TryGetCertificates(out IObjectList certs)
        {
            certs = null;

            if (this.acroField == null)
            {
                return false;
            }

            if (this.acroField.__n2df2806579443dbb33beeca3(StringDecoder.cnxq(-1297117693)))
            {
                if (this.acroField[StringDecoder.cnxq(-1297117693)].__ne2ad222f0c9dc21c8f9abfff())
                {
                    certs = acroField[StringDecoder.cnxq(-1297117693)].GetRect();
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gets or sets the ShowProperties.
        /// </summary>
        public bool ShowProperties
        {
            get => showProperties;
            set => showProperties = value;
        }
    }
}
