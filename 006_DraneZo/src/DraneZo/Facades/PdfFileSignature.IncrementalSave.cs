using System;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Forms;

namespace DraneZo.Facades
{
	/// <summary>
	/// Insert/verify digital signatures in PDF documents
	/// </summary>
	public sealed partial class PdfFileSignature : SaveableFacade
	{
		private string outputFileName;

		private string appearanceFile;

		private Stream appearanceStream;

		private Signature currentSignature;

		private int signaturePage;

		private string signatureName;

		private bool signatureVisible;

		private Rectangle signatureRect;

		private string certificateFile;

		private string certificatePassword;

		private int documentLength;

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Facades.PdfFileSignature" /> class
		/// </summary>
		/// <param name="inputFile">pdf file to sign/verify</param>
		/// <param name="outputFile">signed file to be outputted</param>
		[Obsolete("Use another constructor for instance initialization.")]
		public PdfFileSignature(string inputFile, string outputFile)
		{
			BindPdf(inputFile);
			outputFileName = outputFile;
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Facades.PdfFileSignature" /> class using a document instance.
		/// </summary>
		/// <param name="document">document to initialize from</param>
		public PdfFileSignature(Document document)
			: base(document)
		{
			// documentLength is set only when the underlying stream exists and is readable, and
			// stays 0 otherwise.
			if (document.gwnc != null && document.gwnc.__n0c11cd8966c2127591f6bb32() != null && document.gwnc.__n0c11cd8966c2127591f6bb32().CanRead)
			{
				documentLength = (int)document.gwnc.__n0c11cd8966c2127591f6bb32().Length;
			}
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="T:DraneZo.Facades.PdfFileSignature" /> class using a document instance and
		/// file name to save the file.
		/// </summary>
		/// <param name="document">document to initialize from.</param>
		/// <param name="outputFile">output path for signed document.</param>
		[Obsolete("Use another constructor for instance initialization.")]
		public PdfFileSignature(Document document, string outputFile)
			: this(document)
		{
			outputFileName = outputFile;
		}

		private void AssertSignatureExists(string name)
		{
			AssertDocument();
			// Throws both when the name is not a signature field and when the field has not been
			// signed.
			if (!(Document.Form[name] is SignatureField) || (Document.Form[name] as SignatureField).Signature == null)
			{
				throw new ArgumentException(string.Format(StringTable.agcb(1670458246), name));
			}
		}

		private void AssertSignatureFieldEmpty(string name)
		{
			AssertDocument();
			if (!(Document.Form[name] is SignatureField))
			{
				throw new ArgumentException(string.Format(StringTable.agcb(1670457900), name));
			}
			// The field must exist and be unsigned. Both failures use the same message.
			if ((Document.Form[name] as SignatureField).Signature != null)
			{
				throw new ArgumentException(string.Format(StringTable.agcb(1670457900), name));
			}
		}

		/// <summary>
		/// Only one pending signature is allowed per facade until Save. Signing is also refused
		/// when Document.gwqy() is true, which is the value IsCertified reports.
		/// </summary>
		private void AssertCanSign(Signature sig)
		{
			if (currentSignature != null)
			{
				throw new PdfException(StringTable.agcb(1670458062));
			}
			if (Document.gwqy())
			{
				throw new PdfException(StringTable.agcb(1670506601));
			}
			// PKCS1 and PKCS7 signatures are rejected only when this version value equals 2.0.
			if (Document.gwnc.__n824ad71bc3591591b77c5fcf() == 2.0 && (sig is PKCS1 || sig is PKCS7))
			{
				throw new DeprecatedFeatureException(StringTable.agcb(1670458007));
			}
		}

		private string GenerateUniqueFieldName()
		{
			return GenerateUniqueFieldName(Document);
		}

		internal static string GenerateUniqueFieldName(Document document)
		{
			// Numbering starts at 1 and stops at the first formatted name that gysi returns null
			// for, so the result is always a name not yet found in the form.
			int num = 1;
			string text;
			do
			{
				text = string.Format(StringTable.agcb(1670460735), num);
				num++;
			}
			while (document.Form.gysi(text) != null);
			return text;
		}

		internal static SignatureField CreateSignatureField(Page page, bool visible, Rectangle signPos)
		{
			// A visible field with no position gets a 10,10 to 110,110 box. Invisible fields
			// always get Rectangle.Trivial, whatever position was passed.
			return new SignatureField(page, visible ? (signPos ?? new Rectangle(10.0, 10.0, 110.0, 110.0, true)) : Rectangle.Trivial);
		}

		/// <summary>
		/// Path to the file that contains the annotation appearance for signed document.
		/// </summary>
		public string SignatureAppearance
		{
			get
			{
				return appearanceFile;
			}
			set
			{
				// Setting a non-null path drops any appearance stream. Setting null leaves the
				// stream in place.
				appearanceFile = value;
				if (value != null)
				{
					appearanceStream = null;
				}
			}
		}

		/// <summary>
		/// Returns true, if document is LTV-Enabled
		/// </summary>
		public bool IsLtvEnabled
		{
			get
			{
				CatalogDictionary dictionary = base.Document.GetCatalogValue(StringTable.agcb(1670508230)) as CatalogDictionary;
				if (dictionary != null)
				{
					// Returns true only when the catalog entry is a CatalogDictionary and adfm()
					// is not empty.
					return dictionary.adfm().Count > 0;
				}
				return false;
			}
		}

		/// <summary>
		/// Binds the file containing PDF to facade object
		/// </summary>
		/// <param name="inputFile">input file path</param>
		public override void BindPdf(string inputFile)
		{
			// The length is read before the base bind, for CoversWholeDocument. A length above
			// int.MaxValue does not fit the int cast.
			documentLength = (int)new FileInfo(inputFile).Length;
			base.BindPdf(inputFile);
		}

		/// <summary>
		/// Binds a stream containing a PDF to the facade object
		/// </summary>
		/// <param name="inputStream">input stream</param>
		public override void BindPdf(Stream inputStream)
		{
			// This uses the full stream Length, whatever the current position is. A stream that
			// does not support Length throws here before anything is bound.
			documentLength = (int)inputStream.Length;
			base.BindPdf(inputStream);
		}

		/// <summary>
		/// Saves a file into disk file.
		/// </summary>
		/// <param name="outputFile">disk file name to be written</param>
		public override void Save(string outputFile)
		{
			// FileMode.Create overwrites any existing file at that path.
			using (FileStream outputStream = new FileStream(outputFile, FileMode.Create))
			{
				Save(outputStream);
			}
		}

		/// <summary>
		/// Writes a file into output stream.
		/// </summary>
		/// <param name="outputStream">stream to be written</param>
		public override void Save(Stream outputStream)
		{
			AssertDocument();
			string text = null;
			// A non-empty name from this chain is passed as the password used to reopen the
			// document while signing. Otherwise null opens it without a password.
			if (Document.gwnc.__n4dcd77bc196a98dbe61da15a() != null && Document.gwnc.__n4dcd77bc196a98dbe61da15a().__ne9eef83b4b47a9c4d82bb11c() != null && !string.IsNullOrEmpty(Document.gwnc.__n4dcd77bc196a98dbe61da15a().__ne9eef83b4b47a9c4d82bb11c().GetName()))
			{
				text = Document.gwnc.__n4dcd77bc196a98dbe61da15a().__ne9eef83b4b47a9c4d82bb11c().GetName();
			}
			SaveSigned(Document.gwnc.__n0c11cd8966c2127591f6bb32(), outputStream, text);
		}

		/// <summary>
		/// Check incremental saving possibility or do traditional linearization via
		/// full saving into a new stream.
		/// </summary>
		private Stream PrepareIncrementalStream(Stream originalStream, string password, ScanState scanState)
		{
			// The source is reopened as a separate Document so the bound Document is not changed
			// while its reference table is checked.
			Document document = ((password == null) ? new Document(originalStream) : new Document(originalStream, password, false));
			if (scanState != null)
			{
				((IResultSlot)document).SetSlot(scanState);
			}
			ReferenceList references = document.gwnc.__n4dcd77bc196a98dbe61da15a().__ne9eef83b4b47a9c4d82bb11c().__n5589182935e13b06d4eade2c().GetStyle();
			// When either check holds, the original bytes are reused as they are and the signature
			// is appended after them. Otherwise the document is first fully rewritten into memory
			// with xref gaps disallowed, and the signature is appended to that copy.
			if (document.gwqg() || references.Count == references.enrv())
			{
				return originalStream;
			}
			Stream stream = new MemoryStream();
			document.IsXrefGapsAllowed = false;
			document.Save(stream);
			return stream;
		}

		private void SaveSigned(Stream originalStream, Stream outputStream, string password)
		{
			try
			{
			if (currentSignature != null)
			{
				ScanState scanState = ((IResultSlot)Document).GetSlot();
				originalStream = PrepareIncrementalStream(originalStream, password, scanState);
				// The prepared bytes are copied into the output first, because the signature is
				// applied to the document read back from the output stream.
				Codec.bwpt(originalStream, outputStream);
				// The copy leaves the position at the end, so a seekable output is rewound before
				// it is reopened.
				if (outputStream.CanSeek)
				{
					outputStream.Seek(0L, SeekOrigin.Begin);
				}
				// The same password used for the prepared copy is needed here, or the output could
				// not be opened.
				Document document = ((password == null) ? new Document(outputStream) : new Document(outputStream, password, false));
				// The scan state taken from the bound Document is carried over to each reopened
				// document.
				if (scanState != null)
				{
					((IResultSlot)document).SetSlot(scanState);
				}
				int num = 0;
				while (num < document.gwnc.__nddc61bf83f42140bd2954b3e().__n5589182935e13b06d4eade2c().GetRuns().Length)
				{
					IPdfContentOperations contentOperations = document.gwnc.__nddc61bf83f42140bd2954b3e().__n5589182935e13b06d4eade2c();
					FieldEntry fieldEntry = contentOperations.GetRuns()[num];
					IDataCursor dataCursor = contentOperations.__n40d7e307a317d6efe557712d(fieldEntry);
					contentOperations.__nec3fa1e5cc79adfd477876af(dataCursor, false);
					num++;
				}
				// appearanceFile is checked first. The two setters keep it and appearanceStream
				// from both being non-null.
				if (appearanceFile != null)
				{
					currentSignature.contentStream = new FileStream(appearanceFile, FileMode.Open, FileAccess.Read, FileShare.Read);
				}
				else if (appearanceStream != null)
				{
					// The stream is rewound so its whole content is used even if it was read
					// earlier.
					if (appearanceStream.CanSeek)
					{
						appearanceStream.Seek(0L, SeekOrigin.Begin);
					}
					currentSignature.contentStream = appearanceStream;
				}
				try
				{
					// A field name with no signature field of that name in the document gets a new
					// field of that name on signaturePage, as an unnamed signature does.
					if (signatureName != null && document.Form[signatureName] is SignatureField signatureField)
					{
						// A visible signature with no rectangle keeps the field's existing Rect.
						// An invisible one is always collapsed to Rectangle.Trivial.
						if (signatureVisible)
						{
							if (signatureRect != null)
							{
								signatureField.Rect = signatureRect;
							}
						}
						else
						{
							signatureField.Rect = Rectangle.Trivial;
						}
						signatureField.Sign(currentSignature);
					}
					else
					{
						// A new field is created on signaturePage, with a default rectangle if none
						// was given.
						SignatureField signatureField2 = CreateSignatureField(document.Pages[signaturePage], signatureVisible, signatureRect);
						string text = (signatureField2.PartialName = signatureName ?? GenerateUniqueFieldName());
						document.Form.Add(signatureField2, signaturePage);
						document.gwnc.__n5053aeaacf2b6ad029750008(false);
						// The new field is saved and looked up again by name before signing, so Sign
						// works on the stored field and not on the object that was just added.
						document.Save();
						signatureField2 = document.Form[text] as SignatureField;
						signatureField2.Sign(currentSignature);
					}
				}
				finally
				{
					// The appearance file opened above is closed even when signing throws.
					if (appearanceFile != null && currentSignature.contentStream != null)
					{
						currentSignature.contentStream.Dispose();
					}
				}
			}
			else
			{
				// With nothing pending, this is a plain save of the bound Document.
				Document.Save(outputStream);
			}
			}
			finally
			{
			// Whichever appearance source was used is disposed here, including a caller's
			// SignatureAppearanceStream, so that stream cannot be reused for a later Save.
			if (currentSignature != null && currentSignature.contentStream != null)
			{
				currentSignature.contentStream.Dispose();
			}
			// Clearing the pending signature lets AssertCanSign accept the next Sign call, also
			// when signing throws.
			currentSignature = null;
			}
		}

		/// <summary>
		/// Sign the specific page of a document with digital signature
		/// </summary>
		/// <param name="page">page number to sign</param>
		/// <param name="SigReason">sign reason</param>
		/// <param name="SigContact">sign contact</param>
		/// <param name="SigLocation">sign location</param>
		/// <param name="visible">
		///     If true, the signature appearence is visible
		///     If false, the signature is invisible.
		/// </param>
		/// <param name="annotRect">signature location on document page</param>
		/// <exception cref="T:DraneZo.PdfException">if sign method is called more than one time</exception>
		public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect)
		{
			// SetCertificate must be called first. The PKCS1 signature is built from the stored
			// file and password.
			if (certificateFile == null)
			{
				throw new PdfException(StringTable.agcb(1670460684));
			}
			Sign(page, SigReason, SigContact, SigLocation, visible, annotRect, new PKCS1(certificateFile, certificatePassword));
		}

		/// <summary>
		/// Sign the specific page of a document with digital signature
		/// </summary>
		/// <param name="page">page number to sign</param>
		/// <param name="SigReason">sign reason</param>
		/// <param name="SigContact">sign contact</param>
		/// <param name="SigLocation">sign location</param>
		/// <param name="annotRect">signature location on document page</param>
		/// <param name="sig">Signature to use</param>
		/// <param name="visible">
		///     If true, the signature appearence is visible
		///     If false, the signature is invisible
		/// </param>
		public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
		{
			AssertCanSign(sig);
			signaturePage = page;
			signatureName = null;
			currentSignature = sig;
			currentSignature.Reason = SigReason;
			currentSignature.ContactInfo = SigContact;
			currentSignature.Location = SigLocation;
			signatureVisible = visible;
			// The System.Drawing rectangle becomes PDF coordinates. For X=100, Y=200, Width=150,
			// Height=50, Bottom is 250, so the result is (100, 250, 250, 200): the first y is
			// Y+Height and the second y is Y.
			signatureRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
		}

		/// <summary>
		/// Sign the specific page of a document with digital signature
		/// </summary>
		/// <param name="page">page number to sign</param>
		/// <param name="annotRect">signature location on document page</param>
		/// <param name="sig">Signature to use</param>
		/// <param name="visible">
		///     If true, the signature appearence is visible
		///     If false, the signature is invisible
		/// </param>
		public void Sign(int page, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
		{
			Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
		}

		/// <summary>
		/// Sign the document with digital signature in field with the specific name
		/// </summary>
		/// <param name="SigName">name of sign to be created</param>
		/// <param name="SigReason">sign reason</param>
		/// <param name="SigContact">sign contact</param>
		/// <param name="SigLocation">sign location</param>
		/// <param name="sig">signature to use</param>
		public void Sign(string SigName, string SigReason, string SigContact, string SigLocation, Signature sig)
		{
			AssertCanSign(sig);
			AssertSignatureFieldEmpty(SigName);
			signatureName = SigName;
			currentSignature = sig;
			currentSignature.Reason = SigReason;
			currentSignature.ContactInfo = SigContact;
			currentSignature.Location = SigLocation;
			// A named field is always treated as visible, and signatureRect is cleared so
			// SaveSigned keeps its existing rectangle.
			signatureVisible = true;
			signatureRect = null;
		}

		/// <summary>
		/// Sign the specific page of a document with digital signature
		/// </summary>
		/// <param name="page">page number to sign</param>
		/// <param name="SigName">name of sign to be created</param>
		/// <param name="SigReason">sign reason</param>
		/// <param name="SigContact">sign contact</param>
		/// <param name="SigLocation">sign location</param>
		/// <param name="visible">
		///     If true, the signature appearence is visible
		///     If false, the signature is invisible
		/// </param>
		/// <param name="annotRect">signature location on document page</param>
		/// <param name="sig">Signature to use</param>
		public void Sign(int page, string SigName, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
		{
			AssertCanSign(sig);
			signaturePage = page;
			currentSignature = sig;
			signatureName = SigName;
			currentSignature.Reason = SigReason;
			currentSignature.ContactInfo = SigContact;
			currentSignature.Location = SigLocation;
			signatureVisible = visible;
			signatureRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
		}

		/// <summary>
		/// Sign the document with digital signature in field with the specific name
		/// </summary>
		/// <param name="SigName">name of sign to be created</param>
		/// <param name="sig">signature to use</param>
		public void Sign(string SigName, Signature sig)
		{
			Sign(SigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
		}

		/// <summary>
		/// Indicates whether the participant in the digital signature chain is certified
		/// by an authority trusted by the verifier.
		/// </summary>
		public bool IsCertified
		{
			get
			{
				AssertDocument();
				return Document.gwqy();
			}
		}

		/// <summary>
		/// Returns access permissions
		/// </summary>
		/// <returns>Returns access permissions</returns>
		public DocMDPAccessPermissions GetAccessPermissions()
		{
			AssertDocument();
			foreach (Field item in Document.Form)
			{
				SignatureField signatureField = item as SignatureField;
				if (signatureField == null || signatureField.Signature == null || signatureField.Signature.GetCertificateInfos() == null)
				{
					continue;
				}
				// The first matching entry in form order decides the result. Later signatures are
				// not checked.
				foreach (CertificateInfo item2 in signatureField.Signature.GetCertificateInfos())
				{
					if (item2.cuwa().ToString() == DictionaryNames.dznr && item2.cuwc() is TransformParamsDictionary dictionary)
					{
						return (DocMDPAccessPermissions)dictionary.byey().__n312e85a47b8dd481137e28b2();
					}
				}
			}
			// Reached when no signature carries the matching entry, which makes it an exception
			// rather than a default value.
			throw new PdfException(StringTable.agcb(1670460895));
		}

		/// <summary>
		/// Creates a new certification signature
		/// </summary>
		/// <param name="page">page number</param>
		/// <param name="SigReason">sign reason</param>
		/// <param name="SigContact">sign contact</param>
		/// <param name="SigLocation">sign Location</param>
		/// <param name="visible">
		///     If true, the signature appearence is visible
		///     If false, the signature is invisible
		/// </param>
		/// <param name="annotRect">signature location on document page</param>
		/// <param name="docMdpSignature">Use this object to specify access permissions.</param>
		public void Certify(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, DocMDPSignature docMdpSignature)
		{
			// gyon() supplies the signature that is actually signed. The text values are copied
			// onto it before it goes through the regular Sign path.
			Signature signature = docMdpSignature.gyon();
			signature.Reason = SigReason;
			signature.ContactInfo = SigContact;
			signature.Location = SigLocation;
			Sign(page, signature.Reason, signature.ContactInfo, signature.Location, visible, annotRect, signature);
		}

		/// <summary>
		/// Create a new certification signature
		/// </summary>
		/// <param name="sigName">name signature field</param>
		/// <param name="docMdpSignature">Use this object to specify access permissions.</param>
		public void Certify(string sigName, DocMDPSignature docMdpSignature)
		{
			Signature signature = docMdpSignature.gyon();
			Sign(sigName, signature.Reason, signature.ContactInfo, signature.Location, signature);
		}

		/// <summary>
		/// Gets a list of all document signatures that are not signed (in other words, that can be filled).
		/// </summary>
		/// <returns>list of all document signatures that can be filled.</returns>
		public IList<string> GetBlankSignNames()
		{
			AssertDocument();
			List<string> list = new List<string>();
			foreach (Field item in Document.Form)
			{
				if (!(item is SignatureField))
				{
					continue;
				}
				SignatureField signatureField = item as SignatureField;
				if (signatureField.Signature == null)
				{
					list.Add(signatureField.PartialName);
				}
			}
			return list;
		}

		/// <summary>
		/// Determines if the document has signatures.
		/// </summary>
		/// <returns>true if the document contains at least one signature; otherwise, false.</returns>
		[Obsolete("ContainsSignature should be used instead of IsContainSignature.")]
		public bool IsContainSignature()
		{
			return ContainsSignature();
		}

		/// <summary>
		/// Determines if the document has signatures.
		/// </summary>
		/// <returns>true if the document contains at least one signature; otherwise, false.</returns>
		public bool ContainsSignature()
		{
			// The count comes from GetSignNames(true), so a document with only blank signature
			// fields gives false.
			return GetSignNames(true).Count > 0;
		}

		/// <summary>
		/// Determines whether the document contains usage rights.
		/// </summary>
		/// <returns>
		/// <c>true</c> if the document contains usage rights; otherwise, <c>false</c>.
		/// </returns>
		public bool ContainsUsageRights()
		{
			foreach (Field item in Document.Form)
			{
				SignatureField signatureField = item as SignatureField;
				if (signatureField != null && signatureField.Signature != null && signatureField.Signature.GetCertificateInfos() != null)
				{
					// Usage rights count as present when either a signature carries the entry or
					// the dictionary below has the same key.
					foreach (CertificateInfo item2 in signatureField.Signature.GetCertificateInfos())
					{
						if (item2.cuwa().ToString() == StringTable.agcb(1670519676))
						{
							return true;
						}
					}
				}
			}
			if (Document.gwnc.__nddc61bf83f42140bd2954b3e().__n83ae8c69211c3b860595ee1e() != null)
			{
				foreach (KeyValuePair<string, IDocumentObject> item3 in Document.gwnc.__nddc61bf83f42140bd2954b3e().__n83ae8c69211c3b860595ee1e())
				{
					if (item3.Key == StringTable.agcb(1670519676))
					{
						return true;
					}
				}
			}
			return false;
		}

		/// <summary>
		/// Determines if the document has signatures that cover the whole document.
		/// </summary>
		/// <param name="signName">the name of the signature.</param>
		/// <returns>true if that signature covers the whole document; otherwise, false.</returns>
		[Obsolete("CoversWholeDocument should be used instead of IsCoversWholeDocument.")]
		public bool IsCoversWholeDocument(string signName)
		{
			return CoversWholeDocument(signName);
		}

		/// <summary>
		/// Determines if the document has signatures that cover the whole document.
		/// </summary>
		/// <param name="signName">the name of the signature.</param>
		/// <returns>true if that signature covers the whole document; otherwise, false.</returns>
		public bool CoversWholeDocument(string signName)
		{
			AssertDocument();
			AssertSignatureExists(signName);
			// ByteRange holds two (offset, length) pairs, so items 2 and 3 added together give the
			// byte where the signed data ends. For example, ByteRange [0, 840, 960, 240] ends at
			// 1200, which matches only a bound file exactly 1200 bytes long. documentLength is
			// taken when the document is bound, so it stays 0 when no readable source stream was
			// available.
			return (Document.Form[signName] as SignatureField).Signature.ByteRange[2] + (Document.Form[signName] as SignatureField).Signature.ByteRange[3] == documentLength;
		}

		/// <summary>
		/// Gets the revision of the document that a signature in a document refers to.
		/// </summary>
		/// <param name="signName">the name of the signature.</param>
		/// <returns>The revision</returns>
		public int GetRevision(string signName)
		{
			AssertDocument();
			AssertSignatureExists(signName);
			// The array is sized by the same GetSignNames(true) count that it is filled from, so
			// every signature gets one slot.
			int[] array = new int[GetTotalRevision()];
			int num = 0;
			foreach (string signName2 in GetSignNames(true))
			{
				array[num++] = (Document.Form[signName2] as SignatureField).Signature.ByteRange[2] + (Document.Form[signName2] as SignatureField).Signature.ByteRange[3];
			}
			// Signatures are ranked by where their signed data ends. If the ends are 5000, 1200
			// and 3000, the sorted array is [1200, 3000, 5000], and the signature ending at 3000
			// is revision 2.
			Array.Sort(array);
			int signedLength = (Document.Form[signName] as SignatureField).Signature.ByteRange[2] + (Document.Form[signName] as SignatureField).Signature.ByteRange[3];
			// BinarySearch gives a zero-based index, so adding 1 makes revisions start at 1. When
			// two signatures end at the same byte, either matching index may be returned.
			return Array.BinarySearch(array, signedLength) + 1;
		}

		/// <summary>
		/// Gets the total number of the revisions in this document.
		/// </summary>
		/// <returns> the total number of the revisions.</returns>
		public int GetTotalRevision()
		{
			AssertDocument();
			// Counts signed fields only, one revision per signature.
			return GetSignNames(true).Count;
		}

		/// <summary>
		/// Removes UsageRights from the document.
		/// </summary>
		public void RemoveUsageRights()
		{
			foreach (Field item in Document.Form)
			{
				SignatureField signatureField = item as SignatureField;
				if (signatureField == null || signatureField.Signature == null || signatureField.Signature.GetCertificateInfos() == null)
				{
					continue;
				}
				foreach (CertificateInfo item2 in signatureField.Signature.GetCertificateInfos())
				{
					if (item2.cuwa().ToString() == StringTable.agcb(1670519676))
					{
						// Once the first signature carrying usage rights is cleared, the method
						// returns without checking the dictionary.
						signatureField.gyzr();
						return;
					}
				}
			}
			if (Document.gwnc.__nddc61bf83f42140bd2954b3e().__n83ae8c69211c3b860595ee1e() == null)
			{
				return;
			}
			foreach (KeyValuePair<string, IDocumentObject> item3 in Document.gwnc.__nddc61bf83f42140bd2954b3e().__n83ae8c69211c3b860595ee1e())
			{
				if (item3.Key == StringTable.agcb(1670519676))
				{
					// The loop breaks right after removing the key, so enumeration does not
					// continue over the changed dictionary.
					Document.gwnc.__nddc61bf83f42140bd2954b3e().__n83ae8c69211c3b860595ee1e().__n41d70577b62b19b70083236a(StringTable.agcb(1670519676));
					break;
				}
			}
		}

		private void DeleteSignatureField(string name)
		{
			if (!(Document.Form[name] is SignatureField))
			{
				throw new ArgumentException(string.Format(StringTable.agcb(1670460850), name));
			}
			Document.Form.Delete(name);
		}

		/// <summary>
		/// Deletes a signature with the specified name.
		/// </summary>
		/// <param name="signName">the name of the signature.</param>
		public void RemoveSignature(string signName)
		{
			AssertDocument();
			// Removal is refused under the same gwqy() condition that blocks signing.
			if (Document.gwqy())
			{
				throw new PdfException(StringTable.agcb(1670506601));
			}
			DeleteSignatureField(signName);
		}

		/// <summary>
		/// Removes signature with the specified name.
		/// </summary>
		/// <param name="signName">signature name</param>
		/// <param name="removeField"><c>true</c> if signature field should be removed.</param>
		public void RemoveSignature(string signName, bool removeField)
		{
			if (removeField)
			{
				RemoveSignature(signName);
				return;
			}
			if (!(Document.Form[signName] is SignatureField signatureField))
			{
				throw new ArgumentException(string.Format(StringTable.agcb(1670460850), signName));
			}
			signatureField.gyzr();
		}

		/// <summary>
		/// Deletes all signatures from the document.
		/// </summary>
		public void RemoveSignatures()
		{
			string text = null;
			AssertDocument();
			foreach (string signName in GetSignNames(true))
			{
				text = signName;
				DeleteSignatureField(text);
			}
		}

		/// <summary>
		/// Determines if the specified signature covers the whole document and if the document has not been modified after its signing.
		/// </summary>
		/// <param name="signName">the name of the signature.</param>
		/// <returns>true if the signature signs the entire revision; otherwise, false.</returns>
		[Obsolete("The method is deprecated and will be deleted in 25.1 version. Use VerifySignature method instead.")]
		public bool VerifySigned(string signName)
		{
			return VerifySignature(signName);
		}

		/// <summary>
		/// Gets the signer name.
		/// </summary>
		/// <param name="signName">the name of the signature.</param>
		/// <returns>The name of the signer</returns>
		public string GetSignerName(string signName)
		{
			AssertSignatureExists(signName);
			return (Document.Form[signName] as SignatureField).Signature.Authority;
		}

		/// <summary>
		/// Gets the date and time that the signature was signed.
		/// </summary>
		/// <param name="signName">the name of the signature.</param>
		/// <returns>The DateTime</returns>
		public DateTime GetDateTime(string signName)
		{
			AssertSignatureExists(signName);
			return (Document.Form[signName] as SignatureField).Signature.Date;
		}

		/// <summary>
		/// Gets the reason that the signature was signed.
		/// </summary>
		/// <param name="signName">the name of the signature.</param>
		/// <returns>The reason</returns>
		public string GetReason(string signName)
		{
			AssertSignatureExists(signName);
			return (Document.Form[signName] as SignatureField).Signature.Reason;
		}

		/// <summary>
		/// Gets the location where the signature was signed.
		/// </summary>
		/// <param name="signName">the name of the signature.</param>
		/// <returns>The location</returns>
		public string GetLocation(string signName)
		{
			AssertSignatureExists(signName);
			return (Document.Form[signName] as SignatureField).Signature.Location;
		}

		/// <summary>
		/// Gets the contact info of the signature.
		/// </summary>
		/// <param name="signName">the name of the signature.</param>
		/// <returns>The contact info</returns>
		public string GetContactInfo(string signName)
		{
			AssertSignatureExists(signName);
			return (Document.Form[signName] as SignatureField).Signature.ContactInfo;
		}

		/// <summary>
		/// Gets the visible signature in a document as a stream
		/// </summary>
		/// <param name="signName">the name of signature</param>
		/// <returns>signature as a stream</returns>
		public Stream ExtractImage(string signName)
		{
			SignatureField signatureField = null;
			AssertDocument();
			SignatureField signatureField2 = Document.Form[signName] as SignatureField;
			// A missing field and an unsigned field produce different error messages.
			if (signatureField == null)
			{
				signatureField = signatureField2;
			}
			if (signatureField == null)
			{
				throw new ArgumentException(string.Format(StringTable.agcb(1670460850), signName));
			}
			if (signatureField.Signature != null)
			{
				return signatureField.ExtractImage();
			}
			throw new ArgumentException(string.Format(StringTable.agcb(1670460540), signName));
		}

		/// <summary>
		/// Gets the certificate from the signature in the document as a stream.
		/// </summary>
		/// <param name="signName">the name of signature.</param>
		/// <returns>The certificate extracted as a stream.</returns>
		public Stream ExtractCertificate(string signName)
		{
			SignatureField signatureField = null;
			AssertDocument();
			SignatureField signatureField2 = Document.Form[signName] as SignatureField;
			if (signatureField == null)
			{
				signatureField = signatureField2;
			}
			if (signatureField == null)
			{
				throw new ArgumentException(string.Format(StringTable.agcb(1670460850), signName));
			}
			if (signatureField.Signature != null)
			{
				return signatureField.ExtractCertificate();
			}
			throw new ArgumentException(string.Format(StringTable.agcb(1670460540), signName));
		}

		/// <summary>
		/// Saves a document into disk file that has been bound to this class.
		/// </summary>
		[Obsolete("Please, use Save method with parameter.")]
		public void Save()
		{
			// Only works when an output file was given to one of the obsolete constructors.
			if (outputFileName == null)
			{
				throw new PdfException(StringTable.agcb(1670460502));
			}
			Save(outputFileName);
		}

		/// <summary>
		/// Set a certificate to pfx file and password.
		/// </summary>
		/// <param name="pfx">pfx certificate file</param>
		/// <param name="pass">pfx file password</param>
		public void SetCertificate(string pfx, string pass)
		{
			certificateFile = pfx;
			certificatePassword = pass;
		}

		/// <summary>
		/// Stream that contains the annotation appearance for signed document.
		/// </summary>
		public Stream SignatureAppearanceStream
		{
			get
			{
				return appearanceStream;
			}
			set
			{
				// Setting a non-null stream drops any appearance file. Setting null leaves the
				// file path in place.
				appearanceStream = value;
				if (value != null)
				{
					appearanceFile = null;
				}
			}
		}

		/// <summary>
		/// Closes the PdfFileSignature instance
		/// </summary>
		public override void Close()
		{
			// References are dropped without disposing the appearance stream, so the caller still
			// owns it after Close.
			base.Close();
			outputFileName = null;
			appearanceFile = null;
			appearanceStream = null;
			currentSignature = null;
			signaturePage = 0;
			signatureName = null;
			signatureVisible = false;
			signatureRect = null;
			certificateFile = null;
			certificatePassword = null;
			documentLength = 0;
		}
	}
}
