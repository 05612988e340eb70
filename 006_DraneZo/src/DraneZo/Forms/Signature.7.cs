using DraneZo.Security;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Forms
{
    /// <summary>
    /// Represents document signature.
    /// </summary> 
    /// <remarks>Contains default signer's methods and properties.
    /// Class abstract that provides class aggregation to sign the document.
    /// </remarks>
    public abstract class Signature
    {
        private string authority;
        private DateTime date;
        private string location;
        private string reason;
        private string contactInfo;
        private bool _isCertificate;
        internal Stream pfxStream;
        internal string pfxPassword;
        internal Stream contentStream;
        internal SignatureProcessor signer;
        internal ISignatureOptions signatureInfo;
        private string _fieldName;
        internal int[] byteRanges;
        private TimestampSettings timestampSettings;
        private OcspSettings ocspSettings;
        private IChildList cryptoAlgorithmsArray;
        private IList<CertificateInfo> documentTimestamps;
        private AppearanceSettings documentStyle;
        private SignatureCustomAppearance signatureAppearance;
        private SignHash customSignHash;
        private readonly INodeCollection signedAcroFormField;
        private bool avoidEstimatingSignatureLength;
        private bool useLtv;
        private int defaultSignatureLength;

        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class.
        /// </summary>
        /// <param name="signatureStream">
        /// The signature file.
        /// </param>
        internal Signature(Stream signatureStream)
            : this()
        {
            this.contentStream = signatureStream;
        }

        /// <summary>
        /// Initializes signature with form field dictionary and signature processor.
        /// </summary>
        /// <param name="fieldDict">Signature field dictionary.</param>
        /// <param name="sig">Signature processor.</param>
        internal Signature(INodeCollection fieldDict, SignatureProcessor sig) : this()
        {
            // Only this constructor sets the field dictionary, so only signatures built from a
            // document field can be verified.
            this.signedAcroFormField = fieldDict;
            this.signer = sig;
            this.signatureInfo = SignatureFactory.bzjc(fieldDict);
        }

        /// <summary>
        /// Properties are shown unless turned off.
        /// </summary>
        private bool _showProperties = true;

        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class with default signer.
        /// </summary>
        public Signature()
        {
            // Every constructor chains here, so each instance starts with a /Contents length of
            // 3000 and with estimation enabled.
            this.DefaultSignatureLength = 3_000;
            this.AvoidEstimatingSignatureLength = false;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class with default signer.
        /// </summary>
        /// <param name="pfx">
        /// The certificate instance.
        /// </param>
        /// <param name="password">
        /// The password for certificate instance.
        /// </param>
        /// <exception cref="System.ArgumentNullException">If the certificate is null. </exception>
        public Signature(string pfx, string password)
            : this()
        {
            // The file is read into memory at once and kept as pfxStream, so no file handle stays
            // open. Only this constructor sets _isCertificate.
            this.pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            this._isCertificate = true;
            this.pfxPassword = password;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class with default signer.
        /// </summary>
        /// <param name="pfx">
        /// Certificate to use in sign of document.
        /// </param>
        /// <param name="password">
        /// Password for the certificate.
        /// </param>
        /// <exception cref="System.ArgumentNullException">If the certificate is null. </exception>
        public Signature(Stream pfx, string password)
            : this()
        {
            this.pfxStream = pfx;
            // A seekable stream is rewound so the certificate is read from its start. A
            // non-seekable one is read from its current position.
            if (this.pfxStream.CanSeek)
            {
                this.pfxStream.Seek(0, SeekOrigin.Begin);
            }
            this.pfxPassword = password;
        }

        internal string GetFieldName()
        {
            return this._fieldName;
        }

        internal void SetFieldName(string value)
        {
            this._fieldName = value;
        }

        /// <summary>
        /// Gets or sets <see cref="Pdf.Forms.SignatureCustomAppearance"/> instance.
        /// Specifies that the signature field is containing the visible representation.
        /// </summary>
        public SignatureCustomAppearance CustomAppearance
        {
            get { return this.signatureAppearance; }
            set { this.signatureAppearance = value; }
        }

        /// <summary>
        /// Gets or sets the authority name used.
        /// </summary>
        /// <value>The authority value.</value>
        public string Authority
        {
            get { return this.authority; }
            set { this.authority = value; }
        }

        /// <summary>
        /// Gets or sets the Date of the signing.
        /// </summary>
        /// <value>The date.</value>
        public DateTime Date
        {
            get { return this.date; }
            set { this.date = value; }
        }

        /// <summary>
        /// Gets or sets the Location where the signing is done.
        /// </summary>
        /// <value>The location.</value>
        public string Location
        {
            get { return this.location; }
            set { this.location = value; }
        }

        /// <summary>
        /// Gets or sets the reason of the signing.
        /// </summary>
        public string Reason
        {
            get { return this.reason; }
            set { this.reason = value; }
        }

        /// <summary>
        /// Gets or sets the contact info of the person signing the document.
        /// </summary>
        public string ContactInfo
        {
            get { return this.contactInfo; }
            set { this.contactInfo = value; }
        }

        /// <summary>
        /// Gets an array of byte range values.
        /// </summary>
        public int[] ByteRange
        {
            // Returns the stored array itself, not a copy. It is null until byteRanges is
            // assigned.
            get { return this.byteRanges; }
        }

        /// <summary>
        /// Gets or sets an object that represents additional document-level timestamp settings.
        /// </summary>
        public TimestampSettings TimestampSettings
        {
            get { return this.timestampSettings; }
            set { this.timestampSettings = value; }
        }

        /// <summary>
        /// Gets or sets an object that represents additional OCSP settings.
        /// </summary>
        public OcspSettings OcspSettings
        {
            get { return this.ocspSettings; }
            set { this.ocspSettings = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether to use validation information in the final signed document. Default is false.
        /// </summary>
        public bool UseLtv
        {
            get { return useLtv; }
            set { this.useLtv = value; }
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

        internal ISignatureOptions GetSignatureInfo()
        {
            return signatureInfo;
        }

        internal IChildList GetSignatureCollection()
        {
            return this.cryptoAlgorithmsArray;
        }

        internal void SetSignatureCollection(IChildList documentTimestamps)
        {
            // A non-null list is added to the existing certificate list rather than replacing it.
            // Calling twice therefore accumulates entries. Items without a dictionary, or whose
            // conversion yields null, are skipped.
            if (documentTimestamps != null)
            {
                if (this.documentTimestamps == null)
                    this.documentTimestamps = new List<CertificateInfo>();

                foreach (INode3 item in documentTimestamps)
                {
                    INodeCollection dict = item.__nfabc01c2e7a36fbc6259b494();
                    if (dict != null)
                    {
                        CertificateInfo timestampContainerLink = CertificateInfo.buzq(dict);
                        if (timestampContainerLink != null)
                            this.documentTimestamps.Add(timestampContainerLink);
                    }
                }
            }
            else
            {
                // Passing null clears both the certificate list and the stored collection.
                this.documentTimestamps = null;
            }
            this.cryptoAlgorithmsArray = documentTimestamps;
        }

        internal IList<CertificateInfo> GetCertificates()
        {
            return this.documentTimestamps;
        }

        internal void SetCertificates(IList<CertificateInfo> certificates)
        {
            this.documentTimestamps = certificates;
        }

        internal AppearanceSettings GetAppearanceSettings()
        {
            return this.documentStyle;
        }

        internal void SetAppearanceSettings(AppearanceSettings documentStyle)
        {
            this.documentStyle = documentStyle;
        }

        /// <summary>
        /// Gets or sets a value indicating whether estimating the signature length is avoided.
        /// </summary>
        public bool AvoidEstimatingSignatureLength
        {
            get { return avoidEstimatingSignatureLength; }
            set { avoidEstimatingSignatureLength = value; }
        }

        /// <summary>
        /// Get or set default length of signature /Contents entry.
        /// </summary>
        public int DefaultSignatureLength
        {
            get { return defaultSignatureLength; }
            set { defaultSignatureLength = value; }
        }

        public SignHash CustomSignHash
        {
            get { return customSignHash; }
            set { this.customSignHash = value; }
        }

        /// <summary>
        /// Returns a <see cref="DraneZo.Security.SignatureAlgorithmInfo"/> object with OIDs and names of the used signature algorithms.
        /// </summary>
        /// <returns>A <see cref="DraneZo.Security.SignatureAlgorithmInfo"/> object with OIDs and names of the used signature algorithms.</returns>
        public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            // Needs signatureInfo, which the constructors here set only when building from a field
            // dictionary.
            return signatureInfo.GetAlgorithmInfo();
        }

        /// <summary>
        /// Verifies the existing digital signature and also validates the certificate.
        /// Only the first signature is processed if the document is signed several times.
        /// </summary>
        /// <returns>True if the document is signed intact and the certificate verified.</returns>
        /// <remarks>
        /// The online technology to validate the certificate is used, so the Internet connection is required.
        /// </remarks>
        public bool Verify()
        {
            // Uses default validation options and discards the detailed result.
            return Verify(new ValidationOptions(), out _);
        }

        /// <summary>
        /// Verifies the existing digital signature and also validates the certificate.
        /// Only the first signature is processed if the document is signed several times.
        /// </summary>
        /// <param name="options">Configurations for validation.</param>
        /// <param name="validationResult">Result of the validation.</param>
        /// <returns>True if the document is signed intact and the certificate verified.</returns>
        /// <remarks>
        /// The online technology to validate the certificate is used, so the Internet connection is required.
        /// </remarks>
        public bool Verify(ValidationOptions options, out ValidationResult validationResult)
        {
            // Sanitization runs before the signature value is looked up, so a field that fails
            // sanitization throws SanitizationException and never reaches the validator.
            if (signedAcroFormField == null)
            {
                throw new ArgumentException("Signature must be attached to a document to verify.");
            }

            PerformSanitization();

            // A missing entry, or one whose IsDirty is false, ends in ArgumentException rather
            // than a false result.
            if (TryGetFieldV(out IChildList signatureDict))
            {
                return signer.Validate(signatureInfo, signatureDict, options, out validationResult);
            }
            else
            {
                throw new ArgumentException(string.Format("PdfDictionary that is required to access external signature instance can't be acquired from provided form field instance {0}.",
                        GetFieldName()));
            }
        }

        /// <summary>
        /// Verifies the existing digital signature and also validates the certificate.
        /// Only the first signature is processed if the document is signed several times.
        /// </summary>
        /// <param name="publicKeyCertificate">Certificate to use (download not needed).</param>
        /// <param name="options">Configurations for validation.</param>
        /// <param name="validationResult">Result of the validation.</param>
        /// <returns>True if the document is signed intact and the <paramref name="publicKeyCertificate"/> is correct.</returns>
        public bool Verify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            if (signedAcroFormField == null)
            {
                throw new ArgumentException("Signature must be attached to a document to verify.");
            }

            PerformSanitization();

            if (TryGetFieldV(out IChildList signatureDict))
            {
                // Validates against the supplied certificate instead of fetching one.
                return signer.ValidateWithCertificate(signatureInfo, publicKeyCertificate, signatureDict, options, out validationResult);
            }
            else
            {
                throw new ArgumentException(string.Format("PdfDictionary that is required to access external signature instance can't be acquired from provided form field instance {0}.",
                        GetFieldName()));
            }
        }

        private void PerformSanitization()
        {
            IStyleResolver3 sanitizer;
            // Requires signer to be a PdfSignerBase; the cast throws otherwise. The document
            // setting decides between the real sanitizer and NullSanitizer.
            if (((PdfSignerBase)(object)signer).dzqf().__n34b5ff639fc703b21f457520().EnableSignatureSanitization)
                sanitizer = new SignatureSanitizer(signer);
            else
                sanitizer = new NullSanitizer();

            CheckSanitizationResult(sanitizer, signedAcroFormField);
        }

        private void CheckSanitizationResult(IStyleResolver3 sanitizer, INodeCollection fieldDict)
        {
            SanitizationReport result = sanitizer.Resolve(fieldDict);
            // Any failed report stops verification with the report's message in the exception
            // text.
            if (!result.fnsf)
            {
                throw new Pdf.Sanitization.SanitizationException(
                    string.Format(
                        "External signature in signature field {0} of the document can't be verified and seized. {1}",
                        GetFieldName(),
                        result.fnsg
                    ));
            }
        }

        /// <summary>
        /// Signs the document with the configured signer.
        /// </summary>
        /// <param name="fileName">Name of the document file.</param>
        /// <param name="inputStream">Input document stream.</param>
        /// <param name="outputFileName">Name of the output file.</param>
        internal void SignDocument(string fileName, Stream inputStream, string outputFileName)
        {
            var s = this as ExternalSignature;
            // The length and estimation settings are applied to the request after it is built.
            // They must be set before signing to take effect.
            SigningRequest config = new SigningRequest(Authority, Date, Location, Reason, ContactInfo, GetCertificates(),
                TimestampSettings, OcspSettings, UseLtv, CustomSignHash);
            config.gjrg(DefaultSignatureLength);
            config.gjre(AvoidEstimatingSignatureLength);
            // On the external-signature path, inputStream and outputFileName are not passed to the
            // signer.
            if (s != null) // External signature contains a certificate instance that will be used for signature purposes.
                signer.SignWithCertificate(fileName, signatureInfo, config, s.Certificate);
            else
                signer.Sign(fileName, signatureInfo, config, inputStream, outputFileName);
        }

        internal void ApplyFieldName()
        {
            // Requires signer to be a PdfSignerBase. The as-cast gives null for any other type,
            // and the next call then fails.
            PdfSignerBase signerBase = (object)this.signer as PdfSignerBase;
            signerBase.dzqc(GetFieldName());
        }

        private bool TryGetFieldV(out IChildList signatureDict)
        {
            // Returns true only when the field holds the entry and IsDirty reports true for it.
            // signatureDict stays null on every false path.
            signatureDict = null;
            if (signedAcroFormField == null)
                return false;
            if (!signedAcroFormField.ContainsKey(ResourceStrings.gjzz(1336307647)))
                return false;
            if (!signedAcroFormField[ResourceStrings.gjzz(1336307647)].IsDirty())
                return false;
            signatureDict = signedAcroFormField[ResourceStrings.gjzz(1336307647)].__n8aca31fda4f0ccae6a30e16a();
            return true;
        }

        /// <summary>
        /// Gets or sets a value indicating whether the signature properties are shown.
        /// </summary>
        public bool ShowProperties
        {
            get { return this._showProperties; }
            set { this._showProperties = value; }
        }
    }
}
