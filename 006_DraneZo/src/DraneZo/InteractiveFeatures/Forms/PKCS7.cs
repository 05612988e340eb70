/*
 * Signature type whose public constructors install signature settings built with false; the
 * internal constructor wraps an existing dictionary and leaves the settings untouched.
 */
using System.IO;
using ns13;
using PdfModel;
using SectionStreams;

namespace DraneZo.InteractiveFeatures.Forms
{
	public sealed class PKCS7 : Signature
	{
		internal PKCS7(IPdfDictionary dictionary, IPdfDocumentHost host)
			: base(dictionary, host)
		{
		}

		public PKCS7()
		{
			interface130_0 = new Class972.SignatureSettings(false);
		}

		public PKCS7(string pfx, string password)
			: base(pfx, password)
		{
			interface130_0 = new Class972.SignatureSettings(false);
		}

		public PKCS7(Stream pfx, string password)
			: base(pfx, password)
		{
			interface130_0 = new Class972.SignatureSettings(false);
		}
	}
}
