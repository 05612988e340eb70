using System;
using System.Collections.Generic;

namespace DraneZo.Facades
{
	/// <summary>
	/// Provides functionality to sign PDF file.
	/// </summary>
	/// <remarks>
	/// Signature class using for digitally sign of an existing PDF document. Signing of a document means marking the document logically and saving it in other place.
	/// </remarks>
	public sealed partial class PdfFileSignature : SaveableFacade
    {
        private string outputFile;
        private string sigImageFile;
        private System.IO.Stream sigImageStream;
        private Forms.Signature sigData;
        private int pageNum;
        private string sigFieldName;
        private bool visible;
        private Rectangle userRect;
        private string pfxSource;
        private string pfxPSW;
        private int fileLen;

        ///
        [System.Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(string inputFile, string outputFile)
        {
            this.BindPdf(inputFile);
            this.outputFile = outputFile;
        }
        ///
        public PdfFileSignature(DraneZo.Document document)
          : base(document)
        {
            // fileLen is taken only from a readable source stream. Otherwise it stays 0, and
            // CoversWholeDocument then compares against 0.
            if (document.src != null && document.src.SafeGetStream() != null && document.src.SafeGetStream().CanRead)
                fileLen = (int) document.src.SafeGetStream().Length;
        }
        /// Initializes PDF document signing.
        /// <param name="document">source document.</param>
        /// <param name="outputFile">output file.</param>
        [System.Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(DraneZo.Document document, string outputFile)
          : this(document)
        {
            this.outputFile = outputFile;
        }

        /// <summary>
        /// Gets the path to the signature appearance file or null if the standard signature appearance is used.
        /// </summary>
        public string SignatureAppearance
        {
            get
            {
                return this.sigImageFile;
            }
            set
            {
                // Setting a file clears any appearance stream, so only one appearance source is
                // active. Setting null leaves the stream as it is.
                sigImageFile = value;
                if (value != null)
                    sigImageStream = null;
            }
        }

        /// <summary>
        /// Gets whether LTV is enabled or not.
        /// </summary>
        public bool IsLtvEnabled
        {
            get
            {
                // LTV is reported only when the catalog holds a DSS dictionary with at least one
                // entry.
                DssDictionary dss = this.Document.GetCatalogValue("DSS") as DssDictionary;
                if (dss == null)
                    return false;
                return dss.GetEntries().Count > 0;
            }
        }

        public override void BindPdf(string inputFile)
        {
            // The file length is recorded before binding. CoversWholeDocument compares signature
            // byte ranges against it.
            fileLen = (int)new System.IO.FileInfo(inputFile).Length;

            base.BindPdf(inputFile);
        }

        public override void BindPdf(System.IO.Stream inputStream)
        {
            // Reading Length needs a stream that supports it. A stream that cannot seek throws
            // NotSupportedException here, before binding.
            fileLen = (int)inputStream.Length;

            base.BindPdf(inputStream);
        }

        /// <summary>
        /// When no active signatures remain, the form's signature flags are reset to 0. The
        /// document is then finalized under the global document lock.
        /// </summary>
        private void UpdateNullAcroFormSignatures()
        {
            if (this.GetSignatureNames(true).Count == 0)
            {
                this.Document.Form.SetSignatureFlags(0);
            }
            // ExitLock is in the finally block so that an exception inside the finalizer cannot
            // leave the global lock held.
            DraneZo.Document.EnterLock();
            try
            {
                (new DocumentFinalizer()).Process(this.Document);
            }
            finally
            {
                DraneZo.Document.ExitLock();
            }
        }

        /// <summary>
        /// Save the file to the specified path
        /// </summary>
        /// <example>
        /// The following example outlines the usage of the method.
        /// <code lang='c#'>
        /// PdfFileSignature pdfSign = new PdfFileSignature(doc);
        /// // Sign a PDF file
        /// pdfSign.Certify(1, "reason", "contact", "location", true, new Rectangle(100, 100, 300, 200), new DocMDPSignature(_dataDir + "test.pfx", "3", Forms.DocMDPAccessPermissions.FormFillingAndSigning));
        /// // Save PDF file
        /// pdfSign.Save(_dataDir + "CertifiedWithFieldUpdating_out.pdf");
        /// </code>
        /// </example>
        public override void Save(string outputFile)
        {
            this.AssertDocument();
            // FileMode.Create truncates an existing file. The stream is disposed even when saving
            // throws, so a failed save can leave a partial file.
            System.IO.FileStream stream = new System.IO.FileStream(outputFile, System.IO.FileMode.Create);
            try
            {
                this.Save(stream);
            }
            finally
            {
                stream.Dispose();
            }
        }

        public override void Save(System.IO.Stream outputStream)
        {
            this.AssertDocument();
            string userPassword = null;
            if (Document.src.Stream() != null)
            {
                // The name reported by the source's Security() is used as the user password when
                // the copy is reopened. When there is no source stream or the name is empty, the
                // copy is opened without a password.
                if (Document.src.Stream().Security() != null && !string.IsNullOrEmpty(Document.src.Stream().Security().GetName()))
                {
                    userPassword = Document.src.Stream().Security().GetName();
                }
            }

            this.Save(Document.src.SafeGetStream(), outputStream, userPassword);
        }

        /// <summary>
        /// Reopens the source stream and returns it as is, or a resaved copy of it when the document needs to be rewritten.
        /// </summary>
        private System.IO.Stream DecryptIfNeeded(System.IO.Stream src, string userPassword, ParseEvent provider)
        {
            Document doc;
            // A null password means the document is opened without one. An empty name never
            // reaches here, because Save(Stream) only passes a non-empty one.
            if (userPassword != null)
                doc = new Document(src, userPassword, false);
            else
                doc = new Document(src);

            if (provider != null)
                ((IStackFrame)doc).PushFrame(provider);

            UpdateList rows = doc.src.Stream().Security().GetStyle().GetRows();

            if (doc.IsUnchanged() || rows.Count == rows.CountLoaded())
                return src;

            System.IO.Stream stro = new System.IO.MemoryStream();
            doc.IsXrefGapsAllowed = false;
            doc.Save(stro);
            return stro;
        }

        /// <summary>
        /// Signing is deferred to save time. The source bytes are copied to the output as they are
        /// and reopened from the output. The signature is then applied to that copy, so the bound
        /// Document is never changed by signing. Each Sign call feeds exactly one save, because
        /// sigData is cleared at the end.
        /// </summary>
        private void Save(System.IO.Stream src, System.IO.Stream outputStream, string userPassword)
        {
            try
            {
            if (this.sigData != null)
            {
                ParseEvent passProvider = ((IStackFrame)this.Document).PeekFrame();
                // The source is either used as is or replaced by a resaved in-memory copy. Either
                // way the bytes copied below are what the new signature is added to.
                src = DecryptIfNeeded(src, userPassword, passProvider);
                DictionaryHelper.CopyStream(src, outputStream);

                // The copy leaves the stream at its end. It is rewound so the reopened document is
                // parsed from the first copied byte. A stream that cannot seek is not rewound.
                if (outputStream.CanSeek)
                    outputStream.Seek(0, System.IO.SeekOrigin.Begin);

                Document signedDoc;
                if (userPassword != null)
                    signedDoc = new Document(outputStream, userPassword, false);
                else
                    signedDoc = new Document(outputStream);
                // The reopened copy gets the certification state of the bound document.
                // AssertCanSign checked that state when the signature was set up.
                signedDoc.SetCertifiedStatus(this.Document.GetCertifiedStatus());
                // The same password provider that served the bound document is pushed onto the
                // copy, so encrypted content reopens the same way.
                if (passProvider != null)
                    ((IStackFrame)signedDoc).PushFrame(passProvider);
                // Every cell of the catalog layout has its row set to not merged before any field
                // is added. GetCells() is read again on each pass.
                for (int i = 0; i < signedDoc.src.Catalog().GetStyle().GetCells().Length; i++)
                {
                    ITableLayout layout = signedDoc.src.Catalog().GetStyle();
                    FieldReference cell = layout.GetCells()[i];
                    IContentStream2 row = layout.GetRowOf(cell);
                    layout.SetMerged(row, false);
                }
                // The appearance file wins over the stream. The two setters already keep only one
                // of them non-null.
                if (this.sigImageFile != null)
                    this.sigData.documentStream = new System.IO.FileStream(this.sigImageFile, System.IO.FileMode.Open, System.IO.FileAccess.Read, System.IO.FileShare.Read);
                else if (this.sigImageStream != null)
                {
                    // rewind the appearance stream
                    if (this.sigImageStream.CanSeek)
                        this.sigImageStream.Seek(0, System.IO.SeekOrigin.Begin);
                    this.sigData.documentStream = this.sigImageStream;
                }
                try
                {
                    // A named field is looked up in the reopened copy. If no signature field has that
                    // name, a new field of that name is placed on pageNum as below.
                    Forms.SignatureField sf = this.sigFieldName != null ? signedDoc.Form[this.sigFieldName] as Forms.SignatureField : null;
                    if (sf != null)
                    {
                        // An invisible signature always gets Rectangle.Trivial. The user rectangle
                        // replaces the field's own rectangle only when visible and one was given.
                        // The string-name Sign overloads clear userRect, so there the existing
                        // widget rectangle is kept.
                        if (!this.visible)
                            sf.Rect = Rectangle.Trivial;
                        else if (this.userRect != null)
                            sf.Rect = this.userRect;
                        sf.Sign(this.sigData);
                    }
                    else
                    {
                        // Otherwise a new field is placed on pageNum using CreateSignatureField's
                        // defaults. Without a field name it gets the first free "SignatureN" name of
                        // the bound document.
                        sf = PdfFileSignature.CreateSignatureField(signedDoc.Pages[this.pageNum], this.visible, this.userRect);
                        string name = this.sigFieldName ?? this.FindFreeFieldName();
                        sf.PartialName = name;
                        signedDoc.Form.Add(sf, this.pageNum);
                        signedDoc.src.SetModified(false);
                        // The new field is saved into the copy first. The signature is then applied to
                        // the field read back from the copy by name, not to the instance created
                        // above.
                        signedDoc.Save();

                        sf = signedDoc.Form[name] as Forms.SignatureField;
                        sf.Sign(this.sigData);
                    }
                }
                finally
                {
                    // The appearance file opened above is closed even when signing throws.
                    if (this.sigImageFile != null && this.sigData.documentStream != null)
                        this.sigData.documentStream.Dispose();
                }
            }
            else
                this.Document.Save(outputStream);
            }
            finally
            {
            //release object
            if (this.sigData != null && this.sigData.documentStream != null)
                this.sigData.documentStream.Dispose();
            // Cleared so the next Sign call passes AssertCanSign, also when signing throws.
            // Without this a second Sign would throw "Signature is already initialized."
            sigData = null;
            }
        }

        /// <summary>
        /// Sign specified page with specified signature information.
        /// </summary>
        /// <param name="page">page number</param>
        /// <param name="SigReason">Reason of sign</param>
        /// <param name="SigContact">Signer's name</param>
        /// <param name="SigLocation">Sign location</param>
        /// <param name="visible">display signature</param>
        /// <param name="annotRect">location of signature</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect)
        {
            // SetCertificate must be called before this overload. It builds a PKCS1 signature from
            // the stored source and password.
            if (pfxSource == null)
                throw new PdfException("Please set the sign certificate first.");
            this.Sign(page, SigReason, SigContact, SigLocation, visible, annotRect, new Forms.PKCS1(pfxSource, pfxPSW));
        }

        /// <summary>
        /// Sign specified page with specified signature information.
        /// <para>The field can be invisible if the config parameter 'visible' is false</para>
        /// </summary>
        /// <exception cref="DraneZo.PdfException"> thrown if the pdf file cannot be signed.</exception>
        /// <param name="page">page number</param>
        /// <param name="visible">display signature</param>
        /// <param name="annotRect">location of signature</param>
        /// <param name="sig">signature object</param>
        public void Sign(int page, bool visible, System.Drawing.Rectangle annotRect, Forms.Signature sig)
        {
            // Reason, contact and location are read from sig and written back to it by the called
            // overload.
            this.Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }


        /// <summary>
        /// Sign particular field with specific information.
        /// </summary>
        /// <param name="SigName">Field name</param>
        /// <param name="SigReason">Reason of sign</param>
        /// <param name="SigContact">Signer's name</param>
        /// <param name="SigLocation">Sign location</param>
        /// <param name="sig">signature object</param>
        public void Sign(string SigName, string SigReason, string SigContact, string SigLocation, Forms.Signature sig)
        {
            // The check order matters: a pending signature or a certified document is rejected
            // before the field is checked.
            this.AssertCanSign(sig);
            this.AssertFieldHasNoSignature(SigName);
            this.sigFieldName = SigName;
            this.sigData = sig;
            this.sigData.Reason = SigReason;
            this.sigData.ContactInfo = SigContact;
            this.sigData.Location = SigLocation;
            // Always visible. pageNum is not set here and userRect is cleared, so Save keeps the
            // named field's existing rectangle.
            this.visible = true;
            this.userRect = null;
        }

        /// <summary>
        /// Sign specified page with specified signature information.
        /// </summary>
        /// <param name="page">page number</param>
        /// <param name="SigName">Field name</param>
        /// <param name="SigReason">Reason of sign</param>
        /// <param name="SigContact">Signer's name</param>
        /// <param name="SigLocation">Sign location</param>
        /// <param name="visible">display signature</param>
        /// <param name="annotRect">location of signature</param>
        /// <param name="sig">signature object</param>
        public void Sign(int page, string SigName, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Forms.Signature sig)
        {
            // This overload does not reject a field that is already signed. Save signs the named
            // field when it exists and otherwise adds a field of that name on page.
            this.AssertCanSign(sig);
            this.pageNum = page;
            this.sigData = sig;
            this.sigFieldName = SigName;
            this.sigData.Reason = SigReason;
            this.sigData.ContactInfo = SigContact;
            this.sigData.Location = SigLocation;
            this.visible = visible;
            // Converts the System.Drawing rectangle, whose Y axis points down, to a PDF rectangle.
            // Since Bottom is Y + Height, the corners become (Left, Y + Height) and (Left + Width,
            // Y). For example X=100, Y=100, Width=200, Height=100 gives Rectangle(100, 200, 300,
            // 100).
            this.userRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Sign or re-sign a particular field with specific information.
        /// </summary>
        /// <param name="SigName">Field name</param>
        /// <param name="sig">signature object</param>
        public void Sign(string SigName, Forms.Signature sig)
        {
            this.Sign(SigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// The document must be bound. The name must resolve to a field, and that field must hold a
        /// signature. Each failure raises ArgumentException with its own message.
        /// </summary>
        private void AssertSignatureField(SignatureName signName)
        {
            AssertDocument();
            if (signName.GetSignatureField() == null)
                throw new ArgumentException(string.Format("Signature with name {0} does not exist in this document.", signName.FullName));
            if (signName.GetSignature() == null)
                throw new ArgumentException(string.Format("The field with name '{0}' does not contain sig object.", signName));
        }

        /// <summary>
        /// Turns the checks of AssertSignatureField into a false result plus the exception. The
        /// Try* verification methods rely on this and do not throw for a missing or empty field.
        /// </summary>
        private bool TryAssertSignatureField(SignatureName signName, out System.SystemException exception)
        {
            bool result;
            exception = null;
            try
            {
                this.AssertSignatureField(signName);
                result = true;
            }
            catch (System.SystemException e)
            {
                exception = e;
                result = false;
            }
            return result;
        }

        /// <summary>
        /// Fails when the name does not resolve to a signature field, or when that field has no
        /// signature. Both cases get one message.
        /// </summary>
        private void AssertSignatureField(string fieldName)
        {
            this.AssertDocument();
            if (!(this.Document.Form[fieldName] is Forms.SignatureField) || ((this.Document.Form[fieldName] as Forms.SignatureField).Signature) == null)
                throw new System.ArgumentException(string.Format("The field \"{0}\" does not contain any signatures.", fieldName));
        }

        /// <summary>
        /// Only the named-field overloads Sign(string, ...) call this. A field that already has a
        /// signature is rejected. A missing field, or one that is not a signature field, passes
        /// here.
        /// </summary>
        private void AssertFieldHasNoSignature(string fieldName)
        {
            this.AssertDocument();
            if ((this.Document.Form[fieldName] is Forms.SignatureField) && ((this.Document.Form[fieldName] as Forms.SignatureField).Signature != null))
                throw new System.ArgumentException(string.Format("The field \"{0}\" contains a signature already. " +
                    "Any new signatures can be added via adding a new field to the Acro Form only.", fieldName));
        }

        /// <summary>
        /// All signing entry points go through here. Only one pending signature is allowed until
        /// Save. No signature is added when NeedsToBeCertified() is true. On a PDF 2.0 source,
        /// PKCS1 and PKCS7 signatures are refused with DeprecatedFeatureException.
        /// </summary>
        private void AssertCanSign(Forms.Signature signature)
        {
            if (this.sigData != null)
                throw new PdfException("Signature is already initialized.");
            if (this.Document.NeedsToBeCertified())
                throw new PdfException("Only one certification signature per document is supported.");
            if (this.Document.src.GetPdfVersion() == 2d)
            {
                if (signature is DraneZo.Forms.PKCS1 || signature is DraneZo.Forms.PKCS7)
                    throw new DeprecatedFeatureException("This doccument's signature is using SubFilter.ETSI_RFC3161. The SignData property is used to sign the document.");
            }
        }

        private string FindFreeFieldName()
        {
            return FindFreeFieldName(this.Document);
        }

        /// <summary>
        /// Names are tried as Signature1, Signature2 and so on. The loop stops at the first name
        /// for which hgfr returns null, so at least one name is always tried.
        /// </summary>
        internal static string FindFreeFieldName(DraneZo.Document document)
        {
            int index = 1;
            string name;
            do
            {
                name = $"Signature{index}";
                index++;
            } while (document.Form.hgfr(name) != null);

            return name;
        }


        /// <summary>
        /// A visible field without a rectangle gets the default (10, 10, 110, 110), a 100 by 100
        /// box. An invisible field always gets Rectangle.Trivial, whatever rect is given.
        /// </summary>
        internal static Forms.SignatureField CreateSignatureField(Page page, bool visible, Rectangle rect)
        {
            var fieldRect = visible ?
                rect == null ? new Rectangle(10, 10, 110, 110, true) : rect
                : Rectangle.Trivial;
            return new Forms.SignatureField(page, fieldRect);
        }

        /// <summary>
        /// Apply the PDFSignature with the specified rectangle and display Signature, if the flag of ‘visible’ is true
        /// </summary>
        /// <param name="page">page number</param>
        /// <param name="SigReason">reason</param>
        /// <param name="SigContact">contact information</param>
        /// <param name="SigLocation">location</param>
        /// <param name="visible">whether the signature is visible</param>
        /// <param name="annotRect">Annotation Rectangle</param>
        /// <param name="sig">signature object</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Forms.Signature sig)
        {
            this.AssertCanSign(sig);
            this.pageNum = page;
            this.sigFieldName = null;
            this.sigData = sig;
            this.sigData.Reason = SigReason;
            this.sigData.ContactInfo = SigContact;
            this.sigData.Location = SigLocation;
            this.visible = visible;
            // Same conversion as the named-field overload. For example X=50, Y=20, Width=150,
            // Height=40 gives Bottom 60 and Rectangle(50, 60, 200, 20).
            this.userRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }


        /// <summary>
        /// Returns true if the document is certified.
        /// </summary>
        public bool IsCertified
        {
            get
            {
                this.AssertDocument();

                return this.Document.NeedsToBeCertified();
            }
        }

        /// <summary>
        /// Returns the access permissions of a certified document. If the document is not certified, an exception is thrown - to avoid this, check the IsCertified property first.
        /// </summary>
        /// <returns></returns>
        public Forms.DocMDPAccessPermissions GetAccessPermissions()
        {
            // Scans signature fields in form order. The first DocMDP reference carrying
            // TransformParameters gives the permissions. A field whose signature is null, or has
            // no signed data infos, is skipped. Throws when none is found.
            this.AssertDocument();

            Forms.SignatureField signatureField = null;
            foreach (var field in this.Document.Form)
            {
                var signField = field as Forms.SignatureField;
                if (signField == null)
                    continue;

                signatureField = signField;

                if (signatureField.Signature == null || signatureField.Signature.GetSignedDataInfos() == null)
                    continue;

                foreach (var signRef in signatureField.Signature.GetSignedDataInfos())
                {
                    if (signRef.GetRefType().ToString() == SignatureConstants.DocMDP)
                    {
                        var docMdpDictionary = signRef.GetTransformParams() as TransformParameters;
                        if (docMdpDictionary != null)
                        {
                            return (Forms.DocMDPAccessPermissions)docMdpDictionary.GetPermissions().GetValue();
                        }
                    }
                }
            }

            throw new PdfException("Access permissions are unspecified.");
        }

        /// <summary>
        /// Certify the specified page with specified signature information and DocMDP signature.
        /// </summary>
        /// <example>
        /// The example shows how to add the defined usage rights in the document.
        /// <code lang='c#'>
        /// // Open a document
        /// Document pdfDocument = new Document(_dataDir + "Certified-doc.pdf");
        /// // Open document signing facade instance
        /// PdfFileSignature pdfSign = new PdfFileSignature(pdfDocument);
        /// // Certify a PDF file
        /// pdfSign.Certify(1, "Reason", "Contact", "Location", true, new Rectangle(100, 100, 400, 200), new DocMDPSignature(_dataDir + "test.pfx", "password", DocMDPAccessPermissions.NoChangesAllowed));
        /// // Save updated PDF file
        /// pdfSign.Save(_dataDir + "AddUsageRights_out.pdf");
        /// </code>
        /// </example>
        /// <param name="page">Page number</param>
        /// <param name="SigReason">The reason of sign.</param>
        /// <param name="SigContact">The signer's name.</param>
        /// <param name="SigLocation">Sign location.</param>
        /// <param name="visible">Display signature.</param>
        /// <param name="annotRect">Location of signature.</param>
        /// <param name="docMdpSignature">The DocMDP signature.</param>
        public void Certify(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Forms.DocMDPSignature docMdpSignature)
        {
            // The DocMDP signature is converted first. It then goes through Sign, so the
            // single-pending and not-certified rules apply to certification too.
            Forms.Signature docmdp = docMdpSignature.ToSignature();
            docmdp.Reason = SigReason;
            docmdp.ContactInfo = SigContact;
            docmdp.Location = SigLocation;

            this.Sign(page, docmdp.Reason, docmdp.ContactInfo, docmdp.Location, visible, annotRect, docmdp);
        }

        /// <summary>
        /// Certify a particular field with specific information.
        /// </summary>
        /// <param name="sigName">Field name.</param>
        /// <param name="docMdpSignature">The DocMDP signature.</param>
        public void Certify(string sigName, Forms.DocMDPSignature docMdpSignature)
        {
            Forms.Signature docmdp = docMdpSignature.ToSignature();

            // Reason, contact and location come from the converted signature itself.
            this.Sign(sigName, docmdp.Reason, docmdp.ContactInfo, docmdp.Location, docmdp);
        }

        /// <summary>
        /// Get a name of all signature fields
        /// </summary>
        /// <param name="onlyActive">If true, only active fields will be considered.</param>
        /// <returns>Array of strings containing signatures names</returns>
        [Obsolete("The method can produce the same signature names, which cannot be distinguished during verification. Use GetSignatureNames(bool onlyActive) instead.")]
        public IList<string> GetSignNames(bool onlyActive = true)
        {
            this.AssertDocument();
            List<string> list = new List<string>();
            // Only short names are kept, so two fields with the same short name give duplicate
            // entries.
            foreach (var name in GetSignatureNames(onlyActive))
            {
                list.Add(name.Name);
            }
            return list;
        }

        [System.Obsolete("Use GetBlankSignatureNames() instead.")]
        public IList<string> GetBlankSignNames()
        {
            List<string> list = new List<string>();
            foreach (var name in this.GetBlankSignatureNames())
            {
                list.Add(name.Name);
            }
            return list;
        }

        /// <summary>
        /// The method returns true if there is at least one digitial signature in the document.
        /// </summary>
        [Obsolete("ContainsSignature should be used instead of IsContainSignature.")]
        public bool IsContainSignature()
        {
            return this.ContainsSignature();
        }

        /// <summary>
        /// Counts active signature names through the obsolete GetSignNames(true).
        /// </summary>
        public bool ContainsSignature()
        {
            return this.GetSignNames(true).Count > 0;
        }

        /// <summary>
        /// Usage rights are found either as a UR3 reference inside a field's signature or as a UR3
        /// key in the catalog's Perms.
        /// </summary>
        public bool ContainsUsageRights()
        {
            foreach (var field in this.Document.Form)
            {
                var signatureField = field as Forms.SignatureField;
                if (signatureField == null)
                    continue;

                if (signatureField.Signature != null && signatureField.Signature.GetSignedDataInfos() != null)
                {
                    foreach (var signRef in signatureField.Signature.GetSignedDataInfos())
                    {
                        if (signRef.GetRefType().ToString() == "UR3")
                        {
                            return true;
                        }
                    }
                }
            }

            if (this.Document.src.Catalog().Perms() != null)
            {
                foreach (var kvp in this.Document.src.Catalog().Perms())
                {
                    if (kvp.Key == "UR3")
                    {
                        return true;
                    }
                }
            }

            return false;

        }

        /// <summary>
        /// Return whether signature covers an entire document.
        /// </summary>
        [Obsolete("CoversWholeDocument should be used instead of IsCoversWholeDocument.")]
        public bool IsCoversWholeDocument(string signName)
        {
            return this.CoversWholeDocument(signName);
        }

        [Obsolete("CoversWholeDocument(SignatureName) should be used instead.")]
        public bool CoversWholeDocument(string signName)
        {
            this.AssertDocument();
            this.AssertSignatureField(signName);

            Forms.SignatureField signatureField = this.Document.Form[signName] as Forms.SignatureField;
            return this.CoversWholeDocument(new SignatureName(signatureField));
        }

        /// <summary>
        /// Gets whether the signature's byte range covers the entire file.
        /// </summary>
        /// <param name="signName">Name of the document signature.</param>
        /// <returns>True if the signature covers entire document otherwise false</returns>
        public bool CoversWholeDocument(SignatureName signName)
        {
            this.AssertDocument();
            this.AssertSignatureField(signName);

            var byteRange = signName.GetSignatureField().Signature.ByteRange;
            var pos1 = byteRange[0];
            var pos2 = byteRange[2];

            // ByteRange is [start1, length1, start2, length2]. The signature covers the whole file
            // when the first range starts at 0 and the second ends exactly at fileLen. For example
            // [0, 1000, 9000, 500] with fileLen 9500 gives true, and with fileLen 12000 gives
            // false.
            if (pos1 == 0 && pos2 + byteRange[3] == this.fileLen)
                return true;

            return false;
        }

        /// <summary>
        /// Returns a revision of the signature
        /// </summary>
        /// <param name="signName">name of the signature</param>
        /// <returns>revision in number</returns>
        [System.Obsolete("GetRevision(SignatureName) should be used instead of GetRevision(string).")]
        public int GetRevision(string signName)
        {
            AssertDocument();
            AssertSignatureField(signName);
            return this.GetRevision(new SignatureName((Forms.SignatureField)this.Document.Form[signName]));
        }

        /// <summary>
        /// Returns a revision of the signature
        /// </summary>
        /// <param name="signName">name of the signature</param>
        /// <returns>revision in number</returns>
        public int GetRevision(SignatureName signName)
        {
            AssertDocument();
            AssertSignatureField(signName);

            // Revisions are ranked by where each active signature's second byte range ends. The
            // array holds one slot per active signature name.
            int[] sigRevs = new int[GetTotalRevision()];
            int i = 0;
            foreach (var sigName in GetSignatureNames(true))
            {
                if (sigName.HasSignature)
                {
                    // Only names that hold a signature fill a slot. Slots left unfilled stay 0 and
                    // sort to the front.
                    sigRevs[i++] = sigName.GetSignature().ByteRange[2] + sigName.GetSignature().ByteRange[3];
                }
            }
            // sort the array
            Array.Sort(sigRevs);
            // we find our revision
            int beginOfSigByteRange = signName.GetSignature().ByteRange[2] + signName.GetSignature().ByteRange[3];

            // The result is 1-based. For example, with end offsets 5000, 12000 and 20000, a
            // signature ending at 12000 is found at index 1, so it is revision 2.
            int revision = Array.BinarySearch(sigRevs, beginOfSigByteRange) + 1;
            return revision;
        }

        /// <summary>
        /// Returns a count of all revisions.
        /// </summary>
        /// <returns>Returns a count of all revisions</returns>
        public int GetTotalRevision()
        {
            AssertDocument();
            return GetSignatureNames(true).Count;
        }

        /// <summary>
        /// The SignatureName is detached from its field after deletion. Reusing it afterwards fails
        /// AssertSignatureField with "does not exist".
        /// </summary>
        private void DeleteSignatureField(SignatureName signName)
        {
            this.AssertSignatureField(signName);
            this.Document.Form.Delete(signName.FullName);
            signName.SetSignatureField(null);
        }

        /// <summary>
        /// Removes a signature: removes both, the dictionary and the widget
        /// </summary>
        /// <param name="signName">name of the field</param>
        [System.Obsolete("Use RemoveSignature(SignatureName) instead.")]
        public void RemoveSignature(string signName)
        {
            this.AssertDocument();
            Forms.SignatureField signatureField = this.Document.Form[signName] as Forms.SignatureField;

            this.RemoveSignature(new SignatureName(signatureField));
        }

        /// <summary>
        /// Removes a signature: removes both, the dictionary and the widget
        /// </summary>
        /// <param name="signName">name of the field</param>
        public void RemoveSignature(SignatureName signName)
        {
            // No signature is removed while NeedsToBeCertified() is true.
            AssertDocument();
            if (Document.NeedsToBeCertified())
                throw new PdfException("Only one certification signature per document is supported.");

            DeleteSignatureField(signName);

            UpdateNullAcroFormSignatures();
        }

        /// <summary>
        /// Removes a signature: it can remove a signature dictionary only or signature dictionary and its widget
        /// </summary>
        /// <param name="signName">Name of the field</param>
        /// <param name="removeField">If true, the method deletes both, the dictionary and the widget; otherwise, the old behavior is preserved.</param>
        [System.Obsolete("Use RemoveSignature(SignatureName, bool) instead.")]
        public void RemoveSignature(string signName, bool removeField)
        {
            Forms.SignatureField signatureField = this.Document.Form[signName] as Forms.SignatureField;
            this.RemoveSignature(new SignatureName(signatureField), removeField);
        }

        /// <summary>
        /// Removes a signature: it can remove a signature dictionary only or signature dictionary and its widget
        /// </summary>
        /// <param name="signName">Name of the field</param>
        /// <param name="removeField">If true, the method deletes both, the dictionary and the widget; otherwise, the old behavior is preserved.</param>
        public void RemoveSignature(SignatureName signName, bool removeField)
        {
            // With removeField false, the signature value is cleared by SignNull but the field and
            // its widget stay. With true, the whole field is deleted through
            // RemoveSignature(SignatureName).
            if (removeField)
            {
                this.RemoveSignature(signName);
            }
            else
            {
                AssertSignatureField(signName);
                signName.GetSignatureField().SignNull();
                UpdateNullAcroFormSignatures();
            }
        }

        /// <summary>
        /// Removes all document's signatures. Both signature dictionaries and widget annotations are deleted.
        /// </summary>
        public void RemoveSignatures()
        {
            this.AssertDocument();

            var sigNames = GetSignatureNames(true);
            // With nothing to remove, the method returns early, so the signature flags and the
            // finalizer are left untouched.
            if (sigNames.Count == 0)
                return;

            // The list is collected before the loop, so deleting fields does not change the set
            // being iterated.
            foreach (var sigName in sigNames)
            {
                this.DeleteSignatureField(sigName);
            }

            UpdateNullAcroFormSignatures();
        }

        /// <summary>
        /// Verify the specified singature
        /// </summary>
        /// <param name="signName">name of the signature.</param>
        /// <returns>true if verify successful, otherwise return false.</returns>
        [Obsolete("The method is deprecated and will be deleted in 25.1 version. Use VerifySignature method instead.")]
        public bool VerifySigned(string signName)
        {
            return this.VerifySignature(signName);
        }

        /// <summary>
        /// Gets the name of the signner of the digitial signature
        /// </summary>
        /// <param name="signName">name of the certificate's field</param>
        /// <returns>name of the signner</returns>
        [System.Obsolete("Use GetSignerName(SignatureName) instead.")]
        public string GetSignerName(string signName)
        {
            AssertSignatureField(signName);
            return (this.Document.Form[signName] as Forms.SignatureField).Signature.Authority;
        }

        /// <summary>
        /// Gets the name of the signner of the digitial signature
        /// </summary>
        /// <returns>name of the signner</returns>
        public string GetSignerName(SignatureName signName)
        {
            AssertSignatureField(signName);
            return signName.GetSignature().Authority;
        }

        /// <summary>
        /// Gets the sign date of the digitial signature
        /// </summary>
        /// <param name="signName">name of the certificate's field</param>
        /// <returns>sign date of the digital signature</returns>
        [System.Obsolete("Use GetDateTime(SignatureName) instead.")]
        public System.DateTime GetDateTime(string signName)
        {
            AssertSignatureField(signName);
            return (this.Document.Form[signName] as Forms.SignatureField).Signature.Date;
        }

        /// <summary>
        /// Gets the sign date of the digitial signature
        /// </summary>
        /// <returns>sign date of the digital signature</returns>
        public System.DateTime GetDateTime(SignatureName signName)
        {
            AssertSignatureField(signName);
            return signName.GetSignature().Date;
        }

        /// <summary>
        /// Gets the reason if it exists
        /// </summary>
        /// <param name="signName">name of the certificate's field</param>
        /// <returns>returns the reason</returns>
        [Obsolete("Use GetReason(SignatureName) instead.")]
        public string GetReason(string signName)
        {
            AssertSignatureField(signName);
            return (this.Document.Form[signName] as Forms.SignatureField).Signature.Reason;
        }

        /// <summary>
        /// Gets the reason if it exists
        /// </summary>
        /// <returns>returns the reason</returns>
        public string GetReason(SignatureName signName)
        {
            AssertSignatureField(signName);
            return signName.GetSignature().Reason;
        }

        /// <summary>
        /// Gets location where the signature is created.
        /// </summary>
        /// <param name="signName">name of the certificate's field</param>
        /// <returns>location where the signature is created.</returns>
        [System.Obsolete("Use GetLocation(SignatureName) instead.")]
        public string GetLocation(string signName)
        {
            AssertSignatureField(signName);
            return (this.Document.Form[signName] as Forms.SignatureField).Signature.Location;
        }

        /// <summary>
        /// Gets location where the signature is created.
        /// </summary>
        /// <returns>location where the signature is created.</returns>
        public string GetLocation(SignatureName signName)
        {
            AssertSignatureField(signName);
            return signName.GetSignature().Location;
        }

        /// <summary>
        /// Gets who to contact if the signature isn't valid.
        /// </summary>
        /// <param name="signName">name of the certificate's field</param>
        /// <returns>who to contact if the signature isn't valid.</returns>
        [System.Obsolete("Use GetContactInfo(SignatureName) instead.")]
        public string GetContactInfo(string signName)
        {
            AssertSignatureField(signName);
            return (this.Document.Form[signName] as Forms.SignatureField).Signature.ContactInfo;
        }

        /// <summary>
        /// Gets who to contact if the signature isn't valid.
        /// </summary>
        /// <returns>who to contact if the signature isn't valid.</returns>
        public string GetContactInfo(SignatureName signName)
        {
            AssertSignatureField(signName);
            return signName.GetSignature().ContactInfo;
        }

        [System.Obsolete("Use VerifySignature(SignatureName) method instead.")]
        public bool VerifySignature(string signName)
        {
            DraneZo.Security.ValidationResult validationResult;
            return VerifySignature(signName, new DraneZo.Security.ValidationOptions(), out validationResult);
        }

        public bool VerifySignature(SignatureName signName)
        {
            DraneZo.Security.ValidationResult validationResult;
            return VerifySignature(signName, new DraneZo.Security.ValidationOptions(), out validationResult);
        }

        /// <summary>
        /// Attempts to verify the signature.
        /// </summary>
        /// <param name="signName"></param>
        /// <param name="verificationResult">An object containing information about the verification result.</param>
        /// <returns>Whether the signature has been successfully verified.</returns>
        public bool TryVerifySignature(SignatureName signName, out Security.VerificationResult verificationResult)
        {
            System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate = null;
            var options = new Security.ValidationOptions();

            return this.TryVerifySignatureCore(signName, publicKeyCertificate, options, out var validationResult, out verificationResult);
        }

        /// <summary>
        /// Attempts to verify the signature.
        /// </summary>
        /// <param name="signName"></param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Contains detailed information about the result of the validation 
        /// if the method returns <see langword="true" />.</param>
        /// <param name="verificationResult">An object containing information about the verification result.</param>
        /// <returns>Whether the signature has been successfully verified.</returns>
        public bool TryVerifySignature(SignatureName signName, Security.ValidationOptions options, out Security.ValidationResult validationResult,
            out Security.VerificationResult verificationResult)
        {
            System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate = null;

            return this.TryVerifySignatureCore(signName, publicKeyCertificate, options, out validationResult, out verificationResult);
        }
        
        /// <summary>
        /// Attempts to verify the signature.
        /// </summary>
        /// <param name="signName"></param>
        /// <param name="publicKeyCertificate">A public key certificate.</param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Contains detailed information about the result of the validation 
        /// if the method returns <see langword="true" />.</param>
        /// <param name="verificationResult">An object containing information about the verification result.</param>
        /// <returns>Whether the signature has been successfully verified.</returns>
        public bool TryVerifySignature(SignatureName signName, System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate,
            Security.ValidationOptions options, out Security.ValidationResult validationResult,
            out Security.VerificationResult verificationResult)
        {
            return this.TryVerifySignatureCore(signName, publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Attempts to verify the signature.
        /// </summary>
        /// <param name="signName"></param>
        /// <param name="publicKeyCertificate">A public key certificate.</param>
        /// <param name="verificationResult">An object containing information about the verification result.</param>
        /// <returns>Whether the signature has been successfully verified.</returns>
        public bool TryVerifySignature(SignatureName signName, System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate,
            out Security.VerificationResult verificationResult)
        {
            return this.TryVerifySignatureCore(signName, publicKeyCertificate, new Security.ValidationOptions(), out var validationResult, out verificationResult);
        }

        private bool TryVerifySignatureCore(SignatureName signName, System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate,
            Security.ValidationOptions options, out Security.ValidationResult validationResult,
            out Security.VerificationResult verificationResult)
        {
            // A missing or empty field gives an undefined verification result, with an empty name
            // and the caught exception. validationResult is null in that case.
            System.SystemException ex;
            if (!this.TryAssertSignatureField(signName, out ex))
            {
                validationResult = null;
                verificationResult = Security.VerificationResult.CreateUndefined(string.Empty, ex);
                return false;
            }

            // A null certificate selects the overload of TryVerify that takes no certificate.
            if (publicKeyCertificate != null)
            {
                return signName.GetSignature().TryVerify(publicKeyCertificate, options, out validationResult, out verificationResult);
            }

            return signName.GetSignature().TryVerify(options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Unlike TryVerifySignature, this throws ArgumentException when the field is missing or
        /// holds no signature.
        /// </summary>
        public bool VerifySignature(SignatureName signName, Security.ValidationOptions options, out Security.ValidationResult validationResult)
        {
            this.AssertSignatureField(signName);
            return signName.GetSignature().Verify(options, out validationResult);
        }

        public bool VerifySignature(SignatureName signName, System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate, Security.ValidationOptions options, out Security.ValidationResult validationResult)
        {
            this.AssertSignatureField(signName);
            return signName.GetSignature().Verify(publicKeyCertificate, options, out validationResult);
        }

        /// <summary>
        /// Verify the specified singature with a supplied public key certificate.
        /// </summary>
        /// <param name="signName">Name of the signature.</param>
        /// <param name="publicKeyCertificate">Public key certificate.</param>
        public bool VerifySignature(SignatureName signName, System.Security.Cryptography.X509Certificates.X509Certificate2 publicKeyCertificate)
        {
            DraneZo.Security.ValidationResult validationResult;
            return VerifySignature(signName, publicKeyCertificate, new DraneZo.Security.ValidationOptions(), out validationResult);
        }

        [System.Obsolete("Use ExtractImage(SignatureName) method instead.")]
        public System.IO.Stream ExtractImage(string signName)
        {
            // The two failure cases get messages matching AssertSignatureField(SignatureName): a
            // missing signature field, and a field with no signature.
            this.AssertDocument();
            Forms.SignatureField signatureField = this.Document.Form[signName] as Forms.SignatureField;
            if (signatureField != null)
            {
                if (signatureField.Signature == null)
                    throw new System.ArgumentException(string.Format("The field with name '{0}' does not contain sig object.", signName));

                return signatureField.ExtractImage();
            }

            throw new System.ArgumentException(string.Format("Signature with name {0} does not exist in this document.", signName));
        }

        /// <summary>
        /// Returns the image of signature. 
        /// </summary>
        /// <returns>the image of signature.</returns>
        public System.IO.Stream ExtractImage(SignatureName signName)
        {
            this.AssertDocument();
            this.AssertSignatureField(signName);
            return signName.GetSignatureField().ExtractImage();
        }

        [System.Obsolete("Use ExtractCertificate(SignatureName) method instead.")]
        public System.IO.Stream ExtractCertificate(string signName)
        {
            AssertDocument();

            // Same checks and messages as ExtractImage(string).
            Forms.SignatureField signatureField = this.Document.Form[signName] as Forms.SignatureField;
            if (signatureField != null)
            {
                if (signatureField.Signature == null)
                    throw new System.ArgumentException(string.Format("The field with name '{0}' does not contain sig object.", signName));

                return signatureField.ExtractCertificate();
            }

            throw new System.ArgumentException(string.Format("Signature with name {0} does not exist in this document.", signName));
        }

        /// <summary>
        /// Returns the certificate stream.
        /// </summary>
        /// <returns>the certificate stream.</returns>
        public System.IO.Stream ExtractCertificate(SignatureName signName)
        {
            AssertDocument();
            AssertSignatureField(signName);
            return signName.GetSignatureField().ExtractCertificate();
        }

        /// <summary>
        /// Extracts certificate as object instace
        /// </summary>
        /// <returns>Trying to extract certificate outcome.</returns>
        public bool TryExtractCertificate(SignatureName signName, out System.Security.Cryptography.X509Certificates.X509Certificate2 certificate)
        {
            AssertDocument();
            AssertSignatureField(signName);
            // The document must be bound and the field must hold a signature, or this throws.
            // False is returned only when extraction yields no certificate.
            certificate = signName.GetSignatureField().ExtractCertificateObject();
            return certificate != null;
        }

        /// <summary>
        /// Extracts certificate as object instance
        /// </summary>
        /// <param name="stream">the certificate as stream instance.</param>
        /// <returns>Trying to extract certificate outcome.</returns>
        public bool TryExtractCertificate(SignatureName signName, out System.IO.Stream stream)
        {
            AssertDocument();
            AssertSignatureField(signName);
            // The field checks throw as in the other overload. False means extraction returned a
            // null stream.
            stream = signName.GetSignatureField().ExtractCertificate();
            return stream != null;
        }

        /// <summary>
        /// Save the file to the specified path.
        /// </summary>
        [System.Obsolete("Please, use Save method with parameter.")]
        public void Save()
        {
            // Only the obsolete constructors set outputFile. Otherwise this throws.
            if (this.outputFile == null)
            {
                throw new PdfException("No output file was set.");
            }
            this.Save(this.outputFile);
        }

        public void SetCertificate(string pfx, string pass)
        {
            this.pfxSource = pfx;
            this.pfxPSW = pass;
        }


        /// <summary>
        /// Gets the stream of signature appearance file or null if the standard signature appearance is used.
        /// </summary>
        public System.IO.Stream SignatureAppearanceStream
        {
            get
            {
                return this.sigImageStream;
            }
            set
            {
                // Setting a stream clears any appearance file. Save rewinds the stream when it can
                // seek, and disposes it after signing.
                this.sigImageStream = value;
                if (value != null)
                    this.sigImageFile = null;
            }
        }

        /// <summary>
        /// Closes the current document and all associated resources.
        /// </summary>
        public override void Close()
        {
            base.Close();

            // All signing state is reset, including fileLen, so a later BindPdf starts from a
            // clean facade.
            outputFile = null;
            sigImageFile = null;
            sigImageStream = null;
            sigData = null;
            pageNum = 0;
            sigFieldName = null;
            visible = false;
            userRect = null;
            pfxSource = null;
            pfxPSW = null;
            fileLen = 0;
        }

        private static Rectangle GetRotatedRectangle(DraneZo.Page page, Rectangle rect)
        {
            Rotation rotation = page.Rotate;

            // For 90 or 270 degree pages, width and height swap and the rectangle moves to the
            // origin. For example, a 200 wide, 100 tall rectangle becomes (0, 0, 100, 200). Other
            // rotations return rect unchanged.
            if (rotation == Rotation.on90 || rotation == Rotation.on270)
            {
                return new Rectangle(0, 0, rect.Height, rect.Width, true);
            }

            return rect;
        }
    }
}
