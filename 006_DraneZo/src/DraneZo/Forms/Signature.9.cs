using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Security;
using DraneZo.Text;
namespace DraneZo.Forms
{
    /// <summary>
    /// Holds the signer details and options for one signature. Only instances built from a form
    /// dictionary can be verified. The public constructors carry a certificate for signing, and
    /// Verify on them throws ArgumentException.
    /// </summary>
    public abstract class Signature
    {
        public SignatureCustomAppearance CustomAppearance { get; set; }
        string authority;
        DateTime date;
        string location;
        string reason;
        string contactInfo;
        bool local;
        internal Stream pfxStream;
        internal string pfxPassword;
        internal Stream contentStream;

        internal PageSource signatureHandler;

        internal ISignatureOptions signatureData;

        private string signatureFieldName;
        internal int[] byteRange;

        private TimestampSettings timestampSettings;

        private OcspSettings ocspSettings;

        /// <summary>
        /// Use long term validation
        /// </summary>
        private bool useLtv;
        /// <summary>
        /// Keeps only the content stream. No certificate or form is set, so this instance cannot be
        /// verified.
        /// </summary>
        internal Signature(Stream stream)
            : this()
        {
            this.contentStream = stream;
        }
        /// <summary>
        /// This is the only constructor that sets _form and signatureData. Verify and
        /// GetSignatureAlgorithmInfo depend on both.
        /// </summary>
        internal Signature(IPropertyDictionary form, PageSource handler)
            : this()
        {
            _form = form;
            this.signatureHandler = handler;
            this.signatureData = pzv.efci(form);
        }
        private readonly IPropertyDictionary _form;
        private Boolean _showProperties = true;
        
        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class
        /// </summary>
        public Signature()
        {
            // Every other constructor chains here, so all instances start with a 3000 default
            // length and with estimation enabled.
            this.DefaultSignatureLength = 3000;
            this.AvoidEstimatingSignatureLength = false;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class
        /// </summary>
        /// <param name="pfx">the path to certificate file</param>
        /// <param name="password">the password for certificate; null if no password is required</param>
        public Signature(string pfx, string password)
            : this()
        {   
            // The file is read into memory at once, so no file handle stays open. A missing path
            // throws here.
            this.pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
            // local is set only by the path constructor. It marks a stream this class opened
            // itself, as opposed to one the caller supplied.
            this.local = true;
            this.pfxPassword = password;
        }
        /// <summary>
        /// Initializes a new instance of the <see cref="Signature"/> class
        /// </summary>
        /// <param name="pfx">the PFX stream</param>
        /// <param name="password">the password for certificate; null if no password is required</param>
        public Signature(Stream pfx, string password)
            : this()
        {
            // The caller's stream is used as given. A null stream fails at the CanSeek check
            // below.
            this.pfxStream = pfx;
            // A seekable stream is rewound so the certificate is read from its start. A
            // non-seekable stream must already be positioned at the start.
            if (this.pfxStream.CanSeek)
                this.pfxStream.Seek(0, SeekOrigin.Begin);
            this.pfxPassword = password;
        }        
        internal string GetFieldName()
        {
            return signatureFieldName;
        }
        internal void SetFieldName(string fieldName)
        {
            this.signatureFieldName = fieldName;
        }
        /// <summary>
        /// If set to true then both the supplied signature and the label are rendered in the digital signature signature
        /// </summary>
        public Boolean ShowProperties
        {
            get { return this._showProperties; }
            set { _showProperties = value; }
        }
        /// <summary>
        /// Gets or sets the authority name
        /// </summary>
        public String Authority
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
        /// Gets or sets the date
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
        /// Gets or sets the location
        /// </summary>
        public String Location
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
        /// Gets or sets the reason
        /// </summary>
        public String Reason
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
        /// Gets or sets the contact info
        /// </summary>
        public String ContactInfo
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
        /// Gets the signature byte range
        /// </summary>
        public int[] ByteRange
        {
            // Returns the stored array itself, not a copy.
            get
            {
                return byteRange;
            }
        }
        /// <summary>
        /// Gets or sets the timestamp connection settings
        /// </summary>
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
        /// <summary>
        /// Gets or sets the OCSP setting
        /// </summary>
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
        /// <summary>
        /// Gets or sets whether the long term timestamp should be used with signature
        /// </summary>
        public bool UseLtv
        {
            get
            {
                return this.useLtv;
            }
            set
            {
                this.useLtv = value;
            }
        }

        internal Stream GetContentStream()
        {
            return contentStream;
        }
        internal void SetContentStream(Stream outputStream)
        {
            this.contentStream = outputStream;
        }
        internal Stream GetPfxStream()
        {
            return pfxStream;
        }
        internal ISignatureOptions GetSignatureData()
        {
            return signatureData;
        }
        
        internal INodeList GetCertificateFieldCollection()
        {
            return certificateFieldCollection;
        }

        /// <summary>
        /// A null argument clears both the node list and the derived certificates. A non-null list
        /// appends to any certificates kept from an earlier call.
        /// </summary>
        internal void SetCertificateFieldCollection(INodeList value)
        {
            if (value != null)
            {
                if (this.certificates == null)
                {
                    this.certificates = new List<Certificate>();
                }
                foreach (IDomNode node in value)
                {
                    IPropertyDictionary form = node.GetDocument();
                    // Nodes without a document add nothing.
                    if (form == null) continue;
                    Certificate certificate = Certificate.dkpv(form);
                    // Nodes that yield no certificate are dropped, so the list can be shorter than
                    // the node list.
                    if (certificate != null)
                    {
                        certificates.Add(certificate);
                    }
                }
            }
            else
            {
                this.certificates = null;
            }

            // The node list is stored exactly as passed, even when some nodes were skipped.
            this.certificateFieldCollection = value;
        }
        INodeList certificateFieldCollection;
        internal IList<Certificate> GetCertificates()
        {
            return certificates;
        }

        internal void SetCertificates(IList<Certificate> value)
        {
            this.certificates = value;
        }
        RevocationInfo revocationData;
        internal RevocationInfo GetRevocationData()
        {
            return revocationData;
        }
        internal void SetRevocationData(RevocationInfo value)
        {
            this.revocationData = value;
        }
        IList<Certificate> certificates;
                
        bool avoidEstimatingSignatureLength;
        /// <summary>
        /// Gets of sets whether the library must avoid estimating signature length.
        /// </summary>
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
        private int defaultSignatureLength;
        /// <summary>
        /// Gets or sets the default signature length suggested when signing document. The library does its best to reduce the estimated signature length size.
        /// </summary>
        public int DefaultSignatureLength
        {
            get
            {
                return this.defaultSignatureLength;
            }
            // Any value is accepted, including zero or negative.
            set
            {
                this.defaultSignatureLength = value;
            }
        }

        private SignHash customSignHash;
        /// <summary>
        /// Gets or sets a custom signature hash supplier.
        /// Usually, the document hash is calculated when applying signature through the External Signature.
        /// However, in this case the document hash can be calculated independently of external signature and be injected before applying signature by SignHash.
        /// </summary>
        public SignHash CustomSignHash
        {
            get
            {
                return this.customSignHash;
            }
            set
            {
                this.customSignHash = value;
            }
        }

        /// <summary>
        /// Gets a signature algorithm settings such as signature name and implicit hash function.
        /// </summary>
        /// <returns>A <see cref="SignatureAlgorithmInfo"/> object.</returns>
        public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
        {
            // signatureData is set only by the form constructor. On other instances this call
            // fails with a null reference.
            return this.signatureData.GetAlgorithmInfo();
        }

        /// <summary>
        /// Verifies whether the embedded signature is valid.
        /// </summary>
        /// <returns>True if the signature is valid; otherwise false.</returns>
        public bool Verify()
        {
            ValidationResult validationResult;
            // Uses default options and discards the detailed result.
            return Verify(new ValidationOptions(), out validationResult);
        }

        /// <summary>
        /// Verifies whether the embedded signature is valid.
        /// </summary>
        /// <param name="options">the validation options.</param>
        /// <param name="validationResult">the validation result.</param>
        /// <returns>True if the signature is valid; otherwise false.</returns>
        public bool Verify(ValidationOptions options, out ValidationResult validationResult)
        {
            // Instances not built from a form have nothing to verify.
            if (_form == null)
            {
                throw new ArgumentException(StringTable2.GetString2(2121653955));
            }

            // Sanitization runs before the field lookup. A failed check throws
            // SanitizationException even when the field exists.
            CheckIsValid();

            INodeList signatureField;
            // When this returns false, the field name is reported in an ArgumentException instead
            // of a false result.
            if (CheckExistsSignatureField(out signatureField))
            {
                return this.signatureHandler.__n4b1e4e9f4d0a09fd4b07dbe4(this.signatureData, signatureField, options, out validationResult);
            }
            else
            {
                throw new ArgumentException(string.Format(StringTable2.GetString2(2121605404), this.GetFieldName()));
            }
        }

        /// <summary>
        /// Verifies whether the embedded signature is valid with custom certificate.
        /// </summary>
        /// <param name="publicKeyCertificate">the X509 certificate to validate signature. If other certificate is set, then returns false.</param>
        /// <param name="options">the validation options.</param>
        /// <param name="validationResult">the validation result.</param>
        /// <returns>True if the signature is valid; otherwise false.</returns>
        public bool Verify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            // Same steps as the other overload. The supplied certificate is passed to the handler
            // with the field.
            if (_form == null)
            {
                throw new ArgumentException(StringTable2.GetString2(2121653955));
            }

            CheckIsValid();

            INodeList signatureField;
            if (CheckExistsSignatureField(out signatureField))
            {
                return this.signatureHandler.__n4b1e4e9f4d0a09fd4b07dbe4(this.signatureData, publicKeyCertificate, signatureField, options, out validationResult);
            }
            else
            {
                throw new ArgumentException(string.Format(StringTable2.GetString2(2121605404), this.GetFieldName()));
            }
        }

        /// <summary>
        /// The document configuration decides between HandlerSanitizer and NullSanitizer. The cast
        /// requires the handler to be a DocumentSignatureHandler, or it throws
        /// InvalidCastException.
        /// </summary>
        private void CheckIsValid()
        {
            IResolver5 validator;
            var cfg = ((DocumentSignatureHandler)signatureHandler).cbfj().__n825038466546c08b11ea2269();
            if (cfg.EnableSignatureSanitization)
            {
                validator = new HandlerSanitizer(signatureHandler);
            }
            else
            {
                validator = new NullSanitizer();
            }

            this.CheckIsValid(validator, _form);
        }

        private void CheckIsValid(IResolver5 validator, IPropertyDictionary form)
        {
            SanitizationResult result = validator.Resolve(form);
            // When result.gnrz is false, the exception carries the field name and result.gnsa.
            if (!result.gnrz)
            {
                throw new DraneZo.Sanitization.SanitizationException(string.Format(StringTable2.GetString2(2121605483), this.GetFieldName(), result.gnsa));
            }
        }

        /// <summary>
        /// Builds the options from the current property values, so later property changes do not
        /// affect this call.
        /// </summary>
        internal void SignInternal(string outFile, Stream outStream, string digestMethodOid)
        {
            ExternalSignature externalSignature = this as ExternalSignature;
            var settings = new SignatureOptions(this.Authority, this.Date, this.Location, this.Reason,
                    this.ContactInfo, this.GetCertificates(), this.TimestampSettings, this.OcspSettings, this.UseLtv, this.CustomSignHash);
            // The two length options are not constructor arguments, so they are applied to
            // settings before the handler call.
            settings.ccaf(this.DefaultSignatureLength);
            settings.ccad(this.AvoidEstimatingSignatureLength);

            // An ExternalSignature passes its Certificate. For it, outStream and digestMethodOid
            // are not used.
            if (externalSignature != null)
            {
                this.signatureHandler.__ndab792e6a9047ff018033604(outFile, this.signatureData, settings, externalSignature.Certificate);
            }
            else
            {
                this.signatureHandler.__ndab792e6a9047ff018033604(outFile, this.signatureData, settings, outStream, digestMethodOid);
            }
        }

        internal void RegisterFieldName()
        {
            // Any other handler type leaves documentHandler null, and the next call throws.
            var documentHandler = this.signatureHandler as DocumentSignatureHandler;
            documentHandler.cbfg(this.GetFieldName());
        }

        private bool CheckExistsSignatureField(out INodeList signatureField)
        {
            // Always assigned first, so callers get null whenever the result is false.
            signatureField = null;
            if (this._form == null)
            {
                return false;
            }
            // A form without this entry has no signature field.
            if (!this._form.__nf31c312e63ec78682b1ea4ff(StringTable2.GetString2(2121679117)))
            {
                return false;
            }
            if (!_form[StringTable2.GetString2(2121679117)].IsEmpty())
            {
                return false;
            }

            // On success the result is the entry's parent node, not the entry itself.
            signatureField = _form[StringTable2.GetString2(2121679117)].GetParentNode();

            return true;
        }
    }
}
