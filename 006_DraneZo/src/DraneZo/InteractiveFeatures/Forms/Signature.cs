using System;
using System.IO;

using PdfModel;
using SectionStreams;
using PdfSignatures;


namespace DraneZo.InteractiveFeatures.Forms
{
	/// <summary>
	/// Specifies the field signature. PDF 1.3
	/// </summary>
	public abstract class Signature
	{
		private string authority = null;
		public string Authority
		{
			get  { return authority; }
			set  { authority = value; }
		}

		private DateTime date;

		public DateTime Date
		{
			get  { return date; }
			set  { date = value; }
		}

		private string location = null;

		public string Location
		{
			get  { return location; }
			set  { location = value; }
		}

		private string reason = null;

		public string Reason
		{
			get  { return reason; }
			set  { reason = value; }
		}

		private string contact_info = null;

		public string ContactInfo
		{
			get  { return contact_info; }
			set  { contact_info = value; }
		}

		internal Stream pfxStream = null;
		private bool is_stream_need_close = false;
		internal string password = null;

		internal Stream imageStream = null;

		#region Perform Certifiacete Signing

		internal IPdfDocumentHost signatureHost = null;
		internal ISignatureHandler certificate_interface;
		internal string signatureData = null;

		public int[] ByteRange { get {return byteRange;} }
		internal int[] byteRange = null;
		#endregion

		#region Constructors

		/// <summary>
		/// Used for signatures that carry an appearance image. No certificate is set up here.
		/// </summary>
		internal Signature(Stream fileStream)
		{
			imageStream = fileStream;
		}

		/// <summary>
		/// Used when reading an existing signature. The handler is chosen from the signature
		/// dictionary.
		/// </summary>
		internal Signature(IPdfDictionary signature, IPdfDocumentHost result)
		{
			this.signatureHost = result;
			this.certificate_interface = SignatureHandlerFactory.Create(signature);
		}

		public Signature()
		{
		}

		#endregion

		#region Public methods

		/// <summary>
		/// Check if document was signed by current fields (signature).
		/// Is valid when document was encrypted by user certificate and document wasn't changed.
		/// (for signatured PKCS#1 only)
		/// </summary>
		public bool Verify()
		{
			// Requires signatureHost, which is set only by the reading constructor. Otherwise this
			// throws NullReferenceException.
			return signatureHost.Verify(signatureData);
		}
		#endregion

		#region Internal

		internal void Sign(string name, Stream private_stream, string stringThumbprint)
		{
			signatureHost.Sign(name, certificate_interface, new SignatureInfo(Authority, Date, Location, Reason, ContactInfo), private_stream, stringThumbprint);
		}

		internal void ResetContents()
		{
			(this.signatureHost as SignatureProvider).Close(signatureData);
		}

		#endregion

		private bool showProperties = true;
		public bool ShowProperties
		{
			get { return showProperties; }
			set { showProperties = value; }
		}

		#region Constructors

		/// <summary>
		/// Specifies the path and password for the PFX
		/// </summary>
		/// <param name="pfx">Path to the PFX</param>
		/// <param name="password">Password for the PFX</param>
		public Signature(string pfx, string password)
		{
			// The stream is opened here, so this object owns it and closes it in the finalizer.
			pfxStream = new MemoryStream(File.ReadAllBytes(pfx));
			is_stream_need_close = true;
			this.password = password;
		}

		/// <summary>
		/// Specifies the stream and password for the PFX
		/// </summary>
		/// <param name="pfx">PFX stream</param>
		/// <param name="password">Password for the PFX</param>
		public Signature(Stream pfx, string password)
		{
			// The caller keeps ownership of this stream and it is never closed here. A seekable
			// stream is rewound so reading starts at the beginning.
			pfxStream = pfx;
			if (pfxStream.CanSeek)
				pfxStream.Seek(0, SeekOrigin.Begin);
			this.password = password;
		}

		#endregion

		#region Descructor

		/// <summary>
		/// Closes only streams that this class opened from a path.
		/// </summary>
		~Signature()
		{
			if (pfxStream != null && is_stream_need_close)
			{
				pfxStream.Close();
			}
		}

		#endregion
	}
}
