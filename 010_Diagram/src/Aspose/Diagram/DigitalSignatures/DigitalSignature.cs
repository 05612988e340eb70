using System;
using System.Security.Cryptography.X509Certificates;
namespace Aspose.Diagram.DigitalSignatures
{
	/// <summary>
	/// Represents digital signature of password protected project.
	/// </summary>
	public class DigitalSignature
	{
		private string comments;

		private DateTime signTime;

		private byte[] image;
		private Guid id = Guid.Empty;

		private string text = string.Empty;

		private Guid providerId = Guid.Empty;
		private bool isValid = true;

		/// <summary>
		/// Supplies the certificate handed out by Certificate; the certificate field is not read by
		/// the getter.
		/// </summary>
		private CertificateWrapper signer;

		/// <summary>
		/// Kept with the password for the raw-key constructor; both stay null on the other paths.
		/// </summary>
		private byte[] rawData;

		private string password;

		private X509Certificate2 certificate;

		private XAdESType xadesType;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DigitalSignature"/> class.
		/// </summary>
		/// <param name="signer">The certificate holder.</param>
		/// <param name="comments">The comments.</param>
		/// <param name="signTime">The sign time.</param>
		/// <param name="isValid">Whether the signature is valid.</param>
		internal DigitalSignature(CertificateWrapper signer, string comments, DateTime signTime, bool isValid)
		{
			this.comments = comments;
			this.signTime = signTime;
			this.isValid = isValid;
			this.signer = signer;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DigitalSignature"/> class.
		/// </summary>
		/// <param name="certificate">The certificate.</param>
		/// <param name="comments">The comments.</param>
		/// <param name="signTime">The sign time.</param>
		public DigitalSignature(X509Certificate2 certificate, string comments, DateTime signTime)
		{
			this.certificate = certificate;
			this.comments = comments;
			this.signTime = signTime;
			// The wrapper, not the field, is what Certificate returns later.
			this.signer = new CertificateWrapper(certificate);
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DigitalSignature"/> class.
		/// </summary>
		/// <param name="rawData">The raw data.</param>
		/// <param name="password">The password.</param>
		/// <param name="comments">The comments.</param>
		/// <param name="signTime">The sign time.</param>
		public DigitalSignature(byte[] rawData, string password, string comments, DateTime signTime)
		{
			this.rawData = rawData;
			this.password = password;
			this.comments = comments;
			this.signTime = signTime;
			// Builds the signer from the key bytes and password, so no X509Certificate2 is given
			// here.
			this.signer = new CertificateSigner(rawData, password);
		}

		/// <summary>
		/// Gets or sets the certificate.
		/// </summary>
		/// <value>The certificate.</value>
		public X509Certificate2 Certificate
		{
			get
			{
				if (this.signer == null)
				{
					return null;
				}
				// Reads from the signer, which the setter replaces along with the field.
				return this.signer.GetCertificateHandle();
			}
			set
			{
				// Stores the field and rebuilds the signer from the same certificate.
				this.certificate = value;
				this.signer = new CertificateWrapper(value);
			}
		}

		/// <summary>
		/// Gets the certificate holder.
		/// </summary>
		internal CertificateWrapper GetSigner()
		{
			return this.signer;
		}

		/// <summary>
		/// Gets or sets the comments.
		/// </summary>
		/// <value>The comments.</value>
		public string Comments
		{
			get
			{
				return this.comments;
			}
			set
			{
				this.comments = value;
			}
		}

		/// <summary>
		/// Gets or sets the sign time.
		/// </summary>
		/// <value>The sign time.</value>
		public DateTime SignTime
		{
			get
			{
				return this.signTime;
			}
			set
			{
				this.signTime = value;
			}
		}

		/// <summary>
		/// Gets or sets the id.
		/// </summary>
		public Guid Id
		{
			get
			{
				return this.GetSignatureId();
			}
			set
			{
				this.SetSignatureId(value);
			}
		}

		/// <summary>
		/// Gets the id.
		/// </summary>
		internal Guid GetSignatureId()
		{
			return this.id;
		}

		/// <summary>
		/// Sets the id.
		/// </summary>
		/// <param name="id"></param>
		internal void SetSignatureId(Guid id)
		{
			this.id = id;
		}

		/// <summary>
		/// Gets or sets the text.
		/// </summary>
		public string Text
		{
			get
			{
				return this.text;
			}
			set
			{
				this.text = value;
			}
		}

		/// <summary>
		/// Gets or sets the image.
		/// </summary>
		public byte[] Image
		{
			get
			{
				return this.image;
			}
			set
			{
				this.image = value;
			}
		}

		/// <summary>
		/// Gets or sets the provider id.
		/// </summary>
		public Guid ProviderId
		{
			get
			{
				return this.GetProviderId();
			}
			set
			{
				this.SetProviderId(value);
			}
		}

		/// <summary>
		/// Gets the provider id.
		/// </summary>
		internal Guid GetProviderId()
		{
			return this.providerId;
		}

		/// <summary>
		/// Sets the provider id.
		/// </summary>
		/// <param name="id">The id.</param>
		internal void SetProviderId(Guid id)
		{
			this.providerId = id;
		}

		/// <summary>
		/// Gets the provider id number.
		/// </summary>
		internal int GetProviderCode()
		{
			if (this.providerId.Equals(Guid.Empty))
			{
				return 9;
			}
			// Builds a new Guid on every call, so a malformed table string throws here.
			if (this.providerId.Equals(new Guid(StringTable.GetString2(-231438657))))
			{
				return 29;
			}
			return 9;
		}

		/// <summary>
		/// Gets the id number.
		/// </summary>
		internal int GetSignatureKind()
		{
			if (this.id.Equals(Guid.Empty))
			{
				return 1;
			}
			return 2;
		}

		/// <summary>
		/// Gets the value indicating whether this instance is valid.
		/// </summary>
		public bool IsValid
		{
			// Read-only; only the internal constructor can make this false.
			get
			{
				return this.isValid;
			}
		}

		/// <summary>
		/// Gets or sets the type of the x ad ES.
		/// </summary>
		/// <value>The type of the x ad ES.</value>
		public XAdESType XAdESType
		{
			get
			{
				return this.xadesType;
			}
			set
			{
				this.xadesType = value;
			}
		}

		/// <summary>
		/// Sets the type of the x ad ES.
		/// </summary>
		/// <param name="xadesType">Type of the x ad ES.</param>
		internal void SetXAdESType(XAdESType xadesType)
		{
			this.xadesType = xadesType;
		}
	}
}
