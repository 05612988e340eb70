using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Sanitization;
using DraneZo.Security;

namespace DraneZo.Forms
{
	/// <summary>A signature class.</summary>
	public abstract class Signature
	{
		private string authority;
		private System.DateTime date;
		private string location;
		private string reason;
		private string contactInfo;
		private bool ownsPfxStream;
		internal System.IO.Stream pfxStream;
		internal string pfxPassword;
		private bool showProperties = true;
		internal System.IO.Stream documentStream;
		internal IPdfDocument signatureHandler;
		internal ISignatureOptions signatureProvider;
		private string signatureFieldName;
		internal int[] byteRange;
		private TimestampSettings timestampSettings;
		private OcspSettings ocspSettings;
		private IItemList3 fieldCollection;
		private System.Collections.Generic.IList<SignatureItem> signedDataInfos;
		private SignatureCache signatureCache;
		private readonly INamedObjectCollection signatureObjects;
		private bool useLtv;
		private bool avoidEstimatingSignatureLength;
		private int defaultSignatureLength;

		/// <summary>Construct a new signature object.</summary>
		internal Signature(System.IO.Stream stream)
			: this()
		{
			this.documentStream = stream;
		}

		/// <summary>Construct a new signature object.</summary>
		internal Signature(INamedObjectCollection objects, IPdfDocument document)
			: this()
		{
			this.signatureObjects = objects;
			this.signatureHandler = document;
			this.signatureProvider = SignatureProviderFactory.hbwt(objects);
		}

		/// <summary>Constructs a new signature object.</summary>
		public Signature()
		{
			DefaultSignatureLength = 3000;
			AvoidEstimatingSignatureLength = false;
		}

		/// <summary>Constructs a new signature object.</summary>
		/// <param name="pfx">PFX file.</param>
		/// <param name="password">Password.</param>
		public Signature(string pfx, string password)
			: this()
		{
			this.pfxStream = new MemoryStream(File.ReadAllBytes(pfx), false);
			this.ownsPfxStream = true;
			this.pfxPassword = password;
		}

		/// <summary>Constructs a new signature object.</summary>
		/// <param name="pfx">PFX file.</param>
		/// <param name="password">Password.</param>
		public Signature(System.IO.Stream pfx, string password)
			: this()
		{
			this.pfxStream = pfx;
			if (this.pfxStream.CanSeek)
			{
				this.pfxStream.Seek(0, System.IO.SeekOrigin.Begin);
			}

			this.pfxPassword = password;
		}

		/// <summary>Gets the signature field name.</summary>
		/// <returns>The signature field name.</returns>
		internal string GetSignatureFieldName()
		{
			return this.signatureFieldName;
		}

		/// <summary>Sets the signature field name.</summary>
		/// <param name="value">The signature field name.</param>
		internal void SetSignatureFieldName(string value)
		{
			this.signatureFieldName = value;
		}

		/// <summary>Gets or sets custom signature appearance</summary>
		public SignatureCustomAppearance CustomAppearance { get; set; }

		///<summary>Gets or sets the authority.</summary>
		///<value>The authority.</value>
		public string Authority
		{
			get { return authority; }
			set { authority = value; }
		}

		/// <summary>Gets or sets the date.</summary>
		/// <value>The date.</value>
		public System.DateTime Date
		{
			get { return date; }
			set { date = value; }
		}

		/// <summary>Gets or sets the location.</summary>
		/// <value>The location.</value>
		public string Location
		{
			get { return location; }
			set { location = value; }
		}

		/// <summary>Gets or sets the reason.</summary>
		/// <value>The reason.</value>
		public string Reason
		{
			get { return reason; }
			set { reason = value; }
		}

		/// <summary>Gets or sets the contact information.</summary>
		/// <value>The contact information.</value>
		public string ContactInfo
		{
			get { return contactInfo; }
			set { contactInfo = value; }
		}

		/// <summary>Gets the byte range.</summary>
		/// <value>The byte range.</value>
		public int[] ByteRange { get { return byteRange; } }

		/// <summary>
		/// Gets or sets the settings for timestamp that is used for visual signature.
		/// </summary>
		public TimestampSettings TimestampSettings
		{
			get { return timestampSettings; }
			set { timestampSettings = value; }
		}

		/// <summary>
		/// Gets or sets settings for OCSP response fetching.
		/// </summary>
		public OcspSettings OcspSettings
		{
			get { return ocspSettings; }
			set { ocspSettings = value; }
		}

		/// <summary>
		/// Gets or sets whether to use LTV functionality (determines and stores revocation information fetched for signing).
		/// </summary>
		public bool UseLtv
		{
			get { return useLtv; }
			set { useLtv = value; }
		}

		/// <summary>Gets the PDF input stream.</summary>
		/// <value>The PDF input stream.</value>
		internal System.IO.Stream GetDocumentStream()
		{
			return this.documentStream;
		}

		/// <summary>Sets the PDF input stream.</summary>
		/// <param name="value">The PDF input stream.</param>
		internal void SetDocumentStream(System.IO.Stream value)
		{
			this.documentStream = value;
		}

		/// <summary>PFX input stream.</summary>
		/// <value>The PFX input stream.</value>
		internal System.IO.Stream GetPfxStream()
		{
			return this.pfxStream;
		}

		/// <summary>Gets the signature provider.</summary>
		/// <value>The signature provider.</value>
		internal ISignatureOptions GetSignatureProvider()
		{
			return this.signatureProvider;
		}

		/// <summary>Gets the signature field.</summary>
		/// <value>The signature field.</value>
		internal IItemList3 GetFieldCollection()
		{
			return this.fieldCollection;
		}

		/// <summary>Sets the signature field.</summary>
		/// <param name="value">The signature field.</param>
		internal void SetFieldCollection(IItemList3 value)
		{
			if (value != null)
			{
				if (signedDataInfos == null)
				{
					signedDataInfos = new List<SignatureItem>();
				}

				foreach (IDocumentObject item in value)
				{
					INamedObjectCollection form = item.__nce988007bbac7410c647fb11();
					if (form == null)
					{
						continue;
					}

					SignatureItem appearance = SignatureItem.ahqp(form);
					if (appearance != null)
					{
						signedDataInfos.Add(appearance);
					}
				}
			}
			else
			{
				signedDataInfos = null;
			}

			this.fieldCollection = value;
		}

		/// <summary>Gets the signature items built for the field widgets.</summary>
		internal System.Collections.Generic.IList<SignatureItem> GetSignedDataInfos()
		{
			return this.signedDataInfos;
		}

		/// <summary>Sets the signature items built for the field widgets.</summary>
		internal void SetSignedDataInfos(System.Collections.Generic.IList<SignatureItem> value)
		{
			this.signedDataInfos = value;
		}

		/// <summary>Gets the signature cache.</summary>
		internal SignatureCache GetSignatureCache()
		{
			return this.signatureCache;
		}

		/// <summary>Sets the signature cache.</summary>
		internal void SetSignatureCache(SignatureCache value)
		{
			this.signatureCache = value;
		}

		/// <summary>Gets or sets a value indicating whether 'avoid estimating signature length'</summary>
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

		/// <summary>Gets or sets the default length for the signature.</summary>
		/// <value>The length of the default signature.</value>
		public int DefaultSignatureLength
		{
			get
			{
				return this.defaultSignatureLength;
			}
			set
			{
				this.defaultSignatureLength = value;
			}
		}

		/// <summary>
		/// Gets or sets custom hash (for advanced users with specific needs)
		/// </summary>
		public SignHash CustomSignHash { get; set; }

		/// <summary>
		/// Returns SignatureAlgorithmInfo object, which contains access to signature algorithm information and its parameters, if this information is known
		/// </summary>
		public SignatureAlgorithmInfo GetSignatureAlgorithmInfo()
		{
			return signatureProvider.GetAlgorithmInfo();
		}

		/// <summary>
		/// Verifies signature content
		/// </summary>
		/// <returns>Returns true if sign content sane; otherwise, false</returns>
		public bool Verify()
		{
			return Verify(new ValidationOptions(), out ValidationResult validationResult);
		}

		/// <summary>
		/// Verifies signature content
		/// </summary>
		/// <param name="options">Validation options</param>
		/// <param name="validationResult">Certificate chain validation result information</param>
		/// <returns>Returns true if sign content sane; otherwise, false</returns>
		public bool Verify(ValidationOptions options, out ValidationResult validationResult)
		{
			if (signatureObjects == null)
			{
				throw new System.ArgumentException("doc argument has to be non null for this method!");
			}

			SanitizeSignatureField();

			IItemList3 signatureField;
			if (TryGetSignatureField(out signatureField))
			{
				return this.signatureHandler.Validate(this.signatureProvider, signatureField, options, out validationResult);
			}

			throw new ArgumentException(string.Format("Field {0} is not a signature field!", this.GetSignatureFieldName()));
		}

		/// <summary>
		/// Verifies signature content using provided public key certificate
		/// </summary>
		/// <param name="publicKeyCertificate">The certificate which public key will be used to verify signature</param>
		/// <param name="options">Validation options</param>
		/// <param name="validationResult">Certificate chain validation result information</param>
		/// <returns>Returns true if sign content sane; otherwise, false</returns>
		public bool Verify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
		{
			if (signatureObjects == null)
			{
				throw new System.ArgumentException("doc argument has to be non null for this method!");
			}

			SanitizeSignatureField();

			IItemList3 signatureField;
			if (TryGetSignatureField(out signatureField))
			{
				return this.signatureHandler.Validate(this.signatureProvider, publicKeyCertificate, signatureField, options, out validationResult);
			}

			throw new System.ArgumentException(string.Format("Field {0} is not a signature field!", this.GetSignatureFieldName()));
		}

		/// <summary>
		/// Tries to verify signature content
		/// </summary>
		/// <param name="verificationResult">Detailed verification result</param>
		/// <returns>Returns true if sign content sane; otherwise, false</returns>
		public bool TryVerify(out VerificationResult verificationResult)
		{
			X509Certificate2 publicKeyCertificate = null;
			ValidationOptions options = new ValidationOptions();

			return TryVerifyCore(publicKeyCertificate, options, out _, out verificationResult);
		}

		/// <summary>
		/// Tries to verify signature content using provided options
		/// </summary>
		/// <param name="options">Validation options</param>
		/// <param name="validationResult">Certificate chain validation result information</param>
		/// <param name="verificationResult">Detailed verification result</param>
		/// <returns>Returns true either if sign content sane or signature integrity verified but certificate chain is invalid; otherwise, false</returns>
		public bool TryVerify(ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
		{
			X509Certificate2 publicKeyCertificate = null;
			return TryVerifyCore(publicKeyCertificate, options, out validationResult, out verificationResult);
		}

		/// <summary>
		/// Tries to verify signature content using provided public key certificate
		/// </summary>
		/// <param name="publicKeyCertificate">The certificate which public key will be used to verify signature</param>
		/// <param name="options">Validation options</param>
		/// <param name="validationResult">Certificate chain validation result information</param>
		/// <param name="verificationResult">Detailed verification result</param>
		/// <returns>Returns true either if sign content sane or signature integrity verified but certificate chain is invalid</returns>
		public bool TryVerify(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
		{
			return TryVerifyCore(publicKeyCertificate, options, out validationResult, out verificationResult);
		}

		private bool TryVerifyCore(X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
		{
			validationResult = null;

			try
			{
				if (publicKeyCertificate != null ? Verify(publicKeyCertificate, options, out validationResult) : Verify(options, out validationResult))
				{
					// verification successful
					verificationResult = VerificationResult.CreateValid();
					return true;
				}
				else
				{
					// certificate chain validation failed
					verificationResult = VerificationResult.CreateInvalid("Signer certification chain validation failed.");
					return true;
				}
			}
			catch (Exception ex)
			{
				// signature verification failed due exception
				verificationResult = VerificationResult.CreateUndefined(string.Empty, ex);
				return false;
			}
		}

		private void SanitizeSignatureField()
		{
			IResolver6 sanitizer;
			if (((PdfDocument)this.signatureHandler).ejfi().__n8dae7ff628e64ad79da75448().EnableSignatureSanitization)
			{
				sanitizer = new DocumentSanitizer(this.signatureHandler);
			}
			else
			{
				sanitizer = new NullSanitizer();
			}

			SanitizeSignatureField(sanitizer, this.signatureObjects);
		}

		private void SanitizeSignatureField(IResolver6 sanitizer, INamedObjectCollection signatureFormField)
		{
			SanitizationResult result = sanitizer.Resolve(signatureFormField);
			if (!result.ezjm)
			{
				throw new SanitizationException($"Signature field {GetSignatureFieldName()} bytes range sanitization failed! {result.ezjn}");
			}
		}

		internal void SignDocument(string dataFile, System.IO.Stream pfxStream, string pfxStreamPassword)
		{
			ExternalSignature es = this as ExternalSignature;

			ISigningOptions signParams = new ISigningOptions(Authority, Date, Location, Reason, ContactInfo, GetSignedDataInfos(), this.TimestampSettings, this.OcspSettings, UseLtv, CustomSignHash);
			signParams.cxxn(DefaultSignatureLength);
			signParams.cxxl(AvoidEstimatingSignatureLength);
			if (es != null)
			{
				signatureHandler.Sign(dataFile, this.signatureProvider, signParams, es.Certificate);
			}
			else
			{
				signatureHandler.Sign(dataFile, this.signatureProvider, signParams, pfxStream, pfxStreamPassword);
			}
		}

		internal void ApplySignatureName()
		{
			(this.signatureHandler as PdfDocument).ejff(this.GetSignatureFieldName());
		}

		private bool TryGetSignatureField(out IItemList3 signatureField)
		{
			signatureField = null;
			if (signatureObjects == null)
			{
				return false;
			}

			if (!this.signatureObjects.__n2df2806579443dbb33beeca3("sig"))
			{
				return false;
			}

			if (!signatureObjects["sig"].IsNull())
			{
				return false;
			}

			signatureField = signatureObjects["sig"].GetLayout();
			return true;
		}

		/// <summary>
		/// Gets or sets a value indicating whether the signature pane and buttons should be shown when displaying the
		/// document.
		/// </summary>
		public bool ShowProperties
		{
			get { return this.showProperties; }
			set { this.showProperties = value; }
		}
	}
}
