using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Security;

namespace DraneZo.Forms
{
	/// <summary>
	/// A signature represents data that can be used to validate the integrity of a section of a PDF document as well
	/// as proof of the document’s authenticity.
	/// </summary>
	public abstract class Signature
	{
		private string authority;
		private System.DateTime dateField;
		private string location;
		private string reason;
		private string contactInfo;
		private bool isPfxOwner;
		internal Stream pfxInput;
		internal string password;
		internal Stream outputStream;
		internal IPdfDocument document;
		internal ISignatureSettings signatureData;
		internal int[] byteRange;
		private INodeList fieldCollection;
		private IList<SignatureEntry> certificates;
		private SignState signState;
		private readonly PdfDictionary fieldDictionary;
		private bool avoidEstimatingSignatureLength;
		private int defaultSignatureLength;

		internal Signature(Stream pdfOutput)
			: this()
		{
			this.outputStream = pdfOutput;
		}

		internal Signature(PdfDictionary fieldDictionary, IPdfDocument document)
			: this()
		{
			this.fieldDictionary = fieldDictionary;
			this.document = document;
			// signatureData exists only for instances built from a field dictionary.
			// GetSignatureAlgorithmInfo and signing depend on it.
			this.signatureData = SignatureFactory.Create(fieldDictionary);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Signature"/> class.
		/// </summary>
		public Signature()
		{
			// Every other constructor chains here through this(), so all instances start with a
			// length of 3000 and estimation enabled.
			DefaultSignatureLength = 3000;
			AvoidEstimatingSignatureLength = false;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Signature" /> class.
		/// </summary>
		/// <param name="pfx">Path to certificate (.pfx)</param>
		/// <param name="password">Password</param>
		public Signature(string pfx, string password)
			: this()
		{
			// Reads the file into memory at once, so no file handle stays open. A bad path throws
			// at construction.
			pfxInput = new MemoryStream(File.ReadAllBytes(pfx));
			// Only this constructor sets isPfxOwner, because the stream is opened here rather than
			// handed in by the caller.
			isPfxOwner = true;
			this.password = password;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="Signature" /> class.
		/// </summary>
		/// <param name="pfx">The PFX input stream.</param>
		/// <param name="password">The password.</param>
		public Signature(Stream pfx, string password)
			: this()
		{
			pfxInput = pfx;

			// Only a seekable stream is rewound. A non-seekable one is read from wherever its
			// position already is.
			if (pfxInput.CanSeek)
			{
				pfxInput.Seek(0, SeekOrigin.Begin);
			}

			this.password = password;
		}

		/// <summary>
		/// Properties are shown unless turned off.
		/// </summary>
		private bool showProperties = true;

		/// <summary>
		/// Gets or sets whether to show Properties or not.
		/// </summary>
		public bool ShowProperties
		{
			get => showProperties;
			set => showProperties = value;
		}

		/// <summary>
		/// Gets or sets the appearance settings used by this signature. Null means default will be drawn.
		/// </summary>
		public SignatureCustomAppearance CustomAppearance { get; set; }

		/// <summary>
		/// Gets or sets the authority of signature
		/// </summary>
		public string Authority
		{
			get => authority;
			set => authority = value;
		}

		/// <summary>
		/// Gets or sets the date of the signing
		/// </summary>
		public System.DateTime Date
		{
			get => dateField;
			set => dateField = value;
		}

		/// <summary>
		/// Gets or sets the location of signing
		/// </summary>
		public string Location
		{
			get => location;
			set => location = value;
		}

		/// <summary>
		/// Gets or sets the reason of signature
		/// </summary>
		public string Reason
		{
			get => reason;
			set => reason = value;
		}

		/// <summary>
		/// Gets or sets the contact info.
		/// </summary>
		public string ContactInfo
		{
			get => contactInfo;

			set => contactInfo = value;
		}


		/// <summary>
		/// Null until SetFieldName is called. It is used in the verification and sanitization error
		/// messages.
		/// </summary>
		private string signatureName;

		internal string GetFieldName()
		{
			return signatureName;
		}

		internal void SetFieldName(string value)
		{
			signatureName = value;
		}

		/// <summary>
		/// Byte indexes hashed in the signature. Document.Save must be called before calling this, otherwise this method will return null.
		/// </summary>
		public int[] ByteRange => byteRange;

		private TimestampSettings tss;

		/// <summary>
		/// Gets or sets timestamp settings.
		/// </summary>
		public TimestampSettings TimestampSettings
		{
			get => tss;
			set => tss = value;
		}



		private OcspSettings ocsp;

		/// <summary>
		/// Gets or sets the OCSP settings.
		/// </summary>
		public OcspSettings OcspSettings
		{
			get => ocsp;
			set => ocsp = value;
		}

		private bool useLtv;
		/// <summary>
		/// Gets or sets a value indicating whether to add revocation info. Default value is 'false'.
		/// </summary>
		public bool UseLtv
		{
			get => useLtv;
			set => useLtv = value;
		}

		internal Stream GetContentStream()
		{
			return outputStream;
		}

		internal void SetContentStream(Stream value)
		{
			outputStream = value;
		}

		internal Stream GetFileStream()
		{
			return pfxInput;

		}

		internal ISignatureSettings GetSignatureData()
		{
			return signatureData;
		}

		internal INodeList GetFieldCollection()
		{
			return fieldCollection;
		}

		internal void SetFieldCollection(INodeList value)
		{
			// A null value clears the certificate list. A non-null value appends to any existing
			// list, so repeated calls accumulate entries.
			if (value != null)
			{
				if (certificates == null)
				{
					certificates = new List<SignatureEntry>();
				}

				// Each item is cast to IStyleContext2, and a different item type throws
				// InvalidCastException. Items without a canvas dictionary, or whose entry cannot
				// be built, are skipped.
				foreach (IStyleContext2 item in value)
				{
					PdfDictionary dictionary = item.GetCanvas();
					if (dictionary == null)
					{
						continue;
					}

					SignatureEntry entry = SignatureEntry.FromDictionary(dictionary);
					if (entry != null)
					{
						certificates.Add(entry);
					}
				}
			}
			else
			{
				certificates = null;
			}

			// The collection is stored even when no certificate entry was added.
			fieldCollection = value;
		}

		internal IList<SignatureEntry> GetCertificates()
		{
			return certificates;
		}

		internal void SetCertificates(IList<SignatureEntry> value)
		{
			certificates = value;
		}

		internal SignState GetSignState()
		{
			return signState;
		}

		internal void SetSignState(SignState value)
		{
			signState = value;
		}

		/// <summary>
		/// Gets or sets a value indicating whether to avoid estimating signature length. Default value is 'false'.
		/// </summary>
		public bool AvoidEstimatingSignatureLength
		{
			get => avoidEstimatingSignatureLength;
			set => avoidEstimatingSignatureLength = value;
		}

		/// <summary>
		/// Gets or sets the default signature length.
		/// </summary>
		public int DefaultSignatureLength
		{
			get => defaultSignatureLength;
			set => defaultSignatureLength = value;
		}

		/// <summary>
		/// Sign hash
		/// </summary>
		public SignHash CustomSignHash { get; set; }

		/// <summary>
		/// Gets the signature algorithm
		/// </summary>
		public DraneZo.Security.SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
		{
			// Requires signatureData, which only the field-dictionary constructor sets.
			return signatureData.GetSignatureAlgorithmInfo();
		}

		/// <summary>
		/// Verify signature
		/// </summary>
		/// <returns>Result of verification</returns>
		public bool Verify()
		{
            // Uses default validation options and discards the validation result.
            return Verify(new ValidationOptions(), out _);
        }


        /// <summary>
        /// Verify signature
        /// </summary>
        /// <param name="options">Validation options</param>
        /// <param name="validationResult">OCSP responses and related certificates</param>
        /// <returns>Result of verification</returns>
        public bool Verify(ValidationOptions options, out ValidationResult validationResult)
        {
            // Only an instance built by the field-dictionary constructor can verify here. The
            // public and stream constructors leave fieldDictionary null, so this overload throws
            // ArgumentException for them.
            if (fieldDictionary == null)
            {
                throw new ArgumentException("You cannot verify signature here if document is null. Use SignatureAPI instead.");
            }

            // Sanitization runs before the signature dictionary is read. A field that fails it
            // throws SanitizationException and never reaches document validation.
            SanitizeSignature();

            INodeList sigDict;
            if (TryGetSignatureDictionary(out sigDict))
            {
                return document.Validate(signatureData, sigDict, options, out validationResult);
            }
            throw new ArgumentException(string.Format("Signature Dictionary not found for {0}.", GetFieldName()));
        }


        /// <summary>
        /// Verify signature
        /// </summary>
        /// <param name="publicKeyCertificate">Public key certificate</param>
        /// <param name="options">Validation options</param>
        /// <param name="validationResult">OCSP responses and related certificates</param>
        /// <returns>Result of verification</returns>
        public bool Verify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            if (fieldDictionary == null)
            {
                throw new ArgumentException("You cannot verify signature here if document is null. Use SignatureAPI instead.");
            }

            SanitizeSignature();

            INodeList sigDict;
            if (TryGetSignatureDictionary(out sigDict))
            {
                // Same sequence as the overload above, except publicKeyCertificate is passed to
                // Validate.
                return document.Validate(signatureData, publicKeyCertificate, sigDict, options, out validationResult);
            }
            throw new ArgumentException(string.Format("Signature Dictionary not found for {0}.", GetFieldName()));
        }

        private void SanitizeSignature()
        {
            IConverter javascriptSanitizer;
            // The license flag only picks the converter, so the SanitizeSignatureData call below
            // is the same either way. The explicit cast requires document to be a SanitizationHost
            // and throws InvalidCastException otherwise.
            if (((SanitizationHost)document).GetLicenseUtility().GetLicenseFlags().EnableSignatureSanitization)
            {
                javascriptSanitizer = new ActiveSanitizer(document);
            }
            else
            {
                javascriptSanitizer = new PassthroughSanitizer();
            }

            SanitizeSignatureData(javascriptSanitizer, fieldDictionary);
        }


        /// <summary>
        /// Sanitize signature in document.
        /// </summary>
        private void SanitizeSignatureData(IConverter javascriptSanitizer, PdfDictionary signatureField)
        {
			ConvertedValue result = javascriptSanitizer.Convert(signatureField);
            // Any unsuccessful conversion stops verification. The message carries the field name
            // and result.Reason.
            if (!result.IsSuccessed)
            {
                throw new DraneZo.Sanitization.SanitizationException(string.Format("Not completed sanitization signature data with name {0} because document contains javascript. Downloads type: {1}", this.GetFieldName(), result.Reason));
			}
		}

		internal void SignDocument(string fileName, Stream contentsStream, string password)
		{
			// The as-cast yields null for every other Signature type, which sends signing down the
			// stream-and-password path.
			ExternalSignature externalSignature = this as ExternalSignature;

			var settings = new SignatureDetails(
				Authority, Date, Location, Reason, ContactInfo, GetCertificates(),
				TimestampSettings, OcspSettings, UseLtv, CustomSignHash);
			// DefaultSignatureLength and AvoidEstimatingSignatureLength are read when this method
			// runs. Changing them afterwards does not affect this signing.
			settings.SetEstimatedSignatureLength(DefaultSignatureLength);
			settings.SetAvoidEstimatingSignatureLength(AvoidEstimatingSignatureLength);

            if (externalSignature != null)
			{
				// An external signature signs with its own Certificate, so contentsStream and
				// password are not passed.
				document.Sign(fileName, signatureData, settings, externalSignature.Certificate);
			}
			else
			{
				document.Sign(fileName, signatureData, settings, contentsStream, password);
			}
		}

		internal void RegisterFieldName()
		{
			SanitizationHost host = document as SanitizationHost;
			// Records whatever name is currently set, so SetFieldName should run first; otherwise
			// null is recorded.
			host.AddSignaturesImportState(GetFieldName());
		}

		private bool TryGetSignatureDictionary(out INodeList signatureDictionary)
		{
			signatureDictionary = null;
			if (fieldDictionary == null)
			{
				return false;
			}

			// The same key is looked up three times: it must exist and its entry must report
			// IsFocused before it is turned into a node list. Any failed check leaves the out
			// value null and returns false, and Verify then throws ArgumentException naming the
			// field.
			if (!fieldDictionary.ContainsKey(StringTable.GetString(-292784527)))
			{
				return false;
			}

			if (!fieldDictionary[StringTable.GetString(-292784527)].IsFocused())
			{
				return false;
			}

			signatureDictionary = fieldDictionary[StringTable.GetString(-292784527)].ToNodeList();
			return true;
		}
	}

	/// <summary>
	/// Represents signature custom appearance settings.
	/// </summary>
	public sealed class SignatureCustomAppearance
	{
		private Rotation rotation;
		private bool useDigitalSubjectFormat;
		private bool isForegroundImage;

		/// <summary>
		/// Initializes a new instance of the <see cref="SignatureCustomAppearance"/> class and
		/// sets base properties to default values.
		/// </summary>
		public SignatureCustomAppearance()
		{
			FontFamilyName = "Helvetica";
			FontSize = 10;
			ForegroundColor = ColorPalette.Black;
			BackgroundColor = ColorPalette.White;
			ShowContactInfo = true;
			ShowReason = true;
			ShowLocation = true;
			ContactInfoLabel = "Contact Info";
			ReasonLabel = "Reason";
			LocationLabel = "Location";
			DigitalSignedLabel = "Digitally signed by";
			// This default order CN, O, L, OU, S, C applies only when UseDigitalSubjectFormat is
			// true, and that flag starts false.
			DigitalSubjectFormat = new[]
			{
				SubjectNameElements.CN, SubjectNameElements.O, SubjectNameElements.L,
				SubjectNameElements.OU, SubjectNameElements.S, SubjectNameElements.C
			};
			DateSignedAtLabel = "Date Signed at";
			// The local format puts the year first with dots. DateTimeFormat below puts the month
			// first with slashes, and both end with the zzz offset.
			DateTimeLocalFormat = "yyyy.MM.dd HH:mm:ss zzz";
			DateTimeFormat = "MM/dd/yyyy HH:mm:ss zzz";
			// With the invariant culture, the "/" and ":" in the date formats print as those
			// characters on any machine. A culture-specific date separator would otherwise replace
			// "/".
			Culture = CultureInfo.InvariantCulture;
		}

		/// <summary>
		/// Gets or sets a value indicating whether this <see cref="SignatureCustomAppearance"/> is foreground image or
		/// background image.
		/// </summary>
		/// <value>
		/// <c>true</c> if foreground image; otherwise, <c>false</c>.
		/// </value>
		/// <see cref="BackgroundColor"/>
		/// <see cref="ForegroundColor"/>
		public bool IsForegroundImage
		{
			get => isForegroundImage;
			set => isForegroundImage = value;
		}

		/// <summary>
		/// Gets or sets the name of the font family. Common Font available: 
		/// CourierBold, Courier, Helvetica, HelveticaBold, SymboLS, TimesBold, TimesNewRoman, and ZapfDingbats.
		/// </summary>
		/// <value>
		/// The name of the font family.
		/// </value>
		/// <see cref="FontSize"/>
		public string FontFamilyName { get; set; }

		/// <summary>
		/// Gets or sets the size of the font.
		/// </summary>
		/// <value>
		/// The size of the font.
		/// </value>
		/// <see cref="FontFamilyName"/>
		public double FontSize { get; set; }

		/// <summary>
		/// Gets or sets the color of the font.
		/// </summary>
		/// <value>
		/// The color of the font.
		/// </value>
		/// <see cref="FontSize"/>
		public Color ForegroundColor { get; set; }

		/// <summary>
		/// Gets or sets the color of the background behind the text.
		/// </summary>
		/// <value>
		/// The color of the background.
		/// </value>
		public Color BackgroundColor { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to show the Contact Info.
		/// </summary>
		/// <value>
		/// <c>true</c> if show contact information; otherwise, <c>false</c>.
		/// </value>
		/// <see cref="ContactInfoLabel"/>
		public bool ShowContactInfo { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to show the <see cref="Signature.Reason"/>.
		/// </summary>
		/// <value>
		/// <c>true</c> if reason should be shown; otherwise, <c>false</c>.
		/// </value>
		/// <see cref="ReasonLabel"/>
		public bool ShowReason { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to show the location.
		/// </summary>
		/// <value>
		/// <c>true</c> if show location; otherwise, <c>false</c>.
		/// </value>
		/// <see cref="Signature.Location"/>
		public bool ShowLocation { get; set; }

		/// <summary>
		/// Gets or sets the contact information label.
		/// </summary>
		/// <value>
		/// The contact information label.
		/// </value>
		/// <see cref="Signature.ContactInfo"/>
		public string ContactInfoLabel { get; set; }

		/// <summary>
		/// Gets or sets the reason label.
		/// </summary>
		/// <value>
		/// The reason label.
		/// </value>
		/// <see cref="Signature.Reason"/>
		public string ReasonLabel { get; set; }

		/// <summary>
		/// Gets or sets the location label.
		/// </summary>
		/// <value>
		/// The location label.
		/// </value>
		/// <see cref="Signature.Location"/>
		public string LocationLabel { get; set; }

		/// <summary>
		/// Gets or sets the digitally signed label.
		/// </summary>
		/// <value>
		/// The digitally signed label.
		/// </value>
		public string DigitalSignedLabel { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether to use the <see cref="DigitalSubjectFormat" />.
		/// </summary>
		/// <value>
		/// <c>true</c> to use <see cref="DigitalSubjectFormat" />; otherwise, <c>false</c>.
		/// </value>
		/// <see cref="DigitalSubjectFormat"/>
		public bool UseDigitalSubjectFormat
		{
			get => useDigitalSubjectFormat;
			set => useDigitalSubjectFormat = value;
		}

		/// <summary>
		/// Gets or sets digital subject format of certificate to be shown in signature, if <see cref="UseDigitalSubjectFormat" />
		/// is true.
		/// </summary>
		/// <value>
		/// The digital subject format.
		/// </value>
		/// <see cref="SubjectNameElements"/>
		public SubjectNameElements[] DigitalSubjectFormat { get; set; }

		/// <summary>
		/// Gets or sets the <c>date signed at</c> label.
		/// </summary>
		/// <value>
		/// The date signed label.
		/// </value>
		public string DateSignedAtLabel { get; set; }

		/// <summary>
		/// Gets or sets the date time local format.
		/// <remarks>
		/// yyyy	four-digit year
		/// MM		two-digit month
		/// dd		two-digit day
		/// HH		hour, using a 24 – hour clock
		/// mm		two-digit minute
		/// ss		two-digit second
		/// zzz		time zone
		/// </remarks>
		/// </summary>
		/// <value>
		/// The date time local format.
		/// </value>
		public string DateTimeLocalFormat { get; set; }

		/// <summary>
		/// Gets or sets the date time format.
		/// </summary>
		/// <value>
		/// The date time format.
		/// </value>
		/// <see cref="DateTimeLocalFormat"/>
		public string DateTimeFormat { get; set; }

		/// <summary>
		/// Gets or sets the culture info.
		/// </summary>
		/// <value>
		/// The culture info.
		/// </value>
		public CultureInfo Culture {get; set; }

		/// <summary>
		/// Gets or sets the rotation.
		/// </summary>
		/// <value>
		/// The rotation.
		/// </value>
		public Rotation Rotation
		{
			get => rotation;
			set => rotation = value;
		}
	}
}
