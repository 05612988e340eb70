namespace DraneZo.Forms;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Security;

/// <summary>
/// Represents a Signature.
/// </summary>
public abstract class Signature
{
    private const bool AvoidEstimatingSignatureLengthDefault = false;

    /// <summary>
    /// Both defaults are applied in the parameterless constructor and passed on to SignOperation in
    /// SignDocument.
    /// </summary>
    private const int DefaultSignatureLengthDefault = 3000;

    /// <summary>
    /// Properties are shown unless a caller turns them off.
    /// </summary>
    private bool showProperties = true;

    private string mySigner;

    private DateTime mySignatureDate;

    private string myLocation;

    private string myReason;

    private string myContactInfo;

    private bool isPostponedSigning;

    internal Stream pfxStream;

    internal string pfxPassword;

    internal Stream dataStream;

    internal IDocumentWriter2 signingEngine;

    internal ISignatureOptions signerContext;

    private string myHandlerName;

    /// <summary>
    /// ByteRange returns this array itself rather than a copy, so changes made by a caller are seen
    /// here.
    /// </summary>
    internal int[] byteRangeValue;

    private TimestampSettings timestampSettings = null;

    private OcspSettings ocspSettings = null;

    private IPdfArray assertions = null;

    private IList<CertificateEntry> certFunctions;

    private SigningOptions signingOptions;

    private SignatureCustomAppearance customAppearance = null;

    private SignHash signHashAlgorithm;

    private readonly INamedNodeCollection myPdfFileMend;

    private bool useLtv;

    private bool avoidEstimatingSignatureLength;

    private int defaultSignatureLength;

    /// <summary>
    /// Initializes a new instance of the <see cref="Signature"/> class with the data stream to sign.
    /// </summary>
    internal Signature(Stream streamForSigning) : this()
    {
        // Only the data stream is set here. The document, engine and context stay null, so Verify
        // throws ArgumentException for such an instance.
        this.dataStream = streamForSigning;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Signature"/> class with the document and the signing engine.
    /// </summary>
    internal Signature(INamedNodeCollection pdfFileMend, IDocumentWriter2 signatureHelper) : this()
    {
        this.myPdfFileMend = pdfFileMend;
        this.signingEngine = signatureHelper;
        // The context is created from the same document that Verify checks. Both Verify and
        // SignDocument pass it to the engine.
        this.signerContext = SignatureContextFactory.CreateContext(pdfFileMend);
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="Signature"/> class without any parameters.
    /// </summary>
    public Signature()
    {
        // Every other constructor chains here, so each instance starts with a length of 3000 and
        // estimation enabled.
        this.DefaultSignatureLength = DefaultSignatureLengthDefault;
        this.AvoidEstimatingSignatureLength = AvoidEstimatingSignatureLengthDefault;
    }

    /// <summary>
    /// Initializes a new instance of the Signature class with the specified PFX file and password.
    /// </summary>
    /// <param name="pfx">The PFX file</param>
    /// <param name="password">The password</param>
    public Signature(string pfx, string password) : this()
    {
        // The file is read into memory at construction, so a missing or locked file fails here
        // and no file handle stays open. Only this constructor sets isPostponedSigning.
        this.pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
        this.isPostponedSigning = true;
        this.pfxPassword = password;
    }

    /// <summary>
    /// Initializes a new instance of the Signature class with the specified PFX stream and password.
    /// </summary>
    /// <param name="pfx">The PFX stream</param>
    /// <param name="password">The password</param>
    /// <remarks>In contrast to the constructor which consumed the file path, this constructor does not close the stream. The code that passed in the stream must close the stream instead.</remarks>
    public Signature(Stream pfx, string password) : this()
    {
        this.pfxStream = pfx;
        // A seekable stream is rewound so that a stream already read by the caller can be reused.
        // A non-seekable stream is used from its current position.
        if (this.pfxStream.CanSeek)
        {
            this.pfxStream.Seek(0, SeekOrigin.Begin);
        }

        this.pfxPassword = password;
    }

    internal string GetFieldName()
    {
        return this.myHandlerName;
    }

    internal void SetFieldName(string handlerName)
    {
        this.myHandlerName = handlerName;
    }

    /// <summary>
    /// Gets or sets the signature custom appearance.
    /// </summary>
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

    /// <summary>
    /// Gets or sets the signing authority - the name.
    /// </summary>
    public string Authority
    {
        get
        {
            return this.mySigner;
        }

        set
        {
            this.mySigner = value;
        }
    }

    /// <summary>
    /// Gets or sets the signing date
    /// </summary>
    public DateTime Date
    {
        get
        {
            return this.mySignatureDate;
        }

        set
        {
            this.mySignatureDate = value;
        }
    }

    /// <summary>
    /// Gets or sets the signing location
    /// </summary>
    public string Location
    {
        get
        {
            return this.myLocation;
        }

        set
        {
            this.myLocation = value;
        }
    }

    /// <summary>
    /// Gets or sets the signing reason (also known as purpose)
    /// </summary>
    public string Reason
    {
        get
        {
            return this.myReason;
        }

        set
        {
            this.myReason = value;
        }
    }

    /// <summary>
    /// Gets or sets the contact info
    /// </summary>
    public string ContactInfo
    {
        get
        {
            return this.myContactInfo;
        }

        set
        {
            this.myContactInfo = value;
        }
    }

    /// <summary>
    /// Gets the byteRange
    /// A property containing the signature byte range that describes the digest boundaries in the file
    /// </summary>
    public int[] ByteRange
    {
        get
        {
            return this.byteRangeValue;
        }
    }

    /// <summary>
    /// Gets or sets the timestamp settings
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
    /// Gets or sets the OCSP settings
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
    /// Gets or sets a value indicating whether to use LTV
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

    /// <summary>
    /// Gets the document part to sign.
    /// </summary>
    /// <returns>The document part as a stream.</returns>
    internal Stream GetDataStream()
    {
        return this.dataStream;
    }

    /// <summary>
    /// Sets the document part to sign.
    /// </summary>
    /// <param name="streamForSigning">The document part as a stream.</param>
    internal void SetDataStream(Stream streamForSigning)
    {
        this.dataStream = streamForSigning;
    }

    /// <summary>
    /// Gets the PFX file.
    /// </summary>
    /// <returns>The PFX file.</returns>
    internal Stream GetPfxStream()
    {
        return this.pfxStream;
    }

    /// <summary>
    /// Gets the signer context.
    /// </summary>
    /// <returns>The signer context.</returns>
    internal ISignatureOptions GetSignerContext()
    {
        return this.signerContext;
    }

    /// <summary>
    /// Gets the signature fields.
    /// </summary>
    /// <returns>The signature fields.</returns>
    internal IPdfArray GetSignatureFields()
    {
        return this.assertions;
    }

    /// <summary>
    /// Sets the signature fields and collects their certificate entries.
    /// </summary>
    /// <param name="value">The signature fields.</param>
    internal void SetSignatureFields(IPdfArray value)
    {
        // A non-null array appends to any existing entry list rather than replacing it. Two calls
        // with non-null arrays therefore keep the entries of both, while null discards the list.
        if (value != null)
        {
            if (this.certFunctions == null)
            {
                this.certFunctions = new List<CertificateEntry>();
            }

            foreach (IDocumentNode assertion in value)
            {
                INamedNodeCollection owner = assertion.GetOwner2();
                // Fields without an owner, or whose owner yields no CertificateEntry, are skipped.
                // The entry count can therefore be smaller than the array length.
                if (owner == null)
                {
                    continue;
                }

                CertificateEntry function = CertificateEntry.Create(owner);
                if (function != null)
                {
                    this.certFunctions.Add(function);
                }
            }
        }
        else
        {
            this.certFunctions = null;
        }

        // The stored array is always replaced, even when some or all of its elements produced no
        // certificate entry.
        this.assertions = value;
    }

    /// <summary>
    /// Gets the certificate entries.
    /// </summary>
    /// <returns>The certificate entries.</returns>
    internal IList<CertificateEntry> GetCertificateEntries()
    {
        return this.certFunctions;
    }

    /// <summary>
    /// Sets the certificate entries.
    /// </summary>
    /// <param name="value">The certificate entries.</param>
    internal void SetCertificateEntries(IList<CertificateEntry> value)
    {
        this.certFunctions = value;
    }

    /// <summary>
    /// Gets the signing options.
    /// </summary>
    /// <returns>The signing options.</returns>
    internal SigningOptions GetSigningOptions()
    {
        return this.signingOptions;
    }

    /// <summary>
    /// Sets the signing options.
    /// </summary>
    /// <param name="value">The signing options.</param>
    internal void SetSigningOptions(SigningOptions value)
    {
        this.signingOptions = value;
    }

    /// <summary>
    /// Gets or sets a value indicating whether to avoid estimating the signature length.
    /// </summary>
    /// <value>true if the signature length is not estimated, otherwise false.</value>
    public bool AvoidEstimatingSignatureLength
    {
        get
        {
            return this.avoidEstimatingSignatureLength;
        }

        set { this.avoidEstimatingSignatureLength = value; }
    }

    /// <summary>
    /// Gets or sets signature length when estimation is disabled.
    /// </summary>
    public int DefaultSignatureLength
    {
        get { return this.defaultSignatureLength; }

        set { this.defaultSignatureLength = value; }
    }

    /// <summary>
    /// Gets or sets the signHashAlgorithm
    /// Uses for digest-only signing
    /// </summary>
    public SignHash CustomSignHash
    {
        get
        {
            return this.signHashAlgorithm;
        }

        set
        {
            this.signHashAlgorithm = value;
        }
    }

    /// <summary>
    /// Return signature algorithm info
    /// </summary>
    public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
    {
        // This needs an instance created with the document constructor. In every other case
        // signerContext is null.
        return this.signerContext.GetSignatureAlgorithmInfo();
    }

    /// <summary>
    /// Verifies the signature with default validation options.
    /// </summary>
    /// <returns>True - successful validation; otherwise, false.</returns>
    public bool Verify()
    {
        // Default options are used and the detailed ValidationResult is discarded.
        return this.Verify(new ValidationOptions(), out ValidationResult _);
    }

    /// <summary>
    /// Verifies the signature using provided <see cref="ValidationOptions">validation options</see> in current signature; otherwise, returns false.
    /// </summary>
    /// <param name="options">[Optional] Different <see cref="ValidationOptions">validation options.</see></param>
    /// <param name="validationResult"><see cref="ValidationResult"/> is outputted.</param>
    /// <returns>True - successful validation; otherwise, false.</returns>
    public bool Verify(ValidationOptions options, out ValidationResult validationResult)
    {
        // Only instances built with the document constructor hold a document. The PFX, stream and
        // parameterless constructors leave it null, so verification needs a document-based
        // instance.
        if (this.myPdfFileMend == null)
        {
            throw new ArgumentException("Cannot verify the signature of a PDF file that is not opened");
        }

        // Sanitization runs before the field lookup. An unparseable document throws
        // SanitizationException even when the named field does not exist.
        this.ValidateDocument();

        if (!this.ExtractSignatureDictionary(out IPdfArray signatureDictionary))
        {
            throw new ArgumentException(string.Format("{0} is not found on the file", this.GetFieldName()));
        }

        return this.signingEngine.Verify(this.signerContext, signatureDictionary, options, out validationResult);
    }

    /// <summary>
    /// Verifies the signature using the provided <paramref name="publicKeyCertificate"/>.
    /// </summary>
    /// <param name="publicKeyCertificate">[Optional] Public key certificate.</param>
    /// <param name="options">[Optional] Different <see cref="ValidationOptions">validation options.</see></param>
    /// <param name="validationResult"><see cref="ValidationResult"/> is outputted.</param>
    /// <returns>True - successful validation; otherwise, false.</returns>
    public bool Verify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
    {
        if (this.myPdfFileMend == null)
        {
            throw new ArgumentException("Cannot verify the signature of a PDF file that is not opened");
        }

        this.ValidateDocument();

        if (!this.ExtractSignatureDictionary(out IPdfArray signatureDictionary))
        {
            throw new ArgumentException(string.Format("{0} is not found on the file", this.GetFieldName()));
        }

        return this.signingEngine.Verify(this.signerContext, publicKeyCertificate, signatureDictionary, options, out validationResult);
    }

    /// <summary>
    /// Verify document signatures and return detailed report without throwing exceptions.
    /// </summary>
    /// <param name="verificationResult">Detailed <see cref="VerificationResult"/> is outputted.</param>
    /// <returns>True - verification completed without an error; otherwise, false.</returns>
    public bool TryVerify(out VerificationResult verificationResult)
    {
        // Null selects the certificate-less Verify overload inside TryVerifyInternal.
        const X509Certificate2 publicKeyCertificate = null;
        ValidationOptions options = new ValidationOptions();

        return this.TryVerifyInternal(publicKeyCertificate, options, out _, out verificationResult);
    }

    /// <summary>
    /// Verify document signatures with specified <paramref name="options"/> and return detailed report without throwing exceptions.
    /// </summary>
    /// <param name="options"><see cref="ValidationOptions"/></param>
    /// <param name="validationResult"><see cref="ValidationResult"/> is outputted.</param>
    /// <param name="verificationResult">Detailed <see cref="VerificationResult"/> is outputted.</param>
    /// <returns>True - verification completed without an error; otherwise, false.</returns>
    public bool TryVerify(ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
    {
        const X509Certificate2 publicKeyCertificate = null;

        return this.TryVerifyInternal(publicKeyCertificate, options, out validationResult, out verificationResult);
    }

    /// <summary>
    /// Verify document signatures with specified <paramref name="publicKeyCertificate"/> and return detailed report without throwing exceptions.
    /// </summary>
    /// <param name="publicKeyCertificate">Leaf (entity) certificate to validate against.</param>
    /// <param name="options"><see cref="ValidationOptions"/></param>
    /// <param name="validationResult"><see cref="ValidationResult"/> is outputted.</param>
    /// <param name="verificationResult">Detailed <see cref="VerificationResult"/> is outputted.</param>
    /// <returns>True - verification completed without an error; otherwise, false.</returns>
    public bool TryVerify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
    {
        return this.TryVerifyInternal(publicKeyCertificate, options, out validationResult, out verificationResult);
    }

    private bool TryVerifyInternal(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
    {
        bool success;
        // This must be assigned before the try block, because the out parameter has to be
        // definitely assigned on the catch path as well.
        validationResult = null;

        try
        {
            // A null certificate selects the overload that verifies against the signer context
            // alone. A non-null certificate is passed through to the engine.
            bool verified = publicKeyCertificate != null ? this.Verify(publicKeyCertificate, options, out validationResult) : this.Verify(options, out validationResult);
            // TryVerify reports true whenever verification ran to completion, even if the
            // signature did not verify. The verified/failed outcome is carried only by
            // verificationResult.
            verificationResult = verified ? VerificationResult.Success() : VerificationResult.Failed(@"Signature validation failed. See validationResult for details.");
            success = true;
        }
        catch (Exception ex)
        {
            verificationResult = VerificationResult.Error(string.Empty, ex);
            success = false;
        }

        return success;
    }

    private void ValidateDocument()
    {
        ITransformer2 pdfFileSanitizer;
        // The signing engine must be a FontMapState here, or the cast throws InvalidCastException.
        // The per-document option decides whether the content sanitizer is used.
        if (((FontMapState)this.signingEngine).GetDocument().GetValidateFontsOptions().EnableSignatureSanitization)
        {
            pdfFileSanitizer = new ContentSanitizer(this.signingEngine);
        }
        else
        {
            pdfFileSanitizer = new NullSanitizer();
        }

        this.ValidateWithSanitizer(pdfFileSanitizer, this.myPdfFileMend);
    }

    private void ValidateWithSanitizer(ITransformer2 pdfSanitizer, INamedNodeCollection pdfFileMend)
    {
        SanitizationResult validationResult = pdfSanitizer.Validate(pdfFileMend);
        // Any result not marked as sanitized aborts verification. The exception names the field
        // and carries the sanitizer's message.
        if (!validationResult.IsSanitized)
            throw new Sanitization.SanitizationException($"The document cannot be parsed to verify the signature '{this.GetFieldName()}'. {validationResult.Message}");
    }

    internal void SignDocument(string outputFile, Stream inputStream, string byteRange)
    {
        // Any subclass other than ExternalSignature gives null here and takes the stream-based
        // path.
        ExternalSignature externalSignature = this as ExternalSignature;

        // The signing properties are read at this point, so they must be set before SignDocument
        // is called. The certificate entry list is passed as the same list object.
        SignOperation signature = new SignOperation(this.Authority, this.Date,
            this.Location, this.Reason, this.ContactInfo, this.GetCertificateEntries(), this.TimestampSettings, this.ocspSettings, this.UseLtv, this.CustomSignHash);

        signature.SetDefaultSignatureLength(this.DefaultSignatureLength);

        signature.SetAvoidEstimatingSignatureLength(this.AvoidEstimatingSignatureLength);

        // The ExternalSignature path signs with that instance's Certificate and does not pass
        // inputStream or byteRange to the engine.
        if (externalSignature != null)
        {
            this.signingEngine.SignWithCertificate(outputFile, this.signerContext, signature, externalSignature.Certificate);
        }
        else
        {
            this.signingEngine.Sign(outputFile, this.signerContext, signature, inputStream, byteRange);
        }
    }

    internal void ApplyFieldName()
    {
        // The engine is expected to be a FontMapState here. With any other engine sigHelper is
        // null.
        FontMapState sigHelper = this.signingEngine as FontMapState;
        sigHelper.MendSignatureData(this.GetFieldName());
    }

    /// <summary>
    /// No document and no Fields entry both return false rather than throwing. The Verify methods
    /// turn false into an ArgumentException naming the field.
    /// </summary>
    private bool ExtractSignatureDictionary(out IPdfArray signatureDictionary)
    {
        signatureDictionary = null;

        if (this.myPdfFileMend == null)
        {
            return false;
        }

        if (!this.myPdfFileMend.Contains("Fields"))
        {
            return false;
        }

        if (!this.myPdfFileMend["Fields"].IsEmpty())
        {
            return false;
        }

        signatureDictionary = this.myPdfFileMend["Fields"].GetMetadata();
        return true;
    }
    
    /// <summary>
    /// Gets or sets a value indicating whether to show the properties in document signature.
    /// </summary>
    /// <value>
    ///   <c>true</c> if show the properties in document signature; otherwise, <c>false</c>.
    /// </value>
    public bool ShowProperties { get { return showProperties; } set { showProperties = value; } }
}

/// <summary>
/// Represents a signature custom appearance.
/// </summary>
public sealed class SignatureCustomAppearance
{
    private string fontFamilyName = "Arial";

    private double fontSize = 10;

    private Color foregroundColor = AngleHelper.DefaultForegroundColor;

    private Color backgroundColor = AngleHelper.DefaultBackgroundColor;

    private bool showContactInfo = true;

    private bool showReason = true;

    private bool showLocation = true;

    private string contactInfoLabel = "Contact Info";

    private string reasonLabel = "Reason";

    private string locationLabel = "Location";

    private string digitalSignedLabel = "Digitally signed by";

    private bool useDigitalSubjectFormat;

    /// <summary>
    /// This is the default element order. DigitalSubjectFormat returns and stores this array
    /// itself, so edits by a caller change the appearance.
    /// </summary>
    private SubjectNameElements[] digitalSubjectFormat = new SubjectNameElements[] { SubjectNameElements.CN, SubjectNameElements.O, SubjectNameElements.L, SubjectNameElements.OU, SubjectNameElements.S, SubjectNameElements.C };

    private string dateSignedAtLabel = "Date";

    private Rotation rotation;

    private bool isForegroundImage;

    private string dateTimeLocalFormat = "yyyy.MM.dd";
    /// <summary>
    /// The quoted 'T' and 'Z' are emitted as literal text. The Z does not convert the value to UTC,
    /// so the caller must supply a UTC date for it to be accurate.
    /// </summary>
    private string dateTimeFormat = "yyyy.MM.dd'T'HH:mm:ss'Z'";

    /// <summary>
    /// The invariant culture keeps the formatted dates independent of the machine's locale unless a
    /// caller sets another culture.
    /// </summary>
    private System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.InvariantCulture;

    /// <summary>
    /// Initializes a new instance of the <see cref="SignatureCustomAppearance"/> class.
    /// </summary>
    public SignatureCustomAppearance()
    {
    }

    /// <summary>
    /// Gets or sets a value indicating whether this is foreground image. Use it in PKCS7SigningOptions.
    /// </summary>
    ///  <value>
    ///   <c>true</c> if foreground image; otherwise, <c>false</c>.
    /// </value>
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

    /// <summary>
    /// Gets or sets the name of the font's family.
    /// </summary>
    /// <value>The name of the font's family.</value>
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

    /// <summary>
    /// Gets or sets the font size.
    /// </summary>
    /// <value>The font size.</value>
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

    /// <summary>
    /// Gets or sets the foreground color.
    /// </summary>
    /// <value>The foreground color.</value>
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

    /// <summary>
    /// Gets or sets the background color.
    /// </summary>
    /// <value>The background color.</value>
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

    /// <summary>
    /// Gets or sets a value indicating whether to show contact info.
    /// </summary>
    /// <value><c>true</c> if show contact info; otherwise, <c>false</c>.</value>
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

    /// <summary>
    /// Gets or sets a value indicating whether to show reason.
    /// </summary>
    /// <value><c>true</c> if show reason; otherwise, <c>false</c>.</value>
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

    /// <summary>
    /// Gets or sets a value indicating whether to show location.
    /// </summary>
    /// <value><c>true</c> if show location; otherwise, <c>false</c>.</value>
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

    /// <summary>
    /// Gets or sets the contact info label.
    /// </summary>
    /// <value>The contact info label.</value>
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

    /// <summary>
    /// Gets or sets the reason label.
    /// </summary>
    /// <value>The reason label.</value>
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

    /// <summary>
    /// Gets or sets the location label.
    /// </summary>
    /// <value>The location label.</value>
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

    /// <summary>
    /// Gets or sets the digital signed label.
    /// </summary>
    /// <value>The digital signed label.</value>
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

    /// <summary>
    /// Gets or sets a value indicating whether to use digital subject format.
    /// </summary>
    /// <value><c>true</c> if use digital subject format; otherwise, <c>false</c>.</value>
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

    /// <summary>
    /// Gets or sets the digital subject format. Use it along with UseDigitalSubjectFormat property.
    /// </summary>
    /// <value>The digital subject format.</value>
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

    /// <summary>
    /// Gets or sets the date signed at label.
    /// </summary>
    /// <value>The date signed at label.</value>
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

    /// <summary>
    /// Gets or sets the date time local format.
    /// </summary>
    /// <value>The date time local format.</value>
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

    /// <summary>
    /// Gets or sets the date time format.
    /// </summary>
    /// <value>The date time format.</value>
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

    /// <summary>
    /// Gets or sets the culture.
    /// </summary>
    /// <value>The culture.</value>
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

    /// <summary>
    /// Gets or sets the rotation.
    /// </summary>
    /// <value>The rotation.</value>
    public Rotation Rotation
    {
        get
        {
            return this.rotation;
        }

        set
        {
            this.rotation = value;
        }
    }
}
