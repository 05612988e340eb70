using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using DraneZo;
using DraneZo.Annotations;
using DraneZo.Forms;
using System.Linq;
namespace DraneZo.Facades
{
	/// <summary>
	/// Provides methods to sign, certify and check signatures in PDF documents.
	/// </summary>
    public sealed class PdfFileSignature : SaveableFacade
    {
        /// <summary>
        /// Initializes a new instance of the PdfFileSignature class using the specified input and output file names.
        /// </summary>
        /// <param name="inputFile">The name of the input file.</param>
        /// <param name="outputFile">The name of the output file.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="outputFile"/> is null.</exception>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(string inputFile, string outputFile)
            : base()
        {
            this.BindPdf(inputFile);
            this.outputFileName = outputFile;
        }

        /// <summary>
        /// Initializes a new instance of the PdfFileSignature class using the specified input stream.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="document"/> is null.</exception>
        public PdfFileSignature(Document document)
            : base(document)
        {
            // The length is recorded only when the document has a readable stream; otherwise
            // inputFileLength stays 0.
            if (document.pdf != null && document.pdf.GetStream() != null && document.pdf.GetStream().CanRead)
            {
                this.inputFileLength = (int)document.pdf.GetStream().Length;
            }
        }

        /// <summary>
        /// Initializes a new instance of the PdfFileSignature class using the specified input stream and output file name.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <param name="outputFile">The name of the output file.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="document"/> is null.</exception>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(Document document, string outputFile)
            : this(document)
        {
            this.outputFileName = outputFile;
        }

        private void AssertExistingSignatureName(string sigName)
        {
            AssertDocument();
            // Passes only for a signature field that already holds a signature; blank fields and
            // non-signature fields throw.
            if (!(this.Document.Form[sigName] is SignatureField) || ((this.Document.Form[sigName] as SignatureField).Signature == null))
            {
                throw new ArgumentException(string.Format("Document contains no signature with name '{0}'", sigName));
            }
        }
        private void AssertNotExistingSignatureName(string sigName)
        {
            AssertDocument();
            // Passes only when a signature field with this name exists and is still blank. A
            // missing field throws as well, even though the message speaks of an existing
            // signature.
            if (!(this.Document.Form[sigName] is SignatureField) || (this.Document.Form[sigName] as SignatureField).Signature != null)
            {
                throw new ArgumentException(string.Format("Document contains signature with name '{0}'", sigName));
            }
        }
        /// <summary>
        /// Enforces one pending Sign or Certify per save. A certified document is refused until
        /// Document.AllowModifications() is called, and PDF 2.0 files reject PKCS1 and PKCS7
        /// signatures.
        /// </summary>
        private void AssertNotAppliedAdobeSignatures(Signature sig)
        {
            if (this.appliedSignature != null)
            {
                throw new PdfException("You couldn't call twice any of sign, certify methods.");
            }
            if (this.Document.IsCertified())
            {
                throw new PdfException("Unable apply digital signature to certified Pdf-file. Call Document.AllowModifications() before applying digital signature.");
            }
            // Exact comparison, so only a version reported as exactly 2.0 triggers the PKCS1/PKCS7
            // rejection.
            if (this.Document.pdf.GetPDFVersion() == 2.0)
            {
                if (sig is PKCS1 || sig is PKCS7)
                    throw new DeprecatedFeatureException("Uninitialized or unsupported algorithm.");
            }
        }
        private string GenerateFieldName()
		{
            return PdfFileSignature.GenerateFieldName(this.Document);
        }

        /// <summary>
        /// Probes Signature1, Signature2, … and returns the first name no field uses. With
        /// Signature1 and Signature2 present it returns Signature3; with only Signature2 present it
        /// returns Signature1.
        /// </summary>
        internal static string GenerateFieldName(Document document)
        {
            int fieldCount = 1;
            string partialName;
            do
            {
                partialName = string.Format("Signature{0}", fieldCount++);
            }
            while (document.Form.GetField(partialName) != null);

            return partialName;
        }

        /// <summary>
        /// A hidden field gets Rectangle.Trivial whatever annotationRect is. A visible field
        /// without a rectangle gets a default 100 × 100 box with corners (10, 10) and (110, 110).
        /// </summary>
        internal static SignatureField CreateSignatureField(DraneZo.Page page, bool visible, Rectangle annotationRect)
        {
            Rectangle rect = null;
            if (!visible)
            {
                rect = Rectangle.Trivial;
            }
            else if (annotationRect == null)
            {
                rect = new Rectangle(10, 10, 110, 110, true);
            }
            else
            {
                rect = annotationRect;
            }
            return new SignatureField(page, rect);
        }
        /// <summary>
        /// Gets or sets the signature pdf-template.
        /// </summary>
        public string SignatureAppearance
		{
            get
            {
                return this.signatureAppearance;
            }
            // SignatureAppearance and SignatureAppearanceStream exclude each other: setting one to
            // non-null clears the other, while setting null leaves the other as it was.
            set
            {
                this.signatureAppearance = value;
                if (value != null)
                {
                    this.signatureAppearanceStream = null;
                }
            }
        }

		/// <summary>
		/// Gets the value indicating enablement of long time validation for signatures.
		/// </summary>
		public bool IsLtvEnabled
		{
			get
			{
				DictionaryTree result = null;
				DictionaryTree catalog = this.Document.GetCatalogValue("DSS") as DictionaryTree;
				if (catalog != null)
				{
					result = catalog;
				}

				return result != null ? result.GetCRLs().Count > 0 : false;
			}
		}

        /// <summary>
        /// Binds specified input pdf-file.
        /// </summary>
        /// <param name="inputFile">File to bind.</param>
        public override void BindPdf(string inputFile)
        {
            // The length is recorded before binding because CoversWholeDocument compares signed
            // byte ranges against it.
            this.inputFileLength = (int)new FileInfo(inputFile).Length;
            base.BindPdf(inputFile);
        }

        /// <summary>
        /// Binds specified input pdf-stream.
        /// </summary>
        /// <param name="inputStream">Stream to bind.</param>
        public override void BindPdf(Stream inputStream)
        {
            // Reading Length requires a stream that supports it; on a non-seekable stream
            // Stream.Length throws NotSupportedException.
            this.inputFileLength = (int)inputStream.Length;
            base.BindPdf(inputStream);
        }

        /// <summary>
        /// Saves signed version of the input pdf-file to specified output file.
        /// </summary>
        /// <param name="outputFile">File to save.</param>
        public override void Save(string outputFile)
        {
            // FileMode.Create truncates an existing file before the signed output is written.
            using (FileStream f = new FileStream(outputFile, FileMode.Create))
            {
                this.Save(f);
            }
        }

        /// <summary>
        /// Saves signed version of the input pdf-file to specified output stream.
        /// </summary>
        /// <param name="outputStream">Stream to save.</param>
        public override void Save(Stream outputStream)
        {
            this.AssertDocument();
            string sigName = null;
            // A non-empty value found here is passed on as sigName and reaches the Document
            // constructors used while signing. Null or empty leaves sigName null, and the
            // one-argument constructor is used instead.
            if (this.Document.pdf.GetAcroform() != null)
            {
                if (this.Document.pdf.GetAcroform().GetSignatureFields() != null && !string.IsNullOrEmpty(this.Document.pdf.GetAcroform().GetSignatureFields().GetDefaultValue()))
                {
                    sigName = this.Document.pdf.GetAcroform().GetSignatureFields().GetDefaultValue();
                }
            }
            this.Save(this.Document.pdf.GetStream(), outputStream, sigName);
        }

        /// <summary>
        /// Returns input unchanged when the document is password protected or when the two counts
        /// match. Otherwise it re-saves into a new MemoryStream with xref gaps disallowed, and that
        /// stream is what gets copied to the output.
        /// </summary>
        private Stream FillAnnotationsSignatures(Stream input, string sigName, KeyValueSlot server)
        {
            Document doc;
            if (sigName != null)
            {
                doc = new Document(input, sigName, false);
            }
            else
            {
                doc = new Document(input);
            }
            if (server != null)
            {
                ((ISlotHolder)doc).SetSlot(server);
            }
            PdfObjectCollection embeddedFileObjects = doc.pdf.GetAcroform().GetSignatureFields().GetPages().GetPageSize();
            if (doc.IsPasswordProtected() || embeddedFileObjects.Count == embeddedFileObjects.GetSignatureReservationInfos())
            {
                return input;
            }
            else
            {
                Stream output = new MemoryStream();
                doc.IsXrefGapsAllowed = false;
                doc.Save(output);
                return output;
            }

        }

        /// <summary>
        /// With a pending signature, the bytes come from the bound stream rather than from the
        /// in-memory Document. They are copied to output, reopened from there and signed. Without
        /// one, the bound Document is simply saved.
        /// </summary>
        private void Save(Stream input, Stream output, string sigName)
        {
            try
            {
                if (this.appliedSignature != null)
                {
                    // The time stamp server is copied onto every reopened Document; a fresh Document
                    // would not carry it otherwise.
                    KeyValueSlot timeStampServer = ((ISlotHolder)this.Document).GetTimeStampServer();

                    input = FillAnnotationsSignatures(input, sigName, timeStampServer);
                    PdfHelpers.CloneStream(input, output);
                    // Output is written first and then read back as the document to sign, so it is
                    // rewound when it can seek.
                    if (output.CanSeek)
                    {
                        output.Seek(0, SeekOrigin.Begin);
                    }
                    Document doc;
                    if (sigName != null)
                    {
                        doc = new Document(output, sigName, false);
                    }
                    else
                    {
                        doc = new Document(output);
                    }
                    if (timeStampServer != null)
                    {
                        ((ISlotHolder)doc).SetSlot(timeStampServer);
                    }
                    for (int i = 0; i < doc.pdf.GetCatalog().GetPages().GetSections().Length; ++i)
                    {
                        IDocumentPages xrefs = doc.pdf.GetCatalog().GetPages();
                        Pair pair = xrefs.GetSections()[i];
                        IndirectReference collect = xrefs.GetPageOf(pair);
                        xrefs.SetPageVisible(collect, false);
                    }
                    if (signatureAppearance != null)
                    {
                        // This FileStream is opened for this save only and is disposed at the end of
                        // Save. The template path takes precedence over SignatureAppearanceStream.
                        this.appliedSignature.Stream = new FileStream(this.signatureAppearance, FileMode.Open, FileAccess.Read, FileShare.Read);
                    }
                    else if (this.signatureAppearanceStream != null)
                    {
                        if (this.signatureAppearanceStream.CanSeek)
                        {
                            this.signatureAppearanceStream.Seek(0, SeekOrigin.Begin);
                        }

                        // The caller's appearance stream is disposed at the end of this save, so the
                        // same stream cannot serve a second save.
                        this.appliedSignature.Stream = this.signatureAppearanceStream;
                    }

                    // Named path: taken when the reopened document has a signature field with this
                    // name. A hidden signature forces the trivial rectangle. A visible one without
                    // annotationRect keeps the field's own rectangle.
                    if (this.partialName != null && doc.Form[this.partialName] is SignatureField)
                    {
                        SignatureField field = (doc.Form[this.partialName] as SignatureField);
                        if (!this.visible)
                        {
                            field.Rect = Pdf.Rectangle.Trivial;
                        }
                        else if (this.annotationRect != null)
                        {
                            field.Rect = this.annotationRect;
                        }
                        field.Sign(this.appliedSignature);
                    }
                    else
                    {
                        // Otherwise a new field is added on pageNumber, under the given name if there
                        // is one, and the document is saved before the field is looked up again by
                        // its name and signed.
                        SignatureField field = PdfFileSignature.CreateSignatureField(doc.Pages[this.pageNumber], this.visible, this.annotationRect);
                        string partialName = this.partialName ?? this.GenerateFieldName();
                        field.PartialName = partialName;
                        doc.Form.Add(field, this.pageNumber);
                        doc.pdf.CollectFields(false);
                        doc.Save();
                        field = (doc.Form[partialName] as SignatureField);
                        field.Sign(this.appliedSignature);
                    }
                }
                else
                {
                    this.Document.Save(output);
                }
            }
            finally
            {
                // Only the appearance stream and appliedSignature are reset here. Page, field name,
                // visibility and rectangle stay until Close or until the next Sign call overwrites
                // them.
                if ((this.appliedSignature != null) && (this.appliedSignature.Stream != null))
                {
                    this.appliedSignature.Stream.Dispose();
                }
                // Clearing appliedSignature is what lets the next Sign or Certify call pass
                // AssertNotAppliedAdobeSignatures.
                this.appliedSignature = null;
            }
        }

		/// <summary>
		/// Signs the input file using predefined SigReason, SigContact and SigLocation properties.
		/// If visible is false annotRect parameter will be ignored.
		/// </summary>
		/// <param name="page">Page number on which signature will be placed.</param>
		/// <param name="SigReason">Reason value to set.</param>
		/// <param name="SigContact">Contact info value to set.</param>
		/// <param name="SigLocation">Location value to set.</param>
		/// <param name="visible">If true signature will be visible.</param>
		/// <param name="annotRect">Rectangle value which determines position and size of visible annotation.</param>
		public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect)
        {
            // Requires SetCertificate first; the stored values build a PKCS1 signature.
            if (this.pfx == null)
            {
                throw new PdfException("You should use SetCertificate method or constructor with certificate parameters.");
            }
            this.Sign(page, SigReason, SigContact, SigLocation, visible, annotRect, new PKCS1(this.pfx, this.passwd));
        }

		/// <summary>
		/// Signs the input file using specified signature and properties.
		/// If visible is false annotRect parameter will be ignored.
		/// </summary>
		/// <param name="page">Page number to insert visible signature.</param>
		/// <param name="SigReason">Description of the reasons for the signature.</param>
		/// <param name="SigContact">Contact information.</param>
		/// <param name="SigLocation">Geographic location.</param>
		/// <param name="visible">Determines whether to create a hidden or visible signature.</param>
		/// <param name="annotRect">Object specifies the rectangle on the page.</param>
		/// <param name="sig">An object that represents the digital signature in the PDF document.</param>
		/// <exception cref="System.ArgumentNullException"><paramref name="sig"/> is null.</exception>
		/// <exception cref="System.ArgumentNullException">SigReason, SigContact and SigLocation is null.</exception>
		public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            // The check runs before anything is stored. A null sig passes it and then fails on the
            // Reason assignment below.
            this.AssertNotAppliedAdobeSignatures(sig);
            this.pageNumber = page;
            this.partialName = null;
            this.appliedSignature = sig;
            this.appliedSignature.Reason = SigReason;
            this.appliedSignature.ContactInfo = SigContact;
            this.appliedSignature.Location = SigLocation;
            this.visible = visible;
            // Maps a System.Drawing rectangle, whose Bottom is Y + Height, onto PDF corners.
            // X=100, Y=50, Width=200, Height=40 gives corners (100, 90) and (300, 50), so the
            // vertical span is Y to Y + Height.
            this.annotationRect = new DraneZo.Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Signs the input file using specified signature and signature properties.
        /// If visible is false annotRect parameter will be ignored.
        /// </summary>
        /// <param name="page">Page number on which signature will be placed.</param>
        /// <param name="visible">If true signature will be visible.</param>
        /// <param name="annotRect">Rectangle which determines position and size of visible annotation.</param>
        /// <param name="sig">Signature signature to set.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sig"/> is null.</exception>
        /// <exception cref="InvalidOperationException">One of the reason, contact info, or location is not set.</exception>
        public void Sign(int page, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            // Reason, contact and location are taken from sig itself, so they are written back
            // unchanged.
            this.Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        ///<summary>
        ///Signs the input file using predefined SigName, SigReason, SigContact and SigLocation properties.
        ///<remarks>There should be signature field with specified name in the input document before.</remarks>
        ///</summary>
        /// <param name="SigName">Name of the signature field to set signature to.</param>
        /// <param name="SigReason">Reason value to set.</param>
        /// <param name="SigContact">Contact info value to set.</param>
        /// <param name="SigLocation">Location value to set.</param>
        public void Sign(string SigName, string SigReason, string SigContact, string SigLocation, Signature sig)
        {
            // Both checks run before any state is stored, so a rejected call leaves the earlier
            // settings untouched.
            this.AssertNotAppliedAdobeSignatures(sig);
            this.AssertNotExistingSignatureName(SigName);
            this.partialName = SigName;
            this.appliedSignature = sig;
            this.appliedSignature.Reason = SigReason;
            this.appliedSignature.ContactInfo = SigContact;
            this.appliedSignature.Location = SigLocation;
            // Named signing always marks the signature visible. annotationRect is cleared here, so
            // the field keeps its own rectangle.
            this.visible = true;
            this.annotationRect = null;
        }

        /// <summary>
        /// Signs the input file using specified signature and signature properties.
        /// If signature field with specified SigName exists page and annotRect parameters will be discarded.
        /// </summary>
        /// <param name="page">Page number on which signature will be placed.</param>
        /// <param name="SigName">Name of the signature field to set signature to.</param>
        /// <param name="SigReason">Reason value to set.</param>
        /// <param name="SigContact">Contact info value to set.</param>
        /// <param name="SigLocation">Location value to set.</param>
        /// <param name="visible">If true signature will be visible.</param>
        /// <param name="annotRect">Rectangle which determines position and size of visible annotation.</param>
        /// <param name="sig">Signature signature to set.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sig"/> is null.</exception>
        public void Sign(int page, string SigName, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            // The field name is not checked here. During Save an existing signature field with
            // this name is signed and page is not used; otherwise a field of this name is added
            // on page.
            this.AssertNotAppliedAdobeSignatures(sig);
            this.pageNumber = page;
            this.appliedSignature = sig;
            this.partialName = SigName;
            this.appliedSignature.Reason = SigReason;
            this.appliedSignature.ContactInfo = SigContact;
            this.appliedSignature.Location = SigLocation;
            this.visible = visible;
            // Same mapping as the other page-based overload: X=100, Y=50, Width=200, Height=40
            // gives corners (100, 90) and (300, 50).
            this.annotationRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Signs the input file using specified signature and signature properties.
        /// </summary>
        /// <param name="SigName">Name of the signature field to set signature to.</param>
        /// <param name="sig">Signature signature to set.</param>
        /// <exception cref="ArgumentNullException"><paramref name="sig"/> is null.</exception>
        public void Sign(string SigName, Signature sig)
        {
            this.Sign(SigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

		/// <summary>
		/// Gets signature pdf document is certified or not.
		/// </summary>
		/// <returns>The value indicating is document certified or not.</returns>
		public bool IsCertified
        {
            get
            {
                AssertDocument();
                return this.Document.IsCertified();
            }
        }

        /// <summary>
        /// Gets document access permissions.
        /// </summary>
        /// <returns>The permissions for the document.</returns>
        /// <exception cref="PdfException">The document is not signed by adobe.</exception>
        public DocMDPAccessPermissions GetAccessPermissions()
        {
            SignatureField signature = null;
            AssertDocument();
            // Returns the permissions of the first signature whose dictionary holds a
            // SignatureReference under the Reference key. Throws when no signature has one.
            foreach (WidgetAnnotation it in Document.Form)
            {
                SignatureField field = it as SignatureField;
                signature = field;
                if (signature == null)
                {
                    continue;
                }
                if (signature.Signature != null && signature.Signature.GetDictionary() != null)
                {
                    foreach (PdfEntry entry in signature.Signature.GetDictionary())
                    {
                        if (entry.GetName().ToString() == PdfKeyNames.Reference)
                        {
                            SignatureReference elem = entry.GetValue() as SignatureReference;
                            if (elem != null)
                            {
                                return (DocMDPAccessPermissions)elem.GetParameters().GetIntegerValue();
                            }
                        }
                    }
                }
            }
            throw new PdfException("Unsigned or not adobe document.");
        }

        /// <summary>
        /// Certifies the input file using specified DocMDpSignature.
        /// If visible is false annotRect parameter will be ignored.
        /// </summary>
        /// <param name="page">Page number on which signature will be placed.</param>
        /// <param name="SigReason">Reason value to set.</param>
        /// <param name="SigContact">Contact info value to set.</param>
        /// <param name="SigLocation">Location value to set.</param>
        /// <param name="visible">If true signature will be visible.</param>
        /// <param name="annotRect">Rectangle which determines position and size of visible annotation.</param>
        /// <param name="docMdpSignature">Document message digest signature.</param>
        public void Certify(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, DocMDPSignature docMdpSignature)
        {
            // The certification signature gets reason, contact and location here and then follows
            // the same pending-signature path as Sign.
            Signature docMdp = docMdpSignature.GetSignature();
            docMdp.Reason = SigReason;
            docMdp.ContactInfo = SigContact;
            docMdp.Location = SigLocation;
            this.Sign(page, docMdp.Reason, docMdp.ContactInfo, docMdp.Location, visible, annotRect, docMdp);
        }

        /// <summary>
        /// Certifies the input file using specified DocMDpSignature.
        /// If annotRect parameter is not null the signature will be visible.
        /// </summary>
        /// <param name="sigName">Name of the signature field to set signature to.</param>
        /// <param name="docMdpSignature">Document message digest signature.</param>
        /// <exception cref="ArgumentNullException"><paramref name="docMdpSignature"/> is null.</exception>
        public void Certify(string sigName, DocMDPSignature docMdpSignature)
        {
            // Uses the reason, contact and location already stored on the wrapped signature.
            Signature docMdp = docMdpSignature.GetSignature();
            this.Sign(sigName, docMdp.Reason, docMdp.ContactInfo, docMdp.Location, docMdp);
        }

		/// <summary>
		/// Gets list of names of existing signatures in the pdf file.
		/// </summary>
		/// <param name="onlyActive">[true] to get list of active signatures and [false] to contain all signatures</param>
		public IList<string> GetSignNames(bool onlyActive = true)
		{
			this.AssertDocument();
			List<string> signNames = new List<string>();

			if (onlyActive)
			{
				SignatureField field = null;
				// When the catalog has a form dictionary, only form fields are consulted and the
				// list is returned even if empty. The annotation scan below runs only when that
				// dictionary is absent.
				bool hasOnlySignatureFields = this.Document.pdf.GetCatalog().GetFormDictionary() != null;
				if (hasOnlySignatureFields)
				{
					foreach (Field f in this.Document.Form)
					{
						if (f is SignatureField)
						{
							field = f as SignatureField;
							if (field.Signature != null)
							{
								signNames.Add(field.PartialName);
							}
						}
					}
				}

				if (signNames.Count > 0 || hasOnlySignatureFields)
					return signNames;
				else
				{
					foreach (Pdf.Page page in this.Document.Pages.Collect())
					{
						for (int i = 1; i <= page.Annotations.Count; i++)
						{
							Annotation annot = page.Annotations.Get(i);
							if (annot.GetDictionary() != null && annot.GetDictionary().ContainsKey(StringLookup.GetString(392056187)))
							{
								INamedItem parent = annot.GetDictionary()[StringLookup.GetString(392056187)].GetStyle();
								if (parent != null && parent.GetName() == StringLookup.GetString(392076560))
								{
									SignatureField signature = new SignatureField(annot.GetPage(), this.Document);
									if (signature.Signature != null)
										signNames.Add(signature.PartialName);
								}
							}
						}
					}
				}
			}
			else
			{
				// Only entries with generation 0 are examined. Names come straight from the object
				// dictionaries rather than from form fields.
				foreach (Pair pair in (this.Document.pdf as DorroNix).GetCatalog().GetPages().GetPageSize())
				{
					if (pair.GetGeneration() == 0)
					{
						IndirectReference pdfObject = this.Document.pdf.GetCatalog().GetPages().GetPageByIndex(pair.GetId(), 0);
						if (pdfObject != null)
						{
							PdfDictionary dict = pdfObject.GetClassList();
							if (dict != null && dict.ContainsKey(StringLookup.GetString(392056187)) && dict.ContainsKey(StringLookup.GetString(391390021)) && dict.GetValue(StringLookup.GetString(392056187)).ToString() == StringLookup.GetString(392076560))
							{
								signNames.Add(dict.GetValue(StringLookup.GetString(391390021)).ToString());
							}
						}
					}
				}
			}

			return signNames;
		}

        /// <summary>
        /// Gets list of names of existing blank signatures in the pdf file.
        /// </summary>
        public IList<string> GetBlankSignNames()
        {
            this.AssertDocument();
            List<string> signNames = new List<string>();
            SignatureField field = null;
            foreach (Field f in this.Document.Form)
            {
                if (f is SignatureField)
                {
                    field = f as SignatureField;
                    if (field.Signature == null)
                    {
                        signNames.Add(field.PartialName);
                    }
                }
            }

            return signNames;
        }


        /// <summary>
        /// Gets whether the document contains signatures or not.
        /// </summary>
        [Obsolete("ContainsSignature should be used instead of IsContainSignature.")]
        public bool IsContainSignature()
        {
            return ContainsSignature();
        }

		/// <summary>
		/// Gets whether the document contains signatures or not.
		/// </summary>
		/// <returns>[true] whether the document contains at least one signature.</returns>
		public bool ContainsSignature()
		{
			// Uses the default onlyActive = true.
			return this.GetSignNames().Count > 0;
		}

		/// <summary>
		/// Gets whether the document contains usage rights or not.
		/// </summary>
		/// <returns>[true] whether the document contains usage rights</returns>
		public bool ContainsUsageRights()
        {
            SignatureField signature = null;
            // Signature dictionaries are checked for a Changes entry first, then the catalog.
            foreach (WidgetAnnotation it in Document.Form)
            {
                SignatureField field = it as SignatureField;
                signature = field;
                if (signature == null)
                {
                    continue;
                }
                if (signature.Signature != null && signature.Signature.GetDictionary() != null)
                {
                    foreach (PdfEntry entry in signature.Signature.GetDictionary())
                    {
                        if (entry.GetName().ToString() == "Changes")
                        {
                            return true;
                        }
                    }
                }
            }
            if (this.Document.pdf.GetCatalog().GetDictionary() != null)
                foreach (KeyValuePair<string, PdfObject> entry in this.Document.pdf.GetCatalog().GetDictionary())
                {
                    if (entry.Key == "Changes")
                    {
                        return true;
                    }
                }
            return false;
        }

		/// <summary>
		/// Gets whether the named signature covers the whole document or not.
		/// </summary>
		/// <param name="signName">Name of pdf signature.</param>
		/// <returns>[true] whether the signature covers the whole document</returns>
		[Obsolete("CoversWholeDocument should be used instead of IsCoversWholeDocument.")]
        public bool IsCoversWholeDocument(string signName)
        {
            return CoversWholeDocument(signName);
        }

		/// <summary>
		/// Gets whether the named signature covers the whole document or not.
		/// </summary>
		/// <param name="signName">Name of pdf signature.</param>
		/// <returns>[true] whether the signature covers the whole document</returns>
		public bool CoversWholeDocument(string signName)
        {
            this.AssertDocument();
            this.AssertExistingSignatureName(signName);
            // True only when the end of the signed byte range equals the length recorded at bind
            // time. With ByteRange [0, 840, 960, 1200] the range ends at 960 + 1200 = 2160, so the
            // file must have been 2160 bytes long. When no length was recorded, inputFileLength is
            // 0 and any real signature gives false.
            return (((SignatureField)this.Document.Form[signName]).Signature.ByteRange[2] +
                ((SignatureField)this.Document.Form[signName]).Signature.ByteRange[3]) == this.inputFileLength;
        }

        /// <summary>
        /// Gets signature revision number. Zero-based.
        /// </summary>
        /// <param name="signName">Name of signature.</param>
        /// <returns>The value indicating signature revision number.</returns>
        /// <exception cref="PdfException">Required revision is not found (internal error).</exception>
        public int GetRevision(string signName)
        {
            this.AssertDocument();
            this.AssertExistingSignatureName(signName);
            // GetTotalRevision is the count of GetSignNames(), so this array has exactly one slot
            // per name the loop below yields.
            int[] revisions = new int[this.GetTotalRevision()];
            int i = 0;
            foreach (string name in this.GetSignNames())
            {
                // Each slot holds where that signature's signed range ends, which orders
                // signatures by how far into the file they reach.
                revisions[i++] = ((SignatureField)this.Document.Form[name]).Signature.ByteRange[2] + ((SignatureField)this.Document.Form[name]).Signature.ByteRange[3];
            }
            Array.Sort(revisions);
            int revision = ((SignatureField)this.Document.Form[signName]).Signature.ByteRange[2] + ((SignatureField)this.Document.Form[signName]).Signature.ByteRange[3];
            // BinarySearch gives the zero-based position in the sorted ends, and the + 1 makes the
            // earliest signature 1. With ends 3000, 5200 and 8100, the signature ending at 5200
            // returns 2. When two signatures end at the same offset, BinarySearch may return
            // either of their positions.
            return Array.BinarySearch(revisions, revision) + 1;
        }

        /// <summary>
        /// Gets total pdf revision count.
        /// </summary>
        /// <returns>The value of total pdf revision.</returns>
        public int GetTotalRevision()
        {
            this.AssertDocument();
            return this.GetSignNames().Count;
        }

		/// <summary>
		/// Removes usage rights signature from document.
		/// </summary>
		public void RemoveUsageRights()
        {
            // Removes at most one Changes entry: the first signature holding one, otherwise the
            // catalog's. If both exist, a second call is needed.
            SignatureField signature = null;
            foreach (WidgetAnnotation it in Document.Form)
            {
                SignatureField field = it as SignatureField;
                signature = field;
                if (signature == null)
                {
                    continue;
                }
                if (signature.Signature != null && signature.Signature.GetDictionary() != null)
                {
                    foreach (PdfEntry entry in signature.Signature.GetDictionary())
                    {
                        if (entry.GetName().ToString() == "Changes")
                        {
                            signature.WithoutChanges();
                            return;
                        }
                    }
                }
            }
            if (this.Document.pdf.GetCatalog().GetDictionary() != null)
                foreach (KeyValuePair<string, PdfObject> entry in this.Document.pdf.GetCatalog().GetDictionary())
                {
                    if (entry.Key == "Changes")
                    {
                        // Removing during enumeration is tolerated only because the method returns
                        // straight after.
                        this.Document.pdf.GetCatalog().GetDictionary().Remove("Changes");
                        return;
                    }
                }
        }

        private void DeleteNamedSignature(string signName)
        {
            // Only the field type is checked, so blank signature fields are deleted too.
            if (!(this.Document.Form[signName] is SignatureField))
            {
                throw new ArgumentException(string.Format("Document contains no signature with name '{0}'", signName));
            }

            this.Document.Form.Delete(signName);
        }


        /// <summary>
        /// Removes specified signature from document.
        /// </summary>
        /// <param name="signName">Name of pdf signature.</param>
        /// <exception cref="PdfException">The document is certified.</exception>
        public void RemoveSignature(string signName)
        {
            this.AssertDocument();
            // A certified document blocks removal until Document.AllowModifications() is called.
            if (this.Document.IsCertified())
            {
                throw new PdfException("Unable modify signature field, the file is certified with author signature. Use Document.AllowModifications() before changing signed content.");
            }
            DeleteNamedSignature(signName);
        }

		/// <summary>
		/// Removes specified signature from document.
		/// </summary>
		/// <param name="signName">Name of pdf signature.</param>
		/// <param name="removeField">
		/// If true the signature will be deleted from the form.
		/// Otherwise only signature stream will be removed.
		/// </param>
		public void RemoveSignature(string signName, bool removeField)
        {
            if (removeField)
            {
                this.RemoveSignature(signName);
            }
            else
            {
                // The certification check and AssertDocument apply only when removeField is true;
                // this branch skips them.
                SignatureField field = this.Document.Form[signName] as SignatureField;
                if (field == null)
                {
                    throw new ArgumentException(string.Format("Document contains no signature with name '{0}'", signName));
                }
                field.WithoutChanges();
            }
        }

        /// <summary>
        /// Removes all signatures from document.
        /// </summary>
        public void RemoveSignatures()
        {
            this.AssertDocument();
            // GetSignNames returns a new list, so deleting fields inside the loop does not disturb
            // the iteration. Blank fields are kept, and the certification check is not applied.
            foreach (string signName in this.GetSignNames())
            {
                this.DeleteNamedSignature(signName);
            }
        }

        /// <summary>
        /// Verifies specified signature.
        /// </summary>
        /// <param name="signName">Name of the signature to verify.</param>
        /// <returns>Indicates whether the signature verifying was successful.</returns>
        public bool VerifySigned(string signName)
        {
            return this.VerifySignature(signName);
        }

        /// <summary>
        /// Gets signer name of selected pdf signature.
        /// </summary>
        /// <param name="signName">Name of pdf signature.</param>
        /// <returns>The value of signer name.</returns>
        public string GetSignerName(string signName)
        {
            this.AssertExistingSignatureName(signName);
            return ((SignatureField)this.Document.Form[signName]).Signature.Authority;
        }

        /// <summary>
        /// Gets signature date of selected pdf signature.
        /// </summary>
        /// <param name="signName">Name of pdf signature.</param>
        /// <returns>The value of signature date.</returns>
        public DateTime GetDateTime(string signName)
        {
            this.AssertExistingSignatureName(signName);
            return ((SignatureField)this.Document.Form[signName]).Signature.Date;
        }

        /// <summary>
        /// Gets signature reason of selected pdf signature.
        /// </summary>
        /// <param name="signName">Name of pdf signature.</param>
        /// <returns>The value of signature reason.</returns>
        public string GetReason(string signName)
        {
            this.AssertExistingSignatureName(signName);
            return ((SignatureField)this.Document.Form[signName]).Signature.Reason;
        }

        /// <summary>
        /// Gets signature location of selected pdf signature.
        /// </summary>
        /// <param name="signName">Name of pdf signature.</param>
        /// <returns>The value of signature location.</returns>
        public string GetLocation(string signName)
        {
            this.AssertExistingSignatureName(signName);
            return ((SignatureField)this.Document.Form[signName]).Signature.Location;
        }

        /// <summary>
        /// Gets signature contact info of selected pdf signature.
        /// </summary>
        /// <param name="signName">Name of pdf signature.</param>
        /// <returns>The value of signature contact info.</returns>
        public string GetContactInfo(string signName)
        {
            this.AssertExistingSignatureName(signName);
            return ((SignatureField)this.Document.Form[signName]).Signature.ContactInfo;
        }

	    /// <summary>
	    /// Verifies specified signature.
	    /// </summary>
	    /// <param name="signName">Name of pdf signature.</param>
	    /// <returns>The result of verification of signature.</returns>
	    /// <exception cref="PdfException">There is no verifier for the specified type of signature-"filter" value pair in system.</exception>
        public bool VerifySignature(string signName)
	    {
            this.AssertDocument();
            // A missing field and a blank signature raise different ArgumentException messages.
            if (!(this.Document.Form[signName] is SignatureField))
            {
                throw new ArgumentException(string.Format("Document contains no signature with name '{0}'", signName));
            }
            
            Signature signature = ((SignatureField) this.Document.Form[signName]).Signature;
            if (signature == null)
            {
                throw new ArgumentException(string.Format("The named signature from '{0}' document is blank", signName));
            }

            return signature.Verify();
	    }

		/// <summary>
		/// Extracts signature image.
		/// </summary>
		/// <param name="signName">Name of pdf signature.</param>
		/// <returns>Stream of image.</returns>
		public Stream ExtractImage(string signName)
		{
			SignatureField signatureField;
			this.AssertDocument();
			if ((signatureField = this.Document.Form[signName] as SignatureField) != null)
			{
				if (signatureField.Signature != null)
				{
					return signatureField.ExtractImage();
				}
				throw new ArgumentException(string.Format("The named signature from '{0}' document is blank", signName));
			}
			throw new ArgumentException(string.Format("Document contains no signature with name '{0}'", signName));
		}

		/// <summary>
		/// Extracts certificate data w/o private key.
		/// </summary>
		/// <param name="signName">Name of pdf signature.</param>
		/// <returns>The stream of certificate.</returns>
		public Stream ExtractCertificate(string signName)
		{
			SignatureField signatureField;
			this.AssertDocument();
			if ((signatureField = this.Document.Form[signName] as SignatureField) != null)
			{
				if (signatureField.Signature != null)
				{
					return signatureField.ExtractCertificate();
				}

				throw new ArgumentException(string.Format("The named signature from '{0}' document is blank", signName));
			}
			throw new ArgumentException(string.Format("Document contains no signature with name '{0}'", signName));
		}

		/// <summary>
		/// Saves signed version of the input pdf facade to current output file. 
		/// </summary>
		[Obsolete("Please, use Save method with parameter.")]
        public void Save()
        {
            // Requires an output file name given through one of the obsolete constructors.
            if (this.outputFileName == null)
            {
                throw new PdfException("You should use BindPdf and outputFile constructor.");
            }
            this.Save(this.outputFileName);
        }

        /// <summary>
        /// Sets client certificate from pfx X509 certificate.
        /// </summary>
        /// <param name="pfx">PFX certificate. It must contain private key.</param>
        /// <param name="pass">Client password.</param>
        public void SetCertificate(string pfx, string pass)
        {
            // Stored until Close and used only by the Sign overload that builds a PKCS1 signature.
            this.pfx = pfx;
            this.passwd = pass;
        }
        /// <summary>
        /// Gets or sets the signature pdf-template.
        /// </summary>
        public Stream SignatureAppearanceStream
        {
            get
            {
                return this.signatureAppearanceStream;
            }
            // Mirror of SignatureAppearance: a non-null stream clears the template path.
            set
            {
                this.signatureAppearanceStream = value;
                if (value != null)
                {
                    this.signatureAppearance = null;
                }
            }
        }

        /// <summary>
        /// Closes the document.
        /// </summary>
        public override void Close()
        {
            // Resets every setting, including the pending signature and the certificate, so the
            // next bind starts clean.
            base.Close();
            this.outputFileName = null;
            this.signatureAppearance = null;
            this.signatureAppearanceStream = null;

			this.appliedSignature = null;
			this.pageNumber = 0;
			this.partialName = null;
			this.visible = false;
			this.annotationRect = null;

			this.pfx = null;
			this.passwd = null;
			this.inputFileLength = 0;
        }

		private string outputFileName;
		private string signatureAppearance;
		private Stream signatureAppearanceStream;

		private Signature appliedSignature;
		private int pageNumber;
		private string partialName;
		private bool visible;
		private DraneZo.Rectangle annotationRect;

		private string pfx;
		private string passwd;
		private int inputFileLength;
    }
}
