using System;
using System.IO; using System.Collections.Generic; using DraneZo.Security; using System.Security.Cryptography.X509Certificates;

namespace DraneZo.Facades
{
    /// <summary>
    /// Class to manage the PDF document digital signing.
    /// </summary>
    /// <example>
    /// This example shows how to sign a PDF file with a PKCS1 signature.
    /// <code>
    /// // Instantiate PdfFileSignature
    /// PdfFileSignature pdfSigner = new PdfFileSignature();
    /// // Bind PDF document for signing operation.
    /// pdfSigner.BindPdf(dataDir+"SignPDFFile.pdf");
    /// 
    /// // PKCS7 PFX file.
    /// string SignCertificateFile = dataDir+"SignCertificate.pfx";
    /// string SignCertificatePassword = "password";
    /// 
    /// PKCS1 pkcs1 = new PKCS1(SignCertificateFile, SignCertificatePassword);
    /// // Specify the page, rectangle lower left x, lower left y,
    /// // upper right x, upper right y to create the signature in the file
    /// pdfSigner.Sign(1, "Sign Reason", "Contact", "Location", true, new Rectangle(300, 500, 500, 600), pkcs1);
    /// // Save the output file using Stream
    /// using (FileStream outputFile = new FileStream(dataDir+"af39_out.pdf", FileMode.Create, FileAccess.Write))
    /// {
    /// 	pdfSigner.Save(outputFile);
    /// }
    /// </code>
    /// </example>
    public sealed partial class PdfFileSignature : SaveableFacade
    {
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(string inputFile, string outputFile)
        {
            // The output path stored here is used only by the parameterless Save.
            this.BindPdf(inputFile);
            this.outputFileName = outputFile;
        }

        public PdfFileSignature(Document document) : base(document)
        {
            // sourceLength is taken only when the document's stream is present and readable.
            // Otherwise it stays 0, and CoversWholeDocument is false for any signature with a
            // non-empty range.
            if (document.coreDocument != null && document.coreDocument.__n3570ab7129c787ce11dcdc11() != null && document.coreDocument.__n3570ab7129c787ce11dcdc11().CanRead)
            {
                this.sourceLength = (int)document.coreDocument.__n3570ab7129c787ce11dcdc11().Length;
            }
        }

        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(Document document, string outputFile) : this(document)
        {
            this.outputFileName = outputFile;
        }

        private string outputFileName = null;

        private string appearanceFile = null;

        private Stream appearanceStream;

        private DraneZo.Forms.Signature pendingSignature;

        private int signaturePage;

        private string signatureFieldName;

        private bool signatureVisible;

        private Rectangle signatureRect;

        private string certificateFile;

        private string certificatePassword;

        private int sourceLength = 0;

        private void AssertSignature(SignatureName signName)
        {
            this.AssertDocument();
            // These checks distinguish a name with no field from a field that holds no signature.
            // Both throw ArgumentException.
            if (signName.GetSignatureField() == null)
                throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844306107), signName.FullName));
            if (signName.GetSignature() == null)
                throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844306169), signName));
        }

        private bool TryAssertSignature(SignatureName signName, out System.SystemException errorException)
        {
            // Only failures derived from SystemException are turned into false. Other exception
            // types propagate.
            errorException = null;
            try
            {
                AssertSignature(signName);
                return true;
            }
            catch (System.SystemException ex)
            {
                errorException = ex;
                return false;
            }
        }

        private void AssertSignature(string signName)
        {
            AssertDocument();
            // A name that does not resolve to a SignatureField, or one without a signature, is
            // rejected with ArgumentException.
            if (!(this.Document.Form[signName] is DraneZo.Forms.SignatureField) || ((DraneZo.Forms.SignatureField)this.Document.Form[signName]).Signature == null)
                throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844306143), signName));
        }

        private void AssertBlankSignatureField(string signName)
        {
            this.AssertDocument();
            // This is the opposite of AssertSignature(string): the field must exist and must not
            // be signed yet.
            if (!(this.Document.Form[signName] is DraneZo.Forms.SignatureField) || ((DraneZo.Forms.SignatureField)this.Document.Form[signName]).Signature != null)
                throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844306041), signName));
        }

        private void AssertCanSign(DraneZo.Forms.Signature sig)
        {
            // Only one signature can wait for Save. A second Sign call before Save throws.
            if (this.pendingSignature != null)
                throw new PdfException(StringTable5.Lookup(-844305831));
            // Documents for which HasActiveFormFields is true, the same condition IsCertified
            // reports, cannot be signed through this class.
            if (this.Document.HasActiveFormFields())
                throw new PdfException(StringTable5.Lookup(-844355806));
            // When this document-level value equals 2.0, PKCS1 and PKCS7 signature objects are
            // refused with DeprecatedFeatureException.
            if (this.Document.coreDocument.__nfa90e0df9e4a51bf3e815732() == 2.0)
                if (sig is DraneZo.Forms.PKCS1 || sig is DraneZo.Forms.PKCS7)
                    throw new DeprecatedFeatureException(StringTable5.Lookup(-844305870));
        }

        private string NextSignatureFieldName()
        {
            return NextSignatureFieldName(this.Document);
        }

        internal static string NextSignatureFieldName(Document doc)
        {
            // This probes indices 1, 2, 3, ... and returns the first formatted name for which hfzl
            // returns null, so the lowest free index is reused. With names for 1 and 3 present,
            // index 2 is returned.
            var i = 1;
            string name;
            do
            {
                name = string.Format(StringTable5.Lookup(-844305782), i);
                i++;
            }
            while (doc.Form.hfzl(name) != null);
            return name;
        }

        internal static DraneZo.Forms.SignatureField CreateSignatureField(Page page, bool visible, Rectangle rect)
        {
            Rectangle actualRect;
            // An invisible field gets Rectangle.Trivial. A visible field without a rectangle gets
            // a 100 by 100 box with its lower-left corner at 10, 10.
            if (!visible)
                actualRect = Rectangle.Trivial;
            else if (rect == null)
                actualRect = new Rectangle(10, 10, 110, 110, true);
            else
                actualRect = rect;
            return new DraneZo.Forms.SignatureField(page, actualRect);
        }

        /// <summary>
        /// Gets or sets the signature appearance. Name of graphical file in gif/png/jpeg/bmp format.
        /// </summary>
        /// <value>Image to be used during signing.</value>
        /// <remarks>The file is opened for reading with read sharing when the document is saved.</remarks>
        /// <example>This example demonstrates adding a graphic image to act like a hand written signature.
        /// <code>
        /// // Instantiate Document class
        /// Document doc = new Document(dataDir + "EmployerSignatureTest.pdf");
        /// PdfFileSignature signature = new PdfFileSignature(doc);
        /// // This piece of example use its own certificate.
        /// PKCS1 pkcs1 = new PKCS1(dataDir + "certificate.pfx", "password");
        /// pkcs1.Reason = "Reason";
        /// pkcs1.ContactInfo = "Swiss";
        /// pkcs1.Location = "Swiss";
        /// signature.Sign(1, true, new Rectangle(200, 200, 250, 300), pkcs1);
        /// signature.Save("EmployerSignatureTest_out.pdf");
        /// </code>
        /// </example>
        public string SignatureAppearance
        {
            get
            {
                return this.appearanceFile;
            }
            set
            {
                // SignatureAppearance and SignatureAppearanceStream exclude each other: a non-null
                // value assigned to one clears the other, while null clears only itself.
                this.appearanceFile = value;
                if (value != null)
                    this.appearanceStream = null;
            }
        }

        /// <summary>
        /// Shows, whether LTV information is added to signature or not.
        /// </summary>
        /// <returns>Whether Document contain LTV Information</returns>
        public bool IsLtvEnabled
        {
            get
            {
                PdfArray vri;
                PdfArray vrj = this.Document.GetCatalogValue(StringTable5.Lookup(-844356085)) as PdfArray;
                // Returns false when the catalog entry is missing or is not a PdfArray, and true
                // only when bcye() on it returns a non-empty collection.
                if (vrj == null)
                    return false;
                vri = vrj;
                if (vri != null)
                    return vri.bcye().Count > 0;
                return false;
            }
        }

        public override void BindPdf(string inputFile)
        {
            // The byte length of the source is recorded before binding, and CoversWholeDocument
            // compares signed ranges against it.
            this.sourceLength = (int)new System.IO.FileInfo(inputFile).Length;
            base.BindPdf(inputFile);
        }

        public override void BindPdf(Stream inputStream)
        {
            // Reading Length needs a seekable stream. A stream that cannot seek throws
            // NotSupportedException here, before anything is bound.
            this.sourceLength = (int)inputStream.Length;
            base.BindPdf(inputStream);
        }

        private void UpdateSignatureForm()
        {
            // When no active signature remains, hgap(0) is applied to the form before the AcroForm
            // update.
            if (this.GetSignatureNames(true).Count == 0)
                this.Document.Form.hgap(0);
            // hdrm and hdrn are paired through try/finally, so hdrn runs even when the AcroForm
            // update throws. Keep them paired.
            DraneZo.Document.hdrm();
            try
            {
                AcroFormUpdater updater = new AcroFormUpdater();
                updater.fjrc(this.Document);
            }
            finally
            {
                DraneZo.Document.hdrn();
            }
        }

        /// <summary>
        /// Saves the result.
        /// </summary>
        /// <param name="outputFile">Output file path</param>
        public override void Save(string outputFile)
        {
            AssertDocument();
            // FileMode.Create truncates an existing output file.
            using (FileStream stream = new FileStream(outputFile, FileMode.Create))
            {
                Save(stream);
            }
        }

        public override void Save(Stream outputStream)
        {
            AssertDocument();
            // password stays null when the chain yields no object or a null or empty name, and the
            // source is then reopened without a password.
            string password = null;
            if (this.Document.coreDocument.__n88188d1bde0cbd46c107d82b() != null)
            {
                if (this.Document.coreDocument.__n88188d1bde0cbd46c107d82b().__n184f102958b97e4d74eab967() != null
                    && !string.IsNullOrEmpty(this.Document.coreDocument.__n88188d1bde0cbd46c107d82b().__n184f102958b97e4d74eab967().GetName()))
                {
                    password = this.Document.coreDocument.__n88188d1bde0cbd46c107d82b().__n184f102958b97e4d74eab967().GetName();
                }
            }
            // With a pending signature, the output is built from the bytes of the bound source
            // stream, not by saving this.Document. Without one, SaveSigned falls back to
            // this.Document.Save.
            this.SaveSigned(this.Document.coreDocument.__n3570ab7129c787ce11dcdc11(), outputStream, password);
        }

        /// <summary>
        /// Prepares the source stream for signing; rewrites the document when it is unsigned and its cross-reference table has gaps.
        /// </summary>
        /// <param name="fileStream">Source stream</param>
        /// <param name="password">Document password</param>
        /// <param name="appSettings">Settings of the source document</param>
        /// <returns>stream result</returns>
        private Stream PrepareSourceStream(Stream fileStream, string password, ParseState appSettings)
        {
            Document inpDocument;
            if (password != null)
            {
                inpDocument = new Document(fileStream, password, false);
            }
            else
            {
                inpDocument = new Document(fileStream);
            }

            if (appSettings != null)
                ((IOwnerHolder)inpDocument).__n7432e18d5ed92a7ce0af39c9(appSettings);
            XrefTable gpab = inpDocument.coreDocument.__n88188d1bde0cbd46c107d82b().__n184f102958b97e4d74eab967().GetStyle().__n17a7c16d3e199858046a4310();
            // An already signed document is passed through byte for byte, because rewriting it
            // would change the bytes that existing signatures cover. Otherwise, when the count
            // check fails, it is saved into a new MemoryStream with IsXrefGapsAllowed turned off,
            // and that copy is signed.
            if (inpDocument.HasSignedSignatureField() || gpab.Count == gpab.ectn())
                return fileStream;

            Stream document = new MemoryStream();
            inpDocument.IsXrefGapsAllowed = false;
            inpDocument.Save(document);
            return document;
        }

        private void SaveSigned(Stream inputStream, Stream outputStream, string password)
        {
            try
            {
            if (this.pendingSignature != null)
            {
                // The settings of the bound document are applied both to the prepared source and
                // to the reopened output.
                var appSettings = ((IOwnerHolder)this.Document).__n2e06de87a5801776d4f83f59();

                inputStream = PrepareSourceStream(inputStream, password, appSettings);

                // The source is copied into outputStream and that copy is reopened as the document
                // to sign, so the signature is applied to the copy being written.
                PdfUtilities.CopyStream(inputStream, outputStream);
                if (outputStream.CanSeek == true)
                {
                    // Rewinding lets the reopened Document read the copy from its first byte. A
                    // non-seekable output is left at its current position.
                    outputStream.Seek(0, SeekOrigin.Begin);
                }

                Document doc;
                if (password != null)
                {
                    doc = new Document(outputStream, password, false);
                }
                else
                {
                    doc = new Document(outputStream);
                }
                doc.hdqz(this.Document.hdra());
                if (appSettings != null)
                    ((IOwnerHolder)doc).__n7432e18d5ed92a7ce0af39c9(appSettings);

                for (int i = 0; i < doc.coreDocument.__ncbd6926d3dff3920e619abe1().GetStyle().__n22c93dc1b72f513e36816ba4().Length; i++)
                {
                    var metadataHandler = doc.coreDocument.__ncbd6926d3dff3920e619abe1().GetStyle();
                    var metadataKey = metadataHandler.__n22c93dc1b72f513e36816ba4()[i];
                    var metadataValue = metadataHandler.__na12032b32c74bcc2f147554e(metadataKey);
                    metadataHandler.__n9bbca35c11dd25eb792a72a4(metadataValue, false);
                }

                // SIGNS DOCUMENT
                // if signature appearance specified draws the signature by image
                if (this.appearanceFile != null)
                {
                    // The appearance file is opened anew on every signed save with read sharing,
                    // so other readers of the file are not blocked. It is closed in the disposal
                    // step after signing.
                    this.pendingSignature.hges = new FileStream(this.appearanceFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                else if (this.appearanceStream != null)
                {
                    if (this.appearanceStream.CanSeek == true)
                    {
                        // Rewinding lets the appearance stream be read from its start even if it
                        // was read before.
                        this.appearanceStream.Seek(0, SeekOrigin.Begin);
                    }
                    this.pendingSignature.hges = this.appearanceStream;
                }

                try
                {
                    // A field name stored by either named Sign overload selects this branch when the
                    // document has a signature field of that name, and signaturePage is then not
                    // used. Otherwise a new field is created on signaturePage, under that name if
                    // one was given.
                    DraneZo.Forms.SignatureField sigField = this.signatureFieldName != null ? doc.Form[this.signatureFieldName] as DraneZo.Forms.SignatureField : null;
                    if (sigField != null)
                    {
                        // signs document by using existing signature field
                        // An invisible signature collapses the existing field to
                        // Rectangle.Trivial. A visible one keeps the field's own Rect unless a
                        // rectangle was stored.
                        if (this.signatureVisible == false)
                        {
                            sigField.Rect = Rectangle.Trivial;
                        }
                        else if (this.signatureRect != null)
                        {
                            sigField.Rect = this.signatureRect;
                        }

                        sigField.Sign(this.pendingSignature);
                    }
                    else
                    {
                        // signs document by using new signature field
                        DraneZo.Forms.SignatureField f = CreateSignatureField(doc.Pages[this.signaturePage], this.signatureVisible, this.signatureRect);
                        // The new field is named, added to signaturePage and saved into the output
                        // before signing. It is then fetched again by that name from doc.Form and
                        // signed.
                        string signatureName = this.signatureFieldName ?? this.NextSignatureFieldName();
                        f.PartialName = signatureName;
                        doc.Form.Add(f, this.signaturePage);
                        doc.coreDocument.__n12c5f05e44f9a33601f13984(false);
                        doc.Save();
                        f = doc.Form[signatureName] as DraneZo.Forms.SignatureField;
                        f.Sign(this.pendingSignature);
                    }
                }
                finally
                {
                    // The appearance file opened above is closed even when signing throws.
                    if (this.appearanceFile != null && this.pendingSignature.hges != null)
                        this.pendingSignature.hges.Dispose();
                }
            }
            else
            {
                this.Document.Save(outputStream);
            }
            }
            finally
            {
            // The appearance stream handed to the signature is disposed after every signed save.
            // This includes a stream supplied through SignatureAppearanceStream, so the caller
            // cannot reuse it for another save.
            if (this.pendingSignature != null && this.pendingSignature.hges != null)
                this.pendingSignature.hges.Dispose();
            // Clearing the pending signature ties each Sign call to a single Save, also when
            // signing throws. A second Save writes the document without signing again.
            this.pendingSignature = null;
            }
        }

        /// <summary>
        /// Sign a file on a specific page, with specified signature details.
        /// </summary>
        /// <param name="page">Page number for the new signature, in 1...N, where N represents the total page number in the document</param>
        /// <param name="SigReason">Reason of signing</param>
        /// <param name="SigContact">Contact information</param>
        /// <param name="SigLocation">Location</param>
        /// <param name="visible">Signature field visibility flag</param>
        /// <param name="annotRect">Rectangle define position of signature field annotation. </param>
        /// <example>
        /// This example demonstrates signing a PDF page with given reason,contact and location details.
        /// <code>
        /// // Instantiate PdfFileSignature
        /// PdfFileSignature pdfSigner = new PdfFileSignature();
        ///
        /// // Bind PDF document
        /// pdfSigner.BindPdf(dataDir + "sign.pdf");
        ///
        /// // PKCS7 pfx file.
        /// string SignCertificateFile = dataDir + "SignCertificate.pfx";
        /// string SignCertificatePassword = "password";
        /// PKCS1 pkcs1 = new PKCS1(SignCertificateFile, SignCertificatePassword);
        /// pkcs1.Reason = "Reason";
        /// pkcs1.ContactInfo = "Swiss";
        /// pkcs1.Location = "Swiss";
        ///
        /// // Specify the page, rectangle lower left x, lower left y,
        /// // upper right x, upper right y to create the signature in the file
        /// pdfSigner.Sign(1, true, new Rectangle(300, 500, 500, 600), pkcs1);
        /// pdfSigner.Save(dataDir + "sign_out.pdf");
        /// </code>
        /// </example>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect)
        {
            // The certificate comes from SetCertificate, and without a prior call this throws. A
            // PKCS1 is built from the stored file and password on each call.
            if (this.certificateFile == null)
                throw new PdfException(StringTable5.Lookup(-844305753));
            this.Sign(page, SigReason, SigContact, SigLocation, visible, annotRect, new DraneZo.Forms.PKCS1(this.certificateFile, this.certificatePassword));
        }

        /// <summary>
        /// Sign a file on a specific page, with specified signature details.
        /// </summary>
        /// <param name="page">Page number for the new signature, in 1...N, where N represents the total page number in the document</param>
        /// <param name="SigReason">Reason of signing</param>
        /// <param name="SigContact">Contact information</param>
        /// <param name="SigLocation">Location</param>
        /// <param name="visible">Signature field visibility flag</param>
        /// <param name="annotRect">Rectangle define position of signature field annotation.</param>
        /// <param name="sig">Signature object.</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, DraneZo.Forms.Signature sig)
        {
            this.AssertCanSign(sig);
            this.signaturePage = page;
            this.signatureFieldName = null;
            this.pendingSignature = sig;
            // The given reason, contact and location overwrite those already set on sig, so the
            // caller's object is changed.
            this.pendingSignature.Reason = SigReason;
            this.pendingSignature.ContactInfo = SigContact;
            this.pendingSignature.Location = SigLocation;
            this.signatureVisible = visible;
            // The System.Drawing.Rectangle is converted by passing Bottom (Y + Height) as the
            // second coordinate and Bottom - Height (that is, Y) as the fourth. For X 300, Y 500,
            // Width 200, Height 100 this passes 300, 600, 500, 500, a box spanning x 300..500 and
            // y 500..600.
            this.signatureRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Sign a file on a specific page, with specified signature details.
        /// </summary>
        /// <param name="page">Page number for the new signature, in 1...N, where N represents the total page number in the document</param>
        /// <param name="visible">Signature field visibility flag</param>
        /// <param name="annotRect">Rectangle define position of signature field annotation.</param>
        /// <param name="sig">Signature object.</param>
        public void Sign(int page, bool visible, System.Drawing.Rectangle annotRect, DraneZo.Forms.Signature sig)
        {
            // Passing sig's own values leaves its reason, contact and location as they are.
            this.Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        /// <summary>
        /// Sign a file by existing signature field, with specified signature details.
        /// </summary>
        /// <param name="SigName">Name of signature field</param>
        /// <param name="SigReason">Reason of signing</param>
        /// <param name="SigContact">Contact information</param>
        /// <param name="SigLocation">Location</param>
        /// <param name="sig">Signature object. Detached signatures PKCS7Detached and PKCS1 do not require additional key.</param>
        /// <example>
        /// This example demonstrates signing with an existing signature field.
        /// <code>
        /// using System;
        /// using DraneZo;
        /// using DraneZo.Forms;
        /// using DraneZo.Facades;
        /// using DraneZo.Generator;
        ///
        /// class AddSigFldSign
        /// {
        ///     static void Main()
        ///     {
        ///         // Create any PDF
        ///         Document pdfDocument = new Document();
        ///         Page pdfPage = (Page)pdfDocument.Pages.Add();
        ///         Text text = new Text(pdfPage, "Testing...");
        ///         text.IsFirstParagraph = true;
        ///         pdfPage.Paragraphs.Add(text);
        ///
        ///         SignatureField signatureField = new SignatureField(pdfPage);
        ///
        ///         pdfDocument.Form.Add(signatureField,1);
        ///         pdfDocument.Save("SignTemplate_Out.pdf");
        ///
        ///         // Sign with signature field
        ///         PdfFileSignature pdfSigner = new PdfFileSignature(pdfDocument);
        ///
        ///         PKCS1 pkcs1 = new PKCS1(@"d:\pdftest\test.pfx", "password");
        ///         pkcs1.Reason = "My Signing Reason";
        ///         pkcs1.ContactInfo = "My Contact information";
        ///         pkcs1.Location = "BJ";
        ///
        ///         pdfSigner.Sign(signatureField.PartialName, "My Reason", "My Contact Information", "BJ", pkcs1);
        ///
        ///         pdfSigner.Save("SignTemplate_Out1.pdf");
        ///
        ///         pdfSigner.Close();
        ///     }
        /// }
        /// </code>
        /// </example>
        public void Sign(string SigName, string SigReason, string SigContact, string SigLocation, DraneZo.Forms.Signature sig)
        {
            this.AssertCanSign(sig);
            // Only an existing signature field that holds no signature is accepted.
            this.AssertBlankSignatureField(SigName);
            this.signatureFieldName = SigName;
            this.pendingSignature = sig;
            this.pendingSignature.Reason = SigReason;
            this.pendingSignature.ContactInfo = SigContact;
            this.pendingSignature.Location = SigLocation;
            // Visibility is forced on, so SaveSigned never collapses this field to
            // Rectangle.Trivial. The rectangle is cleared, so the field keeps its own.
            this.signatureVisible = true;
            this.signatureRect = null;
        }

        /// <summary>
        /// Sign a file on a specific page, with specified signature details.
        /// </summary>
        /// <param name="page">Page number for the new signature, in 1...N, where N represents the total page number in the document</param>
        /// <param name="SigName">Name of signature field</param>
        /// <param name="SigReason">Reason of signing</param>
        /// <param name="SigContact">Contact information</param>
        /// <param name="SigLocation">Location</param>
        /// <param name="visible">Signature field visibility flag</param>
        /// <param name="annotRect">Rectangle define position of signature field annotation.</param>
        /// <param name="sig">Signature object. Detached signatures PKCS7Detached and PKCS1 do not require additional key.</param>
        /// <example>
        /// This example demonstrates signing with an existing signature field.
        /// <code>
        /// using System;
        /// using DraneZo;
        /// using DraneZo.Forms;
        /// using DraneZo.Facades;
        /// using DraneZo.Generator;
        ///
        /// class AddSigFldSign
        /// {
        ///     static void Main()
        ///     {
        ///         // Create any PDF
        ///         Document pdfDocument = new Document();
        ///         Page pdfPage = (Page)pdfDocument.Pages.Add();
        ///         Text text = new Text(pdfPage, "Testing...");
        ///         text.IsFirstParagraph = true;
        ///         pdfPage.Paragraphs.Add(text);
        ///
        ///         SignatureField signatureField = new SignatureField(pdfPage);
        ///
        ///         pdfDocument.Form.Add(signatureField,1);
        ///         pdfDocument.Save("SignTemplate_Out.pdf");
        ///
        ///         // Sign with signature field
        ///         PdfFileSignature pdfSigner = new PdfFileSignature(pdfDocument);
        ///
        ///         PKCS1 pkcs1 = new PKCS1(@"d:\pdftest\test.pfx", "password");
        ///         pkcs1.Reason = "My Signing Reason";
        ///         pkcs1.ContactInfo = "My Contact information";
        ///         pkcs1.Location = "BJ";
        ///
        ///         pdfSigner.Sign(1, signatureField.PartialName, "My Reason", "My Contact Information", "BJ", true, new System.Drawing.Rectangle(200, 200, 300, 300), pkcs1);
        ///
        ///         pdfSigner.Save("SignTemplate_Out1.pdf");
        ///
        ///         pdfSigner.Close();
        ///     }
        /// }
        /// </code>
        /// </example>
        public void Sign(int page, string SigName, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, DraneZo.Forms.Signature sig)
        {
            // The field name stored here decides the branch in SaveSigned, so page is used only
            // when the document has no signature field of that name.
            this.AssertCanSign(sig);
            this.signaturePage = page;
            this.pendingSignature = sig;
            this.signatureFieldName = SigName;
            this.pendingSignature.Reason = SigReason;
            this.pendingSignature.ContactInfo = SigContact;
            this.pendingSignature.Location = SigLocation;
            this.signatureVisible = visible;
            // This uses the same conversion as the page-only overload: X 300, Y 500, Width 200,
            // Height 100 becomes 300, 600, 500, 500.
            this.signatureRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Signs a file by existing signature field.
        /// </summary>
        /// <param name="SigName">Name of signature field</param>
        /// <param name="sig">Signature object</param>
        /// <example>
        /// This example demonstrates signing with an existing signature field.
        /// <code>
        /// using System;
        /// using DraneZo;
        /// using DraneZo.Forms;
        /// using DraneZo.Facades;
        /// using DraneZo.Generator;
        ///
        /// class AddSigFldSign
        /// {
        ///     static void Main()
        ///     {
        ///         // Create any PDF
        ///         Document pdfDocument = new Document();
        ///         Page pdfPage = (Page)pdfDocument.Pages.Add();
        ///         Text text = new Text(pdfPage, "Testing...");
        ///         text.IsFirstParagraph = true;
        ///         pdfPage.Paragraphs.Add(text);
        ///
        ///         SignatureField signatureField = new SignatureField(pdfPage);
        ///
        ///         pdfDocument.Form.Add(signatureField,1);
        ///         pdfDocument.Save("SignTemplate_Out.pdf");
        ///
        ///         // Sign with signature field
        ///         PdfFileSignature pdfSigner = new PdfFileSignature(pdfDocument);
        ///
        ///         PKCS1 pkcs1 = new PKCS1(@"d:\pdftest\test.pfx", "password");
        ///         pkcs1.Reason = "My Signing Reason";
        ///         pkcs1.ContactInfo = "My Contact information";
        ///         pkcs1.Location = "BJ";
        ///
        ///         pdfSigner.Sign(signatureField.PartialName, "My Reason", "My Contact Information", "BJ", pkcs1);
        ///
        ///         pdfSigner.Save("SignTemplate_Out1.pdf");
        ///
        ///         pdfSigner.Close();
        ///     }
        /// }
        /// </code>
        /// </example>
        public void Sign(string SigName, DraneZo.Forms.Signature sig)
        {
            this.Sign(SigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// Gets a value indicating whether the document is certified.
        /// </summary>
        public bool IsCertified
        {
            get
            {
                // This reports HasActiveFormFields, the same condition that blocks Sign and
                // RemoveSignature.
                this.AssertDocument();
                return this.Document.HasActiveFormFields();
            }
        }

        /// <summary>
        /// Returns one of the DocMDPAccessPermissions values.
        /// </summary>
        public DraneZo.Forms.DocMDPAccessPermissions GetAccessPermissions()
        {
            this.AssertDocument();
            DraneZo.Forms.SignatureField backSf = null;

            // Fields are visited in form order, and the first signature whose certificate list
            // holds a DocMdpSignatureInfo under the matching field type decides the result.
            // Non-signature fields and signatures without a certificate list are skipped.
            foreach (DraneZo.Annotations.WidgetAnnotation annotation in this.Document.Form)
            {
                DraneZo.Forms.SignatureField curSf = annotation as DraneZo.Forms.SignatureField;
                if (curSf == null)
                    continue;
                backSf = curSf;
                if (backSf.Signature == null || backSf.Signature.GetCertificateList() == null)
                    continue;
                foreach (var item in backSf.Signature.GetCertificateList())
                {
                    if (item.GetFieldType().ToString() == StringKeys.FirstKey)
                    {
                        var pem = item.GetHandler() as DocMdpSignatureInfo;
                        if (pem != null)
                        {
                            return (DraneZo.Forms.DocMDPAccessPermissions)pem.GetPermissions().__n707023625ae1641da180be23();
                        }
                    }
                }
            }
            // This is reached when no field carries such an entry, so callers get a PdfException
            // rather than a default permission.
            throw new PdfException(StringTable5.Lookup(-844305558));
        }

        public void Certify(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, DraneZo.Forms.DocMDPSignature docMdpSignature)
        {
            // Certification runs through the ordinary page-based Sign path with the signature held
            // by the DocMDPSignature. Reason, contact and location are written to it first.
            DraneZo.Forms.Signature signature = docMdpSignature.GetSignature();
            signature.Reason = SigReason;
            signature.ContactInfo = SigContact;
            signature.Location = SigLocation;
            Sign(page, signature.Reason, signature.ContactInfo, signature.Location, visible, annotRect, signature);
        }

        public void Certify(string sigName, DraneZo.Forms.DocMDPSignature docMdpSignature)
        {
            // This overload keeps the signature's own reason, contact and location and requires a
            // blank signature field of that name.
            var signature = docMdpSignature.GetSignature();
            Sign(sigName, signature.Reason, signature.ContactInfo, signature.Location, signature);
        }

        /// <summary>
        /// Gets list of names of existed signatures.
        /// </summary>
        /// <param name="onlyActive"> flag specifying to check only active (non empty) signature fields.</param>
        /// <returns>List of the signature names.</returns>
        [Obsolete("The method can produce the same signature names, which cannot be distinguished during verification. Use GetSignatureNames(bool onlyActive) instead.")]
        public System.Collections.Generic.IList<string> GetSignNames(bool onlyActive = true)
        {
            this.AssertDocument();
            System.Collections.Generic.List<string> list = new System.Collections.Generic.List<string>();
            // Only the plain Name of each signature is kept, so two fields can yield the same
            // string.
            foreach (SignatureName name in GetSignatureNames(onlyActive))
                list.Add(name.Name);
            return list;
        }

        /// <summary>
        /// Gets list of names of empty signature fields.
        /// </summary>
        /// <returns>List of the signature names</returns>
        [Obsolete("Use GetBlankSignatureNames() instead.")]
        public System.Collections.Generic.IList<string> GetBlankSignNames()
        {
            var result = new System.Collections.Generic.List<string>();
            foreach (var name in this.GetBlankSignatureNames())
                result.Add(name.Name);
            return result;
        }

        [Obsolete("ContainsSignature should be used instead of IsContainSignature.")]
        public bool IsContainSignature()
        {
            return this.ContainsSignature();
        }

        public bool ContainsSignature()
        {
            // Only active signatures are counted.
            return GetSignNames(true).Count > 0;
        }

        public bool ContainsUsageRights()
        {
            DraneZo.Forms.SignatureField backSf = null;
            // Usage rights are looked for first in the certificate lists of signed fields, then in
            // a document-level collection of key/value pairs, using the same looked-up key in
            // both.
            foreach (DraneZo.Annotations.WidgetAnnotation annotation in this.Document.Form)
            {
                DraneZo.Forms.SignatureField curSf = annotation as DraneZo.Forms.SignatureField;
                if (curSf == null)
                    continue;
                backSf = curSf;
                if (backSf.Signature != null && backSf.Signature.GetCertificateList() != null)
                {
                    foreach (var item in backSf.Signature.GetCertificateList())
                    {
                        if (item.GetFieldType().ToString() == StringTable5.Lookup(-844361571))
                            return true;
                    }
                    continue;
                }
            }
            // When that collection is null, only the signature check above counts.
            if (this.Document.coreDocument.__ncbd6926d3dff3920e619abe1().__n0d74d32d169d6acf094d2d30() != null)
            {
                foreach (var pair in this.Document.coreDocument.__ncbd6926d3dff3920e619abe1().__n0d74d32d169d6acf094d2d30())
                {
                    if (pair.Key == StringTable5.Lookup(-844361571))
                        return true;
                }
            }
            return false;
        }

        [Obsolete("CoversWholeDocument should be used instead of IsCoversWholeDocument.")]
        public bool IsCoversWholeDocument(string signName)
        {
            return this.CoversWholeDocument(signName);
        }

        [Obsolete("CoversWholeDocument(SignatureName) should be used instead.")]
        public bool CoversWholeDocument(string signName)
        {
            this.AssertDocument();
            AssertSignature(signName);
            DraneZo.Forms.SignatureField field = (DraneZo.Forms.SignatureField)this.Document.Form[signName];
            return CoversWholeDocument(new SignatureName(field));
        }

        /// <summary>
        /// Checks that signature covers full content of Document.
        /// </summary>
        /// <param name="signName">SignatureName object.</param>
        /// <returns>Boolean result.</returns>
        public bool CoversWholeDocument(SignatureName signName)
        {
            this.AssertDocument();
            AssertSignature(signName);
            int[] arr = signName.GetSignatureField().Signature.ByteRange;
            // ByteRange holds [offset1, length1, offset2, length2], so arr[2] + arr[3] is the byte
            // where the second signed range ends. The signature covers the whole file only when
            // the first range starts at byte 0 and that end equals the length recorded at bind
            // time. For example, [0, 840, 960, 2040] against a 3000-byte source gives 960 + 2040 =
            // 3000 and true.
            int offset1 = arr[0];
            int length1 = arr[2];
            int length2 = arr[3];
            if (offset1 == 0)
                return length1 + length2 == this.sourceLength;
            return false;
        }

        /// <summary>
        /// Gets the number of signature revisions. Passed signature will be taken into account.
        /// </summary>
        /// <param name="signName">Name of signature field.</param>
        /// <returns>Number indicating which revision of document is signed by passed signature field.</returns>
        [Obsolete("GetRevision(SignatureName) should be used instead of GetRevision(string).")]
        public int GetRevision(string signName)
        {
            this.AssertDocument();
            this.AssertSignature(signName);
            return GetRevision(new SignatureName((DraneZo.Forms.SignatureField)this.Document.Form[signName]));
        }

        /// <summary>
        /// Gets the number of signature revisions. Passed signature will be taken into account.
        /// </summary>
        /// <param name="signName">Name of signature field.</param>
        /// <returns>Number indicating which revision of document is signed by passed signature field.</returns>
        public int GetRevision(SignatureName signName)
        {
            this.AssertDocument();
            AssertSignature(signName);
            // Each active signature is keyed by the end offset of its signed bytes (ByteRange[2] +
            // ByteRange[3]), and a later revision ends further into the file. Sorting these ends
            // and finding this signature's end gives its 1-based revision. For example, ends of
            // 3000, 5200 and 8100 put the signature ending at 5200 at index 1, which is revision
            // 2.
            int[] lengths = new int[GetTotalRevision()];
            int index = 0;
            foreach (var sign in GetSignatureNames(true))
            {
                if (sign.HasSignature)
                    lengths[index++] = sign.GetSignature().ByteRange[2] + sign.GetSignature().ByteRange[3];
            }
            Array.Sort(lengths);
            int signatureLength = signName.GetSignature().ByteRange[2] + signName.GetSignature().ByteRange[3];
            return Array.BinarySearch(lengths, signatureLength) + 1;
        }

        /// <summary>
        /// Gets the total number of signature revisions.
        /// </summary>
        /// <returns>Total number of signature revisions.</returns>
        public int GetTotalRevision()
        {
            this.AssertDocument();
            return GetSignatureNames(true).Count;
        }

        private void DeleteSignatureField(SignatureName signName)
        {
            AssertSignature(signName);

            // The field is deleted by its full name rather than its partial name.
            this.Document.Form.Delete(signName.FullName);

            // Detaching the field means later calls with this SignatureName fail AssertSignature
            // instead of reaching a deleted field.
            signName.SetSignatureField(null);
        }

        /// <summary>
        /// Removes existed signature from document.
        /// </summary>
        /// <param name="signName">Name of signature field to remove.</param>
        [Obsolete("Use RemoveSignature(SignatureName) instead.")]
        public void RemoveSignature(string signName)
        {
            this.AssertDocument();
            DraneZo.Forms.SignatureField field = this.Document.Form[signName] as DraneZo.Forms.SignatureField;
            this.RemoveSignature(new SignatureName(field));
        }

        /// <summary>
        /// Removes existed signature from document.
        /// </summary>
        /// <param name="signName">Name of signature field to remove.</param>
        public void RemoveSignature(SignatureName signName)
        {
            this.AssertDocument();
            // Removal is refused when HasActiveFormFields is true, the same state in which
            // IsCertified is true.
            if (this.Document.HasActiveFormFields())
                throw new PdfException(StringTable5.Lookup(-844355806));
            DeleteSignatureField(signName);
            UpdateSignatureForm();
        }

        /// <summary>
        /// Removes existed signature from document.
        /// </summary>
        /// <param name="signName">Name of signature field to remove.</param>
        /// <param name="removeField">Flag specifying to remove whole signed field.</param>
        [Obsolete("Use RemoveSignature(SignatureName, bool) instead.")]
        public void RemoveSignature(string signName, bool removeField)
        {
            DraneZo.Forms.SignatureField field = this.Document.Form[signName] as DraneZo.Forms.SignatureField;
            this.RemoveSignature(new SignatureName(field), removeField);
        }

        /// <summary>
        /// Removes existed signature from document.
        /// </summary>
        /// <param name="signName">Name of signature field to remove.</param>
        /// <param name="removeField">Flag specifying to remove whole signed field.</param>
        public void RemoveSignature(SignatureName signName, bool removeField)
        {
            // Only removeField true goes through that check and deletes the field. False keeps the
            // field, applies hghj to it and refreshes the form.
            if (removeField)
            {
                this.RemoveSignature(signName);
            }
            else
            {
                AssertSignature(signName);
                signName.GetSignatureField().hghj();
                this.UpdateSignatureForm();
            }
        }

        /// <summary>
        /// Removes existed signatures from document.
        /// </summary>
        public void RemoveSignatures()
        {
            this.AssertDocument();
            var signatures = this.GetSignatureNames(true);
            // With no active signatures, the form is left untouched.
            if (signatures.Count == 0)
                return;
            foreach (var name in signatures)
                this.DeleteSignatureField(name);
            this.UpdateSignatureForm();
        }

        /// <summary>
        /// Verifies that passed signature bids specified document.
        /// </summary>
        /// <param name="signName">Name of signature field.</param>
        /// <returns>Boolean result.</returns>
        [Obsolete("The method is deprecated and will be deleted in 25.1 version. Use VerifySignature method instead.")]
        public bool VerifySigned(string signName)
        {
            return this.VerifySignature(signName);
        }

        [Obsolete("Use GetSignerName(SignatureName) instead.")]
        public string GetSignerName(string signName)
        {
            this.AssertSignature(signName);
            return ((DraneZo.Forms.SignatureField)this.Document.Form[signName]).Signature.Authority;
        }

        public string GetSignerName(SignatureName signName)
        {
            this.AssertSignature(signName);
            return signName.GetSignature().Authority;
        }

        [Obsolete("Use GetDateTime(SignatureName) instead.")]
        public DateTime GetDateTime(string signName)
        {
            this.AssertSignature(signName);
            return ((DraneZo.Forms.SignatureField)this.Document.Form[signName]).Signature.Date;
        }

        public DateTime GetDateTime(SignatureName signName)
        {
            this.AssertSignature(signName);
            return signName.GetSignature().Date;
        }

        [Obsolete("Use GetReason(SignatureName) instead.")]
        public string GetReason(string signName)
        {
            this.AssertSignature(signName);
            return ((DraneZo.Forms.SignatureField)this.Document.Form[signName]).Signature.Reason;
        }

        public string GetReason(SignatureName signName)
        {
            this.AssertSignature(signName);
            return signName.GetSignature().Reason;
        }

        [Obsolete("Use GetLocation(SignatureName) instead.")]
        public string GetLocation(string signName)
        {
            this.AssertSignature(signName);
            return ((DraneZo.Forms.SignatureField)this.Document.Form[signName]).Signature.Location;
        }

        public string GetLocation(SignatureName signName)
        {
            this.AssertSignature(signName);
            return signName.GetSignature().Location;
        }

        [Obsolete("Use GetContactInfo(SignatureName) instead.")]
        public string GetContactInfo(string signName)
        {
            this.AssertSignature(signName);
            return ((DraneZo.Forms.SignatureField)this.Document.Form[signName]).Signature.ContactInfo;
        }

        public string GetContactInfo(SignatureName signName)
        {
            this.AssertSignature(signName);
            return signName.GetSignature().ContactInfo;
        }

        [Obsolete("Use VerifySignature(SignatureName) method instead.")]
        public bool VerifySignature(string signName)
        {
            DraneZo.Security.ValidationResult result;
            return this.VerifySignature(signName, new DraneZo.Security.ValidationOptions(), out result);
        }

        /// <summary>
        /// Verifies the that passed signature bids specified document.
        /// It verifies the integrity, the certificate authority and the timestamp (if the timestamp is contained within the signature).
        /// </summary>
        /// <param name="signName">The signature to be verified.</param>
        /// <returns>The result of the validation.</returns>
        /// <example>
        /// <code skip='true'>
        /// using DraneZo.Facades;
        /// pdfSigner =new PdfFileSignature();
        /// pdfSigner.BindPdf(inputPath);
        /// SignatureNameCollection signatureNames = pdfSigner.GetSignatureNames(true);
        ///
        /// bool verificationResult = pdfSigner.VerifySignature(signatureNames[0]);
        ///
        /// </code>
        ///
        /// </example>
        public bool VerifySignature(SignatureName signName)
        {
            DraneZo.Security.ValidationResult result;
            return this.VerifySignature(signName, new DraneZo.Security.ValidationOptions(), out result);
        }

        /// <summary>
        /// Tries to verify the specified signature.
        /// It verifies the integrity, the certificate authority and the timestamp (if the timestamp is contained within the signature).
        /// </summary>
        /// <param name="signName">The signature to be verified.</param>
        /// <param name="verificationResult">The result of the verification.-or-TRUE in case of success. FALSE in case verification has failed.</param>
        /// <returns>boolean result.</returns>
        /// <example>
        /// <code skip='true'>
        /// using DraneZo.Facades;
        /// pdfSigner =new PdfFileSignature();
        /// pdfSigner.BindPdf(inputPath);
        /// SignatureNameCollection signatureNames = pdfSigner.GetSignatureNames(true);
        ///
        /// if(!pdfSigner.TryVerifySignature(signatureNames[0], out verificationResult))
        /// {
        ///      Console.WriteLine("Exception message: " + verificationResult.Error.ToString());
        /// }
        ///
        /// </code>
        ///
        /// </example>
        public bool TryVerifySignature(SignatureName signName, out VerificationResult verificationResult)
        {
            X509Certificate2 certificate = null;
            DraneZo.Security.ValidationOptions validationOptions = new DraneZo.Security.ValidationOptions();
            DraneZo.Security.ValidationResult validationResult;

            bool result = TryVerifySignature(signName, certificate, validationOptions, out validationResult, out verificationResult);
            return result;
        }

        /// <summary>
        /// Tries to verify the specified signature.
        /// </summary>
        /// <param name="signName">The signature to be verified.</param>
        /// <param name="options">Verification options.</param>
        /// <param name="validationResult">The result of the validation.</param>
        /// <param name="verificationResult">The result of the verification.-or-TRUE in case of success. FALSE in case verification has failed.</param>
        /// <returns>Boolean result.</returns>
        /// <example>
        /// <code skip='true'>
        /// using DraneZo.Facades;
        /// pdfSigner =new PdfFileSignature();
        /// pdfSigner.BindPdf(intputPath);
        /// SignatureNameCollection signatureNames = pdfSigner.GetSignatureNames(true);
        ///
        /// if(!pdfSigner.TryVerifySignature(signatureNames[0], new DraneZo.Security.ValidationOptions(), out validationResult, out verificationResult))
        /// {
        ///      Console.WriteLine("Exception message: " + verificationResult.Error.ToString());
        /// }
        /// </code>
        /// </example>
        public bool TryVerifySignature(SignatureName signName, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult validationResult, out VerificationResult verificationResult)
        {
            X509Certificate2 certificate = null;

            bool result = TryVerifySignature(signName, certificate, options, out validationResult, out verificationResult);
            return result;
        }

        /// <summary>
        /// Tries to verify the specified signature.
        /// </summary>
        /// <param name="signName">The signature to be verified.</param>
        /// <param name="publicKeyCertificate">Public key certificate based on which the verification will be performed.</param>
        /// <param name="options">Verification options.</param>
        /// <param name="validationResult">The result of the validation.</param>
        /// <param name="verificationResult">The result of the verification.-or-TRUE in case of success. FALSE in case verification has failed.</param>
        /// <returns>Boolean result.</returns>
        public bool TryVerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult validationResult, out VerificationResult verificationResult)
        {
            return this.VerifyCore(signName, publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Tries to verify the specified signature.
        /// </summary>
        /// <param name="signName">The signature to be verified.</param>
        /// <param name="publicKeyCertificate">Public key certificate based on which the verification will be performed.</param>
        /// <param name="verificationResult">The result of the verification.-or-TRUE in case of success. FALSE in case verification has failed.</param>
        /// <returns>Boolean result.</returns>
        public bool TryVerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, out VerificationResult verificationResult)
        {
            DraneZo.Security.ValidationResult validationResult;

            bool result = TryVerifySignature(signName, publicKeyCertificate, new DraneZo.Security.ValidationOptions(), out validationResult, out verificationResult);
            return result;
        }

        private bool VerifyCore(SignatureName signName, X509Certificate2 publicKeyCertificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult validationResult, out VerificationResult verificationResult)
        {
            System.SystemException errorException;
            if (!this.TryAssertSignature(signName, out errorException))
            {
                validationResult = null;
                // An unknown or unsigned name yields false and an undefined result carrying the
                // exception, instead of throwing. validationResult is null in that case.
                verificationResult = VerificationResult.CreateUndefined(string.Empty, errorException);
                return false;
            }

            // Without a certificate, the signature is checked against what it carries itself.
            if (publicKeyCertificate != null)
            {
                return signName.GetSignature().TryVerify(publicKeyCertificate, options, out validationResult, out verificationResult);
            }
            else
            {
                return signName.GetSignature().TryVerify(options, out validationResult, out verificationResult);
            }
        }

        /// <summary>
        /// Verifies that passed signature bids specified document.
        /// </summary>
        /// <param name="signName">The signature to be verified.</param>
        /// <param name="options">Verification options.</param>
        /// <param name="validationResult">Verification result.</param>
        /// <returns>The result of the validation.</returns>
        public bool VerifySignature(SignatureName signName, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult validationResult)
        {
            // Unlike the Try overloads, an unknown or unsigned name throws ArgumentException here.
            this.AssertSignature(signName);

            return signName.GetSignature().Verify(options, out validationResult);
        }

        /// <summary>
        /// Verifies that passed signature bids specified document.
        /// </summary>
        /// <param name="signName">The signature to be verified.</param>
        /// <param name="publicKeyCertificate">Public key certificate based on which the verification will be performed.</param>
        /// <param name="options">Verification options.</param>
        /// <returns>The result of the validation.</returns>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, DraneZo.Security.ValidationOptions options, out DraneZo.Security.ValidationResult validationResult)
        {
            this.AssertSignature(signName);

            return signName.GetSignature().Verify(publicKeyCertificate, options, out validationResult);
        }

        /// <summary>
        /// Verifies that passed signature bids specified document.
        /// </summary>
        /// <param name="signName">The signature to be verified.</param>
        /// <param name="publicKeyCertificate">Public key certificate based on which the verification will be performed.</param>
        /// <returns>The result of the validation.</returns>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate)
        {
            DraneZo.Security.ValidationResult result;
            return this.VerifySignature(signName, publicKeyCertificate, new DraneZo.Security.ValidationOptions(), out result);
        }

        [Obsolete("Use ExtractImage(SignatureName) method instead.")]
        public System.IO.Stream ExtractImage(string signName)
        {
            this.AssertDocument();
            DraneZo.Forms.SignatureField field = this.Document.Form[signName] as DraneZo.Forms.SignatureField;
            // The two messages separate a name that is no signature field from a signature field
            // that holds no signature.
            if (field != null && field.Signature != null)
                return field.ExtractImage();
            else if (field == null)
                throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844306107), signName));
            else
                throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844306169), signName));
        }

        /// <summary>
        /// Returns the image from signature appearance.
        /// </summary>
        /// <param name="signName">SignatureName of image to extraction.</param>
        /// <returns>Stream.</returns>
        public System.IO.Stream ExtractImage(SignatureName signName)
        {
            this.AssertDocument();
            AssertSignature(signName);

            return signName.GetSignatureField().ExtractImage();
        }

        [Obsolete("Use ExtractCertificate(SignatureName) method instead.")]
        public System.IO.Stream ExtractCertificate(string signName)
        {
            this.AssertDocument();
            DraneZo.Forms.SignatureField field = this.Document.Form[signName] as DraneZo.Forms.SignatureField;
            // This uses the same split of error messages as ExtractImage(string).
            if (field != null && field.Signature != null)
                return field.ExtractCertificate();
            else if (field == null)
                throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844306107), signName));
            else
                throw new System.ArgumentException(string.Format(StringTable5.Lookup(-844306169), signName));
        }

        /// <summary>
        /// Returns the certificate from signature.
        /// </summary>
        /// <param name="signName">SignatureName of image to extraction.</param>
        /// <returns>Stream.</returns>
        public System.IO.Stream ExtractCertificate(SignatureName signName)
        {
            this.AssertDocument();
            AssertSignature(signName);

            return signName.GetSignatureField().ExtractCertificate();
        }

        /// <summary>
        /// Returns the certificate from signature.
        /// </summary>
        /// <param name="signName">SignatureName of image to extraction.</param>
        /// <param name="certificate">The certificate</param>
        /// <returns>True, if the certificate was found.</returns>
        public bool TryExtractCertificate(SignatureName signName, out X509Certificate2 certificate)
        {
            AssertDocument();
            // An unknown or unsigned name still throws. False is returned only when extraction
            // gives null.
            this.AssertSignature(signName);

            certificate = signName.GetSignatureField().ExtractCertificateObject();
            return (certificate != null);
        }

        public bool TryExtractCertificate(SignatureName signName, out System.IO.Stream stream)
        {
            AssertDocument();
            this.AssertSignature(signName);

            stream = signName.GetSignatureField().ExtractCertificate();
            return (stream != null);
        }

        /// <summary>
        /// Saves result of operation into the output file.
        /// </summary>
        [Obsolete("Please, use Save method with parameter.")]
        public void Save()
        {
            // Only the obsolete constructors set outputFileName, so otherwise this throws.
            if (this.outputFileName == null)
                throw new PdfException(StringTable5.Lookup(-844305643));
            this.Save(this.outputFileName);
        }

        public void SetCertificate(String pfx, String pass)
        {
            this.certificateFile = pfx;
            this.certificatePassword = pass;
        }

        /// <summary>
        /// Gets or sets the signature appearance stream.
        /// </summary>
        /// <value>Image to be used for signature appearance creation.</value>
        public System.IO.Stream SignatureAppearanceStream
        {
            get
            {
                return this.appearanceStream;
            }
            set
            {
                this.appearanceStream = value;
                // This is the same mutual exclusion as in SignatureAppearance.
                if (value != null)
                    this.appearanceFile = null;
            }
        }

        /// <summary>
        /// Closing of Facade`s service resources.
        /// </summary>
        public override void Close()
        {
            base.Close();
            outputFileName = null;
            appearanceFile = null;
            appearanceStream = null;
            pendingSignature = null;
            signaturePage = 0;
            signatureFieldName = null;
            signatureVisible = false;
            signatureRect = null;
            certificateFile = null;
            certificatePassword = null;
            // With sourceLength back at 0, CoversWholeDocument cannot match until a document is
            // bound again.
            sourceLength = 0;
        }

        #region obsoletes

        private static Rectangle GetRotatedRectangle(Page page, Rectangle annotRect)
        {
            Rotation pageRotation = page.Rotate;
            // For pages rotated by 90 or 270 degrees, width and height are swapped and the box
            // moves to the origin. For example, 200 by 100 becomes 0, 0, 100, 200.
            if (pageRotation == Rotation.on90 || pageRotation == Rotation.on270)
                return new Rectangle(0, 0, annotRect.Height, annotRect.Width, true);
            return annotRect;
        }
        #endregion
    }
}
