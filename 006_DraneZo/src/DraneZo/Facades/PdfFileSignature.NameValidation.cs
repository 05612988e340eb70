namespace DraneZo.Facades
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;

    using DraneZo.Annotations;
    using DraneZo.Forms;
    using IO = System.IO;
    using System.Security.Cryptography.X509Certificates;
    using DraneZo.Security;

    /// <summary>
    /// PdfFileSignature class
    /// </summary>
    public sealed partial class PdfFileSignature : SaveableFacade
    {
        /// <summary>
        /// Output file path.
        /// </summary>
        private string outputFilePath = null;

        /// <summary>
        /// Signature image path.
        /// </summary>
        private string appearanceFile = null;

        /// <summary>
        /// Signature image stream.
        /// </summary>
        private System.IO.Stream appearanceStream = null;

        /// <summary>
        /// Signature attributes.
        /// </summary>
        private Signature signature = null;

        /// <summary>
        /// Page index for new signature.
        /// </summary>
        private int signaturePage = 1;

        /// <summary>
        /// Signature name for existing signature.
        /// </summary>
        private string signatureName = null;

        /// <summary>
        /// Signature visibility flag.
        /// </summary>
        private bool signatureVisible = true;

        /// <summary>
        /// Signature rectangle.
        /// </summary>
        private Rectangle signatureRectangle = null;

        /// <summary>
        /// Signature PFX certificate path.
        /// </summary>
        private string certificateFile = null;

        /// <summary>
        /// Signature PFX certificate password.
        /// </summary>
        private string certificatePassword = null;

        /// <summary>
        /// Length of the bound document.
        /// </summary>
        private int documentLength;

        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(string inputFile, string outputFile)
        {
            this.BindPdf(inputFile);
            this.outputFilePath = outputFile;
        }
        
        public PdfFileSignature(Document document)
            : base(document)
        {
            // The length is captured only when the underlying input stream exists and is readable.
            // Otherwise it stays 0, and CoversWholeDocument reports false for any signature whose
            // byte range ends past offset 0.
            if (document.pdfDocument != null && document.pdfDocument.GetInputStream() != null && document.pdfDocument.GetInputStream().CanRead) 
            {
                documentLength = (int)document.pdfDocument.GetInputStream().Length;
            }
        }

        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(Document document, string outputFile)
            : this(document)
        {
            this.outputFilePath = outputFile;
        }
    
        /// <summary>
        /// Validate <see cref="SignatureName"/> for using.
        /// </summary>
        /// <param name="signName"><see cref="SignatureName"/>.</param>
        /// <exception cref="ArgumentException">exception may be thrown.</exception>
        private void ValidateSignatureName(SignatureName signName)
        {
            this.AssertDocument();
            // A missing field and a field without a signature are reported separately; both raise
            // ArgumentException.
            if (signName.GetSignatureField() == null)
            {
                throw new ArgumentException(string.Format(StringTable2.GetString2(-1499994230) /* Signature [{0}] not found */, signName.FullName));
            }

            if (signName.GetSignature() == null)
            {
                throw new ArgumentException(string.Format(StringTable2.GetString2(-1499994296) /* Not Signature [{0}] */, signName));
            }
        }

        /// <summary>
        /// Tries to validate signature name.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="validateException">Exception.</param>
        /// <returns>Returns True if signature name is valid.</returns>
        private bool TryValidateSignatureName(SignatureName signName, out SystemException validateException)
        {
            try
            {
                // Any SystemException from the checks, including ArgumentException, is returned
                // through the out parameter instead of being thrown.
                this.ValidateSignatureName(signName);
                validateException = null;
                return true;
            }
            catch (SystemException ex)
            {
                validateException = ex;
                return false;
            }
        }

        /// <summary>
        /// Validate signature name for using.
        /// </summary>
        /// <param name="sigName">Signature name.</param>
        /// <exception cref="ArgumentException">exception may be thrown.</exception>
        private void ValidateSignatureName(string sigName)
        {
            this.AssertDocument();
            // The name must resolve to a SignatureField that carries a signature; an unsigned
            // field is reported as not found.
            if (!(this.Document.Form[sigName] is SignatureField) || (this.Document.Form[sigName] as SignatureField).Signature == null)
            {
                throw new ArgumentException(string.Format(StringTable2.GetString2(-1499994258) /* Signature [{0}] not found */, sigName));
            }
        }

        /// <summary>
        /// Validate signature name for creating.
        /// </summary>
        /// <param name="signName">signature name.</param>
        /// <exception cref="ArgumentException">exception may be thrown.</exception>
        private void ValidateNewSignatureName(string signName)
        {
            this.AssertDocument();
            // Only a field that already carries a signature blocks the name. An unused name or
            // another type of field passes.
            if ((this.Document.Form[signName] is SignatureField) && (this.Document.Form[signName] as SignatureField).Signature != null)
            {  
                throw new ArgumentException(string.Format(StringTable2.GetString2(-1499994424) /* Field [{0}] already has signature */, signName));
            }
        }

        /// <summary>
        /// Validate signature for signing.
        /// </summary>
        /// <param name="sig">The signature.</param>
        private void ValidateSignature(Signature sig)
        {
            // Only one signature can be pending per instance. It is cleared when SaveSigned
            // finishes.
            if (this.signature != null)
            {
                throw new PdfException(StringTable2.GetString2(-1499994442) /* New signature cannot created on unsaved instance. */);
            }

            // Certify also passes through this check, so a certified document rejects a second
            // certification as well as an ordinary signature.
            if (this.Document.HasCertification()) 
            {
                throw new PdfException(StringTable2.GetString2(-1500074969) /* Document is certified. To certify another signature use Certify(...). */);
            }

            // When GetPdfVersion returns 2, PKCS1 and PKCS7 signatures are refused; other
            // Signature types pass.
            if (this.Document.pdfDocument.GetPdfVersion() == 2) 
            {
                if (sig is PKCS1 || sig is PKCS7)
                {
                    throw new DeprecatedFeatureException(StringTable2.GetString2(-1499994593) /* The used signature method is deprecated. Use signature method which available in Signature.Crypto. */);
                }
            }
        }

        /// <summary>
        /// Gets new signature field name.
        /// </summary>
        /// <returns>New signature field name.</returns>
        private string GenerateUniqueSignatureName()
        {
            return GenerateUniqueSignatureName(this.Document);
        }

        /// <summary>
        /// Gets a signature field name that is not used in the document.
        /// </summary>
        /// <param name="document">The document.</param>
        /// <returns>New signature field name.</returns>
        internal static string GenerateUniqueSignatureName(Document document)
        {
            // Indexes start at 1 on every call and the first name not found in the form is
            // returned. After a generated field is removed, its name can be handed out again.
            int index = 1;
            string name;
            do
            {
                name = string.Format(StringTable2.GetString2(-1499994681), index);
                index++;
            }
            while (document.Form.FindField(name) != null);

            return name;
        }
        
        /// <summary>
        /// Create new signature field on page.
        /// </summary>
        /// <param name="pageForSignature">The page for signature.</param>
        /// <param name="visible">Indicates if the signature is visible.</param>
        /// <param name="sigRect">The signature annotation rectangle.</param>
        /// <returns>New signature field.</returns>
        internal static SignatureField CreateSignatureField(Page pageForSignature, bool visible, Rectangle sigRect)
        {
            Rectangle sigField;
            if (!visible)
            {
                // An invisible field always gets the trivial rectangle, even when sigRect is
                // given.
                sigField = Rectangle.Trivial;
            }
            else if (sigRect == null)
            {
                // A visible field without a rectangle gets a default box from (10, 10) to (110,
                // 110), which is 100 units on each side.
                sigField = new Rectangle(10d, 10d, 110d, 110d, true);
            }
            else
            {
                sigField = sigRect;
            }

            return new SignatureField(pageForSignature, sigField);
        }

        /// <summary>
        /// Gets or sets path to signature appearance.
        /// </summary>
        public string SignatureAppearance
        {
            get
            {
                return this.appearanceFile;
            }

            set 
            {
                this.appearanceFile = value;
                // A non-null path clears the appearance stream. Assigning null leaves the stream
                // as it is.
                if (value != null)
                {
                    this.appearanceStream = null;
                }
            }
        }

        /// <summary>
        /// Gets flag indicates, that Document has LTV information.
        /// </summary>
        public bool IsLtvEnabled
        {
            get 
            {
                LtvStore ltvInfo = this.Document.GetCatalogValue(StringTable2.GetString2(-1500074692)) as LtvStore;
                // A missing catalog entry, or one that is not an LtvStore, means the document has
                // no LTV information.
                if (ltvInfo == null)
                    return false;
                // An LtvStore that holds no certificates counts as not LTV-enabled.
                return ltvInfo.GetCertificatesByHash().Count > 0;
            }
        }

        /// <summary>
        /// Open a document that will be signed.
        /// </summary>
        /// <param name="inputFile">The input file path.</param>
        public override void BindPdf(string inputFile)
        {
            // The length is taken from the file on disk before binding, and CoversWholeDocument
            // compares signature byte ranges against it. It is held as int to match the int
            // ByteRange values.
            this.documentLength = (int)new FileInfo(inputFile).Length;
            base.BindPdf(inputFile);
        }

        /// <summary>
        /// Open a document that will be signed.
        /// </summary>
        /// <param name="inputStream">The input file stream.</param>
        public override void BindPdf(System.IO.Stream inputStream)
        {
            // Reading Length requires a seekable stream. The length is read before base.BindPdf
            // consumes the stream.
            this.documentLength = (int)inputStream.Length;
            base.BindPdf(inputStream);
        }

        /// <summary>
        /// Resets SigFlags when no signatures remain and updates the document.
        /// </summary>
        private void UpdateSignatureFlags()
        {
            // SigFlags are reset to 0 only when no signed field is left; otherwise they stay as
            // they are.
            if (this.GetSignatureNames(true).Count == 0)
                this.Document.Form.SetSigFlags(0);

            // The incremental update runs between BeginUpdate and EndUpdate, and the finally block
            // guarantees EndUpdate even if Apply throws.
            Document.BeginUpdate();
            try
            {
                IncrementalUpdater updater = new IncrementalUpdater();
                updater.Apply(this.Document);
            }
            finally
            {
                Document.EndUpdate();
            }
        }

        /// <summary>
        /// Save signed document to file.
        /// </summary>
        /// <param name="outputFile">output file path</param>
        public override void Save(string outputFile)
        {
            AssertDocument();

            // FileMode.Create truncates an existing file at this path before the signed bytes are
            // written.
            using (var fs = new FileStream(outputFile, FileMode.Create))
            {
                Save(fs);        
            }
        }

        /// <summary>
        /// Save signed document to stream.
        /// </summary>
        /// <param name="outputStream">output stream</param>
        public override void Save(System.IO.Stream outputStream)
        {
            AssertDocument();

            // The password stays null when there is no reader or decoder, or when the decoder's
            // password is null or empty. The copies in SaveSigned are then opened without a
            // password.
            string password = null;

            if (this.Document.pdfDocument.GetFileReader() != null)
            {
                if(this.Document.pdfDocument.GetFileReader().GetDecoder() != null
                   && !string.IsNullOrEmpty(this.Document.pdfDocument.GetFileReader().GetDecoder().GetPassword()))
                {
                    password = this.Document.pdfDocument.GetFileReader().GetDecoder().GetPassword();
                }
            }

            this.SaveSigned(this.Document.pdfDocument.GetInputStream(), outputStream, password);
        }

        /// <summary>
        /// Reopens the input document and rewrites it if its cross-reference data is incomplete.
        /// </summary>
        /// <param name="input">The input stream.</param>
        /// <param name="password">The document password.</param>
        /// <param name="optionsOpenDocument">The options used to open the document.</param>
        /// <returns>The stream to be signed.</returns>
        private IO::Stream PrepareInputStream(IO::Stream input, string password, ItemPair optionsOpenDocument)
        {
            // The input is opened the same way as in SaveSigned: with the password when one is
            // known, and without one otherwise.
            var localDoc = password == null
                               	? new Document(input)
                               	: new Document(input, password, false);
            // Open options of the bound document, when present, are applied to this copy as well.
            if (optionsOpenDocument != null)
                ((IReferenceHolder)localDoc).SetOptionsOpenDocument(optionsOpenDocument);
            //cheking that document is changed
            Rectangle2 xrefs = localDoc.pdfDocument.GetFileReader().GetDecoder().GetParent().GetCursor();
            // An incrementally updated file, or one whose cross-reference count matches the
            // expected count, is signed as it is, and the original stream is returned untouched.
            if (localDoc.IsIncremental() || xrefs.Count == xrefs.GetExpectedCount())
            {
                return input;
            }
            // Otherwise the document is rewritten into memory with xref gaps disallowed, so the
            // copy that gets signed starts from complete cross-reference data. The signed output
            // is then built on the rewritten bytes, not the original ones.
            var output = new IO::MemoryStream();
            localDoc.IsXrefGapsAllowed = false;
            localDoc.Save(output);
            return output;
        }

        /// <summary>
        /// Saving Signature document
        /// </summary>
        /// <param name="input">The input stream.</param>
        /// <param name="output">The output stream.</param>
        /// <param name="password">The document password.</param>
        private void SaveSigned(IO.Stream input, IO.Stream output, string password)
        {
            try
            {
            // A pending signature from a Sign or Certify call is applied to a copy of the bound
            // input, so the result is written on top of the original bytes. Without a pending
            // signature, the bound document is saved as it is.
            if (this.signature != null)
            {
                var optionsOpenDocument = ((IReferenceHolder)this.Document).GetOptionsOpenDocument();
                // The input may be replaced by a rewritten copy when its cross-reference data is
                // incomplete; see PrepareInputStream.
                input = this.PrepareInputStream(input, password, optionsOpenDocument);
                // The output first receives the unsigned bytes. The document opened on it below
                // then signs into that same stream.
                DoubleComparer.CopyStream(input, output);
                // Rewinding lets the document opened below read the copied bytes from the start.
                if (output.CanSeek)
                {
                    output.Seek(0, IO::SeekOrigin.Begin);
                }
                // The password found in Save is needed to open an encrypted copy. Null opens the
                // copy without a password.
                var localDoc = password == null ? new Document(output) : new Document(output, password, false);
                // The copy that gets signed takes over the access permissions of the bound
                // document.
                localDoc.SetAccessPermission(this.Document.GetAccessPermission());
                if (optionsOpenDocument != null) ((IReferenceHolder)localDoc).SetOptionsOpenDocument(optionsOpenDocument);

                for (int i = 0; i < localDoc.pdfDocument.GetCatalog().GetParent().ToArray().Length; i++)
                {
                    IContentBuilder digitalSignatureCollection = localDoc.pdfDocument.GetCatalog().GetParent();
                    ContentSpan name = digitalSignatureCollection.ToArray()[i];
                    IDrawingContext sigField = digitalSignatureCollection.GetItem(name);
                    digitalSignatureCollection.SetFlag(sigField, false);
                }

                // The appearance file is opened read-only with shared read access and is disposed
                // after signing. The setters keep the two appearance sources exclusive, so at most
                // one of them is set here.
                if (this.appearanceFile != null)
                {
                    this.signature.contentStream = new FileStream(this.appearanceFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                else
                {
                    if (this.appearanceStream != null)
                    {
                        // A seekable appearance stream is rewound so that an earlier read does not
                        // leave the image partly consumed. A non-seekable one is used from its
                        // current position.
                        if (this.appearanceStream.CanSeek)
                        {
                            this.appearanceStream.Seek(0, IO::SeekOrigin.Begin);
                        }

                        // The caller's stream becomes the signature content stream and is disposed
                        // after signing. The same stream object therefore cannot supply an
                        // appearance for a later save.
                        this.signature.contentStream = this.appearanceStream;
                    }
                }

                try
                {
                    // A name set by a Sign overload that takes a name signs an existing field in the
                    // copy. If the name does not resolve to a SignatureField there, a new field of
                    // that name is created as below.
                    SignatureField sig = this.signatureName != null ? localDoc.Form[this.signatureName] as SignatureField : null;
                    if (sig != null) 
                    {
                        // An invisible signature gets the trivial rectangle. A visible one keeps
                        // the field's own rectangle unless a rectangle was given to Sign.
                        if (!this.signatureVisible)
                        {
                            sig.Rect = Rectangle.Trivial;
                        }
                        else if (this.signatureRectangle != null)
                        {
                            sig.Rect = this.signatureRectangle;
                        }

                        sig.Sign(this.signature);
                    } 
                    else 
                    {
                        // Otherwise a new field is created on the page passed to Sign. The page
                        // number is not range-checked here.
                        SignatureField field = PdfFileSignature.CreateSignatureField(localDoc.Pages[this.signaturePage], this.signatureVisible, this.signatureRectangle);

                        string name = this.signatureName ?? this.GenerateUniqueSignatureName();
                        field.PartialName = name;
                        localDoc.Form.Add(field, this.signaturePage);
                        // The new field is saved into the document before signing. It is then looked
                        // up again by its name, so Sign runs on the field as the saved form
                        // holds it.
                        localDoc.pdfDocument.SetIncremental(false);
                        localDoc.Save();
                        field = localDoc.Form[name] as SignatureField;
                        field.Sign(this.signature);
                    }
                }
                finally
                {
                    // The appearance file opened above is closed even when signing throws.
                    if (this.appearanceFile != null && this.signature.contentStream != null)
                    {
                        this.signature.contentStream.Dispose();
                    }
                }
                
            } 
            else 
            {
                this.Document.Save(output);
            }
            }
            finally
            {
            // Both a file-opened appearance and a caller-supplied appearance stream end up
            // disposed here.
            if (this.signature != null && this.signature.contentStream != null)
            {
                this.signature.contentStream.Dispose();
            }

            // Clearing the pending signature lets ValidateSignature accept the next Sign or
            // Certify call, also when signing throws. Until this runs, a second Sign call throws.
            this.signature = null;
            }
        }

        /// <summary>
        /// Sign method with sigReason and sigContact and SigLocation information.
        /// </summary>
        /// <param name="page">page number to place the signature;
        /// setting the value less than 1 or higher than the page count of the pdf document
        /// will lead to unexpected errors.</param>
        /// <param name="SigReason">The signature reason.</param>
        /// <param name="SigContact">The signature contact information.</param>
        /// <param name="SigLocation">The signature location.</param>
        /// <param name="visible">Indicates whether the signature should be visible.</param>
        /// <param name="annotRect">Annotation rectangle for signature.</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect)
        {
            if (this.certificateFile == null) 
            {
                throw new PdfException(StringTable2.GetString2(-1499994648) /* You need to set signature certificate to use default signing methods. */);
            }

            // This default path always builds a PKCS1 signature, so ValidateSignature refuses it
            // on a document whose GetPdfVersion returns 2.
            this.Sign(page, SigReason, SigContact, SigLocation, visible, annotRect, new PKCS1(this.certificateFile, this.certificatePassword));
        }

        /// <summary>
        /// Sign method with sigReason and sigContact and SigLocation information.
        /// </summary>
        /// <param name="page">page number to place the signature;
        /// setting the value less than 1 or higher than the page count of the pdf document
        /// will lead to unexpected errors.</param>
        /// <param name="SigReason">The signature reason.</param>
        /// <param name="SigContact">The signature contact information.</param>
        /// <param name="SigLocation">The signature location.</param>
        /// <param name="visible">Indicates whether the signature should be visible.</param>
        /// <param name="annotRect">Annotation rectangle for signature.</param>
        /// <param name="sig">The signature.</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            this.ValidateSignature(sig);

            this.signaturePage = page;
            this.signatureName = null;
            this.signature = sig;
            this.signature.Reason = SigReason;
            this.signature.ContactInfo = SigContact;
            this.signature.Location = SigLocation;
            this.signatureVisible = visible;
            // System.Drawing.Rectangle defines Bottom as Y + Height, so Bottom - Height equals Y.
            // Worked example: X=100, Y=50, Width=200, Height=80 gives the arguments (100, 130,
            // 300, 50).
            this.signatureRectangle = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Sign existing signature with full set parameters.
        /// </summary>
        /// <param name="page">page number to place the signature;
        /// setting the value less than 1 or higher than the page count of the pdf document
        /// will lead to unexpected errors.</param>
        /// <param name="visible">Indicates whether the signature should be visible.</param>
        /// <param name="annotRect">Annotation rectangle for signature.</param>
        /// <param name="sig">The signature.</param>
        public void Sign(int page, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            this.Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        /// <summary>
        /// Sign existing signature with sigName and sigReason and sigContact and sigLocation.
        /// </summary>
        /// <param name="SigName">The signature field name.</param>
        /// <param name="SigReason">The signature reason.</param>
        /// <param name="SigContact">The signature contact information.</param>
        /// <param name="SigLocation">The signature location.</param>
        /// <param name="sig">The signature.</param>
        public void Sign(string SigName, string SigReason, string SigContact, string SigLocation, Signature sig)
        {
            this.ValidateSignature(sig);
            // Only a field that already carries a signature is rejected here. SaveSigned later
            // signs only when the name resolves to a signature field.
            this.ValidateNewSignatureName(SigName);

            this.signatureName = SigName;

            this.signature = sig;
            this.signature.Reason = SigReason;
            this.signature.ContactInfo = SigContact;
            this.signature.Location = SigLocation;
            this.signatureVisible = true;
            this.signatureRectangle = null;
        }
        
        /// <summary>
        /// Add signature field to page.
        /// Allows specification of field name, reason and contact property for signature.
        /// These parameters can be changed after field creation.
        /// </summary>
        /// <param name="page">page number to place the signature;
        /// setting the value less than 1 or higher than the page count of the pdf document will lead to unexpected errors.</param>
        /// <param name="SigName">The signature field name.</param>
        /// <param name="SigReason">The signature reason.</param>
        /// <param name="SigContact">The signature contact information.</param>
        /// <param name="SigLocation">The signature location.</param>
        /// <param name="visible">Indicates whether the signature should be visible.</param>
        /// <param name="annotRect">Bounds of the signature.</param>
        /// <param name="sig">The signature.</param>
        public void Sign(int page, string SigName, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            this.ValidateSignature(sig);

            this.signaturePage = page;
            this.signature = sig;
            this.signatureName = SigName;
            this.signature.Reason = SigReason;
            this.signature.ContactInfo = SigContact;
            this.signature.Location = SigLocation;
            this.signatureVisible = visible;
            // This is the same conversion as in the shorter overload: X=100, Y=50, Width=200,
            // Height=80 gives (100, 130, 300, 50).
            this.signatureRectangle = new Rectangle((double)annotRect.Left, (double)annotRect.Bottom, (double)(annotRect.Left + annotRect.Width),(double)(annotRect.Bottom - annotRect.Height), true);
        }

        /// <summary>
        /// Sign existing signature with sigName and sigReason and sigContact and sigLocation.
        /// </summary>
        /// <param name="SigName">The signature field name.</param>
        /// <param name="sig">The signature.</param>
        public void Sign(string SigName, Signature sig)
        {
            this.Sign(SigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// Gets a value indicating whether the document is certified with access permissions, or is signed with ordinary signature.
        /// </summary>
        /// <returns>True if document is certified and otherwise returns false.</returns>
        public bool IsCertified
        {
            get
            {
                this.AssertDocument();
                return this.Document.HasCertification();
            }
        }
            
        /// <summary>
        /// Gets certification docmdp access permissions.
        /// </summary>
        /// <returns>Document certification Access Permission object.</returns>
        /// <exception cref="PdfException">exception may be thrown.</exception>
        public DocMDPAccessPermissions GetAccessPermissions()
        {
            this.AssertDocument();
            // The first signature whose DocMDP transform carries CertificationPermissions decides
            // the result; later ones are not examined.
            foreach (DraneZo.Annotations.WidgetAnnotation annotation in this.Document.Form)
            {
                SignatureField sigField = (annotation as DraneZo.Forms.Field) as SignatureField;
                if (sigField == null)
                {
                    continue; 
                }

                if (sigField.Signature != null && sigField.Signature.GetSignatureInfos() != null)
                {
                    foreach (SignatureEntry transformParams in sigField.Signature.GetSignatureInfos())
                    {
                        if (transformParams.GetTransformMethod().ToString() == SignatureConstants.DocMDP)
                        {
                            if ((transformParams.GetTransformParams() as CertificationPermissions) != null)
                            {
                                // The stored access level value is cast directly to
                                // DocMDPAccessPermissions.
                                return (DocMDPAccessPermissions)(transformParams.GetTransformParams() as CertificationPermissions).GetAccessLevel().GetValue();
                            }
                        }
                    }
                }
            }

            // This is reached when no signature carries DocMDP certification permissions,
            // including when the form has no signatures at all.
            throw new PdfException(StringTable2.GetString2(-1499994713) /* Document is not certified. */);
        }

        /// <summary>
        /// Create certification signature field on page.
        /// </summary>
        /// <param name="page">page number to place the signature</param>
        /// <param name="SigReason">The signature reason.</param>
        /// <param name="SigContact">The signature contact information.</param>
        /// <param name="SigLocation">The signature location.</param>
        /// <param name="visible">Indicates whether the signature should be visible.</param>
        /// <param name="annotRect">Annotation rectangle for signature.</param>
        /// <param name="docMdpSignature">The certification signature.</param>
        public void Certify(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, DocMDPSignature docMdpSignature)
        {
            var sig = docMdpSignature.CreateSignature();
            sig.Reason = SigReason;
            sig.ContactInfo = SigContact;
            sig.Location = SigLocation;
            this.Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        /// <summary>
        /// Create certification signature field on page.
        /// Allows specification of field name and Certification SigFlag of signature.
        /// </summary>
        /// <param name="sigName">The signature field name.</param>
        /// <param name="docMdpSignature">The certification signature.</param>
        public void Certify(string sigName, DocMDPSignature docMdpSignature)
        {
            var sig = docMdpSignature.CreateSignature();
            // Reason, contact and location come from the signature built by docMdpSignature and
            // are passed on unchanged.
            this.Sign(sigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// Gets all signature field names in document.
        /// </summary>
        /// <param name="onlyActive">Indicates whether names should be including only the signature fields with actually attached signature or all available names.</param>
        /// <returns>List of <see cref="string"/> objects containing all signature names.</returns>
        [Obsolete("The method can produce the same signature names, which cannot be distinguished during verification. Use GetSignatureNames(bool onlyActive) instead.")]
        public IList<string> GetSignNames(bool onlyActive = true)
        {
            this.AssertDocument();
            
            List<string> retVal = new List<string>();
            foreach (var sigName in this.GetSignatureNames(onlyActive))
            {
                retVal.Add(sigName.Name);
            }

            return retVal;
        }
        
        /// <summary>
        /// Gets names of fields without signatures.
        /// </summary>
        /// <returns>List of <see cref="string"/> objects containing all blank signature field names.</returns>
        [Obsolete("Use GetBlankSignatureNames() instead.")]
        public IList<string> GetBlankSignNames()
        {
            List<string> retVal = new List<string>();
            IList<SignatureName> lst = this.GetBlankSignatureNames();

            foreach (var sigName in lst)
            {
                retVal.Add(sigName.Name);
            }

            return retVal;
        }

        [Obsolete("ContainsSignature should be used instead of IsContainSignature.")]
        public bool IsContainSignature() 
        { 
            return this.ContainsSignature(); 
        }

        /// <summary>
        /// Indicates whether the document contains at least one signature.
        /// </summary>
        /// <returns>True if the document contains a signature.</returns>
        public bool ContainsSignature()
        {
            // Only fields that carry a signature are counted.
            return this.GetSignNames(true).Count > 0;
        }

        /// <summary>
        /// Gets indicating does this signed document contains UsageRights signature.
        /// </summary>
        /// <returns>True if doc contains UsageRights signature.</returns>
        public bool ContainsUsageRights()
        {
            // Usage rights are found either among a signature's transform entries or as a key of
            // the catalog's permissions dictionary. The same key string is checked in both places.
            foreach (DraneZo.Annotations.WidgetAnnotation annotation in this.Document.Form)
            {
                SignatureField sigField = (annotation as Field) as SignatureField;
                if (sigField == null)
                {
                    continue; 
                }

                if (sigField.Signature != null && sigField.Signature.GetSignatureInfos() != null)
                {
                    foreach (SignatureEntry transformParams in sigField.Signature.GetSignatureInfos())
                    {
                        if (transformParams.GetTransformMethod().ToString() == StringTable2.GetString2(-1500063085))
                        {
                            return true;
                        }
                    }
                }
            }

            // A catalog without a permissions dictionary is skipped.
            if (this.Document.pdfDocument.GetCatalog().GetPermissions() != null)
            {
                foreach (KeyValuePair<string, IDocumentNode2> entry in this.Document.pdfDocument.GetCatalog().GetPermissions())
                {
                    if (entry.Key == StringTable2.GetString2(-1500063085)) 
                    {
                    	return true;
                    }
                }
            }

            return false; 
        }

        [Obsolete("CoversWholeDocument should be used instead of IsCoversWholeDocument.")]
        public bool IsCoversWholeDocument(string signName) 
        { 
            return this.CoversWholeDocument(signName); 
        }

        /// <summary>
        /// Checks whether specified signature covers whole document.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>True if signature covers whole document.
        /// False - if not. For example part of document was changed after signing.</returns>
        [Obsolete("CoversWholeDocument(SignatureName) should be used instead.")]
        public bool CoversWholeDocument(string signName)
        {
            this.AssertDocument();
            this.ValidateSignatureName(signName);

            SignatureField sigField = this.Document.Form[signName] as SignatureField;
            return this.CoversWholeDocument(new SignatureName(sigField));
        }
        
        /// <summary>
        /// Checks whether specified signature covers whole document.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>True if signature covers whole document.
        /// False - if not. For example part of document was changed after signing.</returns>
        public bool CoversWholeDocument(SignatureName signName)
        {
            this.AssertDocument();
            this.ValidateSignatureName(signName);

            // ByteRange holds two offset and length pairs: the bytes before the signature contents
            // and the bytes after them. Only the first offset and the end of the second pair are
            // needed here.
            int[] byteRange = signName.GetSignatureField().Signature.ByteRange;
            int firstPartStart = byteRange[0];
            int secondPartStart = byteRange[2];
            int secondPartLen = byteRange[3];
            // A first range that does not start at offset 0 leaves leading bytes outside the
            // signature, so it cannot cover the whole file.
            if (firstPartStart != 0)
            {
                return false;
            }

            // Worked example: a ByteRange of [0, 840, 960, 3040] ends at 960 + 3040 = 4000. If the
            // bound length is 4000, the signature covers the whole file. If a later incremental
            // update grew the file to 4500 bytes, the end no longer matches and the result is
            // false.
            return (secondPartStart + secondPartLen) == this.documentLength;
        }

        /// <summary>
        /// Gets revision number for given signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>Revision number for signature.</returns>
        [Obsolete("GetRevision(SignatureName) should be used instead of GetRevision(string).")]
        public int GetRevision(string signName)
        {
            this.AssertDocument();
            this.ValidateSignatureName(signName);

            return this.GetRevision(new SignatureName(this.Document.Form[signName] as SignatureField));
        }
        /// <summary>
        /// Gets revision number for given signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>Revision number for signature.</returns>
        public int GetRevision(SignatureName signName)
        {
            this.AssertDocument();
            this.ValidateSignatureName(signName);

            // There is one slot per signed field; the loop below fills the slots and they are then
            // sorted.
            int[] revisionLengths = new int[this.GetTotalRevision()];

            int count = 0;
            foreach (var name in this.GetSignatureNames(true))
            {
                if (name.HasSignature)
                {
                    // The end of each signature's second byte range is the length of the file
                    // revision it signed, so these offsets order the signatures by revision.
                    revisionLengths[count++] = name.GetSignature().ByteRange[2] + name.GetSignature().ByteRange[3];
                }
            }

            Array.Sort(revisionLengths);
            int fileLength = signName.GetSignature().ByteRange[2] + signName.GetSignature().ByteRange[3];
            // The revision is the 1-based rank of this signature's end offset. Worked example: end
            // offsets 9000, 4000 and 6500 sort to [4000, 6500, 9000], so a signature ending at
            // 6500 is found at index 1 and reports revision 2. Array.BinarySearch returns a
            // negative value when the offset is absent, which gives a result of zero or less.
            int revision = Array.BinarySearch(revisionLengths, fileLength) + 1;
            return revision;
        }

        /// <summary>
        /// Gets number of all signatures revision in document.
        /// </summary>
        /// <returns>Number of all signatures revisions.</returns>
        public int GetTotalRevision()
        {
            this.AssertDocument();
            return this.GetSignatureNames(true).Count;
        }

        /// <summary>
        /// Remove signature from document.
        /// </summary>
        /// <param name="signName">Signature name in document.</param>
        private void DeleteSignature(SignatureName signName)
        {
            this.ValidateSignatureName(signName);

            // The whole field is removed from the form, not only its signature.
            this.Document.Form.Delete(signName.FullName);
            // With the field detached, this SignatureName fails later validation as not found.
            signName.SetSignatureField(null);
        }

        /// <summary>
        /// Remove signature from document.
        /// </summary>
        /// <param name="signName">Signature name in document.</param>
        [Obsolete("Use RemoveSignature(SignatureName) instead.")]
        public void RemoveSignature(string signName)
        {
            this.AssertDocument();
            this.RemoveSignature(new SignatureName(this.Document.Form[signName] as SignatureField));
        }
        /// <summary>
        /// Remove signature from document.
        /// </summary>
        /// <param name="signName">Signature name in document.</param>
        public void RemoveSignature(SignatureName signName)
        {
            this.AssertDocument();
            // Removal is refused on a certified document.
            if (this.Document.HasCertification()) 
            {
                throw new PdfException(StringTable2.GetString2(-1500074969) /* Document is certified. To certify another signature use Certify(...). */);
            }

            this.DeleteSignature(signName);
            this.UpdateSignatureFlags();
        }

        /// <summary>
        /// Remove signature from document.
        /// </summary>
        /// <param name="signName">Signature name in document.</param>
        /// <param name="removeField">remove field after signature has been removed.</param>
        [Obsolete("Use RemoveSignature(SignatureName, bool) instead.")]
        public void RemoveSignature(string signName, bool removeField)
        {
            this.RemoveSignature(new SignatureName(this.Document.Form[signName] as SignatureField), removeField);
        }

        /// <summary>
        /// Remove signature from document.
        /// </summary>
        /// <param name="signName">Signature name in document.</param>
        /// <param name="removeField">remove field after signature has been removed.</param>
        public void RemoveSignature(SignatureName signName, bool removeField)
        {
            // Removing the field goes through the certification check. Clearing the signature
            // while keeping the field does not.
            if (removeField)
            {
                this.RemoveSignature(signName);
                return;
            }

            this.ValidateSignatureName(signName);
            // The field stays in the form; only its signature is cleared.
            signName.GetSignatureField().ClearSignature();

            this.UpdateSignatureFlags();
        }
        
        /// <summary>
        /// Remove all signatures from document.
        /// </summary>
        public void RemoveSignatures()
        {
            this.AssertDocument();

            IList<SignatureName> sigNames = this.GetSignatureNames(true);
            // When there are no signatures, nothing is deleted and no incremental update is
            // applied.
            if (sigNames.Count == 0)
            {
                return;
            }

            // All signed fields are deleted first, then a single flag and incremental update
            // follows.
            foreach (var sigName in sigNames)
            {
                this.DeleteSignature(sigName);
            }

            this.UpdateSignatureFlags();
        }

        /// <summary>
        /// This function returns true, if the last signature is valid.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>This function returns true, if the last signature is valid.</returns>
        [Obsolete("The method is deprecated and will be deleted in 25.1 version. Use VerifySignature method instead.")]
        public bool VerifySigned(string signName)
        {
            return this.VerifySignature(signName);
        }

        /// <summary>
        /// Gets name of person, owner of a signature certificate.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>Person name.</returns>
        [Obsolete("Use GetSignerName(SignatureName) instead.")]
        public string GetSignerName(string signName)
        {
            this.ValidateSignatureName(signName);
            return ((this.Document.Form[signName] as SignatureField).Signature).Authority;
        }
        /// <summary>
        /// Gets name of person, owner of a signature certificate.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>Person name.</returns>
        public string GetSignerName(SignatureName signName)
        {
            this.ValidateSignatureName(signName);
            return signName.GetSignature().Authority;
        }

        /// <summary>
        /// Gets signing date.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>Signing time.</returns>
        [Obsolete("Use GetDateTime(SignatureName) instead.")]
        public DateTime GetDateTime(string signName)
        {
            this.ValidateSignatureName(signName);
            return ((this.Document.Form[signName] as SignatureField).Signature).Date;
        }
        /// <summary>
        /// Gets signing date.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>Signing time.</returns>
        public DateTime GetDateTime(SignatureName signName)
        {
            this.ValidateSignatureName(signName);
            return signName.GetSignature().Date;
        }

        /// <summary>
        /// Gets signing reason, as specified by the signer.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>Signing reason.</returns>
        [Obsolete("Use GetReason(SignatureName) instead.")]
        public string GetReason(string signName)
        {
            this.ValidateSignatureName(signName);
            return ((this.Document.Form[signName] as SignatureField).Signature).Reason;
        }

        /// <summary>Gets handwritten signature.</summary>
        /// <param name="signName">Name of Signature.</param>
        /// <returns>Stream with signature image.</returns>
        [Obsolete("Use ExtractImage(SignatureName) method instead.")]
        public IO.Stream ExtractImage(string signName)
        {
            this.AssertDocument();
            SignatureField sig = this.Document.Form[signName] as SignatureField;
            if (sig == null)
            {
                throw new ArgumentException(string.Format(StringTable2.GetString2(-1499994230) /* Signature [{0}] not found */, signName));
            }

            if (sig.Signature != null)
            {
                return sig.ExtractImage();
            }

            throw new ArgumentException(string.Format(StringTable2.GetString2(-1499994296) /* Not Signature [{0}] */, signName));
        }
        /// <summary>Gets handwritten signature.</summary>
        /// <param name="signName">Name of Signature.</param>
        /// <returns>Stream with signature image.</returns>
        public IO.Stream ExtractImage(SignatureName signName)
        {
            this.AssertDocument();
            this.ValidateSignatureName(signName);
            return signName.GetSignatureField().ExtractImage();
        }

        /// <summary>
        /// Gets signing reason, as specified by the signer.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>Signing reason.</returns>
        public string GetReason(SignatureName signName)
        {
            this.ValidateSignatureName(signName);
            return signName.GetSignature().Reason;
        }

        /// <summary>
        /// Gets signing location, as specified by the signer.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>Signing location.</returns>
        [Obsolete("Use GetLocation(SignatureName) instead.")]
        public string GetLocation(string signName)
        {
            this.ValidateSignatureName(signName);
            return ((this.Document.Form[signName] as SignatureField).Signature).Location;
        }

        /// <summary>
        /// Gets signing location, as specified by the signer.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>Signing location.</returns>
        public string GetLocation(SignatureName signName)
        {
            this.ValidateSignatureName(signName);
            return signName.GetSignature().Location;
        }

        /// <summary>
        /// Gets contact information of the signer.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>Contact information.</returns>
        [Obsolete("Use GetContactInfo(SignatureName) instead.")]
        public string GetContactInfo(string signName)
        {
            this.ValidateSignatureName(signName);
            return ((this.Document.Form[signName] as SignatureField).Signature).ContactInfo;
        }

        /// <summary>
        /// Gets contact information of the signer.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>Contact information.</returns>
        public string GetContactInfo(SignatureName signName)
        {
            this.ValidateSignatureName(signName);
            return signName.GetSignature().ContactInfo;
        }

        /// <summary>
        /// Checks the validity of a signature.
        /// </summary>
        /// <param name="signName">Signature field name.</param>
        /// <returns>True if the signature is valid.</returns>
        [Obsolete("Use VerifySignature(SignatureName) method instead.")]
        public bool VerifySignature(string signName)
        {
            ValidationResult validationResult;
            return this.VerifySignature(signName, new ValidationOptions(), out validationResult);
        }

        /// <summary>
        /// Checks the validity of a signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>True if the signature is valid.</returns>
        public bool VerifySignature(SignatureName signName)
        {
            ValidationResult validationResult;
            return this.VerifySignature(signName, new ValidationOptions(), out validationResult);
        }

        /// <summary>
        /// Tries to check the validity of a signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="verificationResult">Result of the verification.</param>
        /// <returns>True if the signature is valid.</returns>
        public bool TryVerifySignature(SignatureName signName, out VerificationResult verificationResult)
        {
            ValidationResult validationResult;
            return this.TryVerify(signName, null, new ValidationOptions(), out validationResult, out verificationResult);
        }

        /// <summary>
        /// Tries to check the validity of a signature with the given options.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Result of the certificate validation.</param>
        /// <param name="verificationResult">Result of the verification.</param>
        /// <returns>True if the signature is valid.</returns>
        public bool TryVerifySignature(SignatureName signName, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            return this.TryVerify(signName, null, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Tries to check the validity of a signature with the given certificate and options.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="publicKeyCertificate">Certificate with the public key.</param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Result of the certificate validation.</param>
        /// <param name="verificationResult">Result of the verification.</param>
        /// <returns>True if the signature is valid.</returns>
        public bool TryVerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            return this.TryVerify(signName, publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Tries to check the validity of a signature with the given certificate.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="publicKeyCertificate">Certificate with the public key.</param>
        /// <param name="verificationResult">Result of the verification.</param>
        /// <returns>True if the signature is valid.</returns>
        public bool TryVerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, out VerificationResult verificationResult)
        {
            ValidationResult validationResult;
            return this.TryVerify(signName, publicKeyCertificate, new ValidationOptions(), out validationResult, out verificationResult);
        }

        /// <summary>
        /// Verifies a signature, reporting a failed name check in the verification result.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="publicKeyCertificate">Certificate with the public key, or null.</param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Result of the certificate validation.</param>
        /// <param name="verificationResult">Result of the verification.</param>
        /// <returns>True if the signature is valid.</returns>
        private bool TryVerify(SignatureName signName, X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            SystemException validateException = null;
            if (!this.TryValidateSignatureName(signName, out validateException))
            {
                validationResult = null;
                // A failed name check returns false without throwing. It gives no validation
                // result, and the verification result is built from the exception with an empty
                // name.
                verificationResult = VerificationResult.FromException(string.Empty, validateException);
                return false;
            }

            if (publicKeyCertificate != null)
            {
                return signName.GetSignature().TryVerify(publicKeyCertificate, options, out validationResult, out verificationResult);
            }

            return signName.GetSignature().TryVerify(options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Checks the validity of a signature with the given options.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Result of the certificate validation.</param>
        /// <returns>True if the signature is valid.</returns>
        public bool VerifySignature(SignatureName signName, ValidationOptions options, out ValidationResult validationResult)
        {
            this.ValidateSignatureName(signName);
            return signName.GetSignature().Verify(options, out validationResult);
        }

        /// <summary>
        /// Checks the validity of a signature with the given certificate and options.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="publicKeyCertificate">Certificate with the public key.</param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Result of the certificate validation.</param>
        /// <returns>True if the signature is valid.</returns>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            this.ValidateSignatureName(signName);
            return signName.GetSignature().Verify(publicKeyCertificate, options, out validationResult);
        }

        /// <summary>
        /// Checks the validity of a signature with the given certificate.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="publicKeyCertificate">Certificate with the public key.</param>
        /// <returns>True if the signature is valid.</returns>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate)
        {
            ValidationResult validationResult;
            return this.VerifySignature(signName, publicKeyCertificate, new ValidationOptions(), out validationResult);
        }

        /// <summary>
        /// Gets signature certificate.
        /// </summary>
        /// <param name="signName">Name of Signature.</param>
        /// <returns>Stream with certificate data.</returns>
        [Obsolete("Use ExtractCertificate(SignatureName) method instead.")]
        public IO.Stream ExtractCertificate(string signName)
        {
            this.AssertDocument();
            SignatureField sig = this.Document.Form[signName] as SignatureField;

            if (sig != null)
            {
                if (sig.Signature != null)
                {
                    return sig.ExtractCertificate();
                }

                throw new ArgumentException(string.Format(StringTable2.GetString2(-1499994296) /* Not Signature [{0}] */, signName));
            }

            throw new ArgumentException(string.Format(StringTable2.GetString2(-1499994230) /* Signature [{0}] not found */, signName));
        }

        /// <summary>
        /// Gets signature certificate.
        /// </summary>
        /// <param name="signName">Name of Signature.</param>
        /// <returns>Stream with certificate data.</returns>
        public IO.Stream ExtractCertificate(SignatureName signName)
        {
            this.AssertDocument();
            this.ValidateSignatureName(signName);
            return signName.GetSignatureField().ExtractCertificate();
        }

        /// <summary>
        /// Gets signature certificate.
        /// </summary>
        /// <param name="signName">Name of Signature.</param>
        /// <param name="certificate">Certificate, if any.</param>
        /// <returns>Returns true, if certificate found; otherwise, returns false.</returns>
        public bool TryExtractCertificate(SignatureName signName, out X509Certificate2 certificate)
        {
            this.AssertDocument();
            this.ValidateSignatureName(signName);

            // An invalid name still throws. Only a missing certificate gives false.
            certificate = signName.GetSignatureField().ExtractCertificateObject();
            return certificate != null;
        }

        /// <summary>
        /// Gets signature certificate.
        /// </summary>
        /// <param name="signName">Name of Signature.</param>
        /// <param name="stream">Certificate binary data, if exists;
        /// make sure to close certificate strem after using!</param>
        /// <returns>Returns true, if certificate data found; otherwise, returns false.</returns>
        public bool TryExtractCertificate(SignatureName signName, out System.IO.Stream stream)
        {
            this.AssertDocument();
            this.ValidateSignatureName(signName);

            // An invalid name still throws, and only missing certificate data gives false. The
            // returned stream belongs to the caller.
            stream = signName.GetSignatureField().ExtractCertificate();
            return stream != null;
        }

        /// <summary>
        /// Save file with signature. Save to file which was opened by constructor or by BindPdf method.
        /// </summary>
        [Obsolete("Please, use Save method with parameter.")]
        public void Save()
        {
            // Without an output path from the constructor, this method throws.
            if (this.outputFilePath == null)
            {
                throw new PdfException(StringTable2.GetString2(-1499994758) /* Document has not been opened. Use appropriate constructor or method BindPdf before save. */);
            }

            this.Save(this.outputFilePath);
        }

        /// <summary>
        /// Sets the certificate file and its password used by the default signing methods.
        /// </summary>
        /// <param name="pfx">path to PFX file</param>
        /// <param name="pass">password to PFK file</param>
        public void SetCertificate(string pfx, string pass)
        {
            this.certificateFile = pfx;
            this.certificatePassword = pass;
        }

        /// <summary>
        /// read signature appearance from stream
        /// </summary>
        public System.IO.Stream SignatureAppearanceStream
        {
            get
            {
                return this.appearanceStream;
            }

            set
            {
                this.appearanceStream = value;
                // This mirrors SignatureAppearance: a non-null stream clears the path, and null
                // leaves the path in place.
                if (value != null)
                {
                    this.appearanceFile = null;
                }
            }
        }

        /// <summary>
        /// Interface to clean object
        /// </summary>
        public override void Close()
        {
            base.Close();
            this.outputFilePath = null;
            this.appearanceFile = null;
            this.appearanceStream = null;
            this.signature = null;
            // Close leaves page 0 and invisible, unlike the field initialisers. The Sign overloads
            // that take a page set both again.
            this.signaturePage = 0;
            this.signatureName = null;
            this.signatureVisible = false;
            this.signatureRectangle = null;
            this.certificateFile = null;
            this.certificatePassword = null;
            this.documentLength = 0;
        }
    }
}
