/*
 * Signature subclass that uses a PKCS#1 handler. Each public constructor sets
 * certificate_interface to a new Pkcs1Handler after the base stores the image or PFX data. The
 * internal constructor keeps the handler that the base chose from the signature dictionary.
 */
using System.IO;

using PdfModel;
using SectionStreams;
using PdfSignatures;


namespace DraneZo.InteractiveFeatures.Forms
{
	/// <summary>
	/// Signature field type "PKCS#1". PDF 1.3
	/// </summary>
	public sealed class PKCS1 : Signature
	{
		#region Constructors

		public PKCS1(Stream image) : base(image) {
			this.certificate_interface = new Pkcs1Handler();
		}

		internal PKCS1(IPdfDictionary signature, IPdfDocumentHost result) : base(signature, result)
		{
		}

		public PKCS1() : base() {
			this.certificate_interface = new Pkcs1Handler();
		}

		public PKCS1(string pfx, string password) : base(pfx, password)
		{
			this.certificate_interface = new Pkcs1Handler();
		}

		public PKCS1(Stream pfx, string password) : base(pfx, password)
		{
			this.certificate_interface = new Pkcs1Handler();
		}

		#endregion
	}
}
