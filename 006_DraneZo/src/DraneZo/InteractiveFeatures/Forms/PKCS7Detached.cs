/*
 * Signature type like PKCS7 but passing true to its signature settings, and it also has an
 * image-stream constructor. The internal constructor wraps an existing dictionary and leaves the
 * settings field untouched.
 */
using System.IO;
using ns13;
using PdfModel;
using SectionStreams;

namespace DraneZo.InteractiveFeatures.Forms
{
	public sealed class PKCS7Detached : Signature
	{
		public PKCS7Detached(Stream image)
			: base(image)
		{
			interface130_0 = new Class972.SignatureSettings(true);
		}

		internal PKCS7Detached(IPdfDictionary dictionary, IPdfDocumentHost host)
			: base(dictionary, host)
		{
		}

		public PKCS7Detached()
		{
			interface130_0 = new Class972.SignatureSettings(true);
		}

		public PKCS7Detached(string pfx, string password)
			: base(pfx, password)
		{
			interface130_0 = new Class972.SignatureSettings(true);
		}

		public PKCS7Detached(Stream pfx, string password)
			: base(pfx, password)
		{
			interface130_0 = new Class972.SignatureSettings(true);
		}
	}
}
