using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Annotations;
using DraneZo.Security;
using DraneZo.Forms;

namespace DraneZo.Facades
{
    /// <summary>
    /// Represents Signature management methods for PDF
    /// </summary>
    public sealed partial class PdfFileSignature : SaveableFacade
    {
        #region Fields

        private string m_outputFile;
        private string m_signAppearanceFile;
        private Stream m_signAppearanceStream;
        /// <summary>
        /// Pending signature set by Sign or Certify. The next Save applies it and then resets it to
        /// null.
        /// </summary>
        private Signature m_signature;
        private int m_pageNumber;
        private string m_signFieldName;
        private bool m_visible;
        private Rectangle m_rect;
        private string m_certificatePfx;
        private string m_certificatePass;
        /// <summary>
        /// Byte length of the bound input. CoversWholeDocument compares a signature's byte range
        /// end against it. It stays 0 when no length was recorded.
        /// </summary>
        private int m_fileLength;

        #endregion

        #region PdfFileSignature constructors

        /// <summary>
        /// Create PdfFileSignature instance.
        /// </summary>
        /// <param name="inputFile">Path to input PDF document</param>
        /// <param name="outputFile">Path to signed PDF document</param>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(string inputFile, string outputFile)
        {
            BindPdf(inputFile);
            m_outputFile = outputFile;
        }

        /// <summary>
        /// Create PdfFileSignature instance.
        /// </summary>
        /// <param name="document">Document object</param>
        public PdfFileSignature(Document document) : base(document)
        {
            // The length is taken only when the document's input stream is readable. Otherwise
            // m_fileLength stays 0.
            if (document.PdfDocument != null && document.PdfDocument.InputFile != null && document.PdfDocument.InputFile.CanRead)
            {
                m_fileLength = (int)document.PdfDocument.InputFile.Length;
            }
        }

        /// <summary>
        /// Create PdfFileSignature instance.
        /// </summary>
        /// <param name="document">Document object</param>
        /// <param name="outputFile">Path to signed PDF document</param>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(Document document, string outputFile) : this(document)
        {
            m_outputFile = outputFile;
        }

        #endregion

        /// <summary>
        /// The field must exist and must carry a signature. The two cases raise different messages.
        /// </summary>
        private void AssertSignatureName(SignatureName signName)
        {
            AssertDocument();
            if (signName.GetSignatureField() == null)
            {
                throw new ArgumentException(string.Format(stdSR.SignatureFieldNotFoundFormat, signName.FullName));
            }
            if (signName.GetSignature() == null)
            {
                throw new ArgumentException(string.Format(stdSR.SignnameNotSigFieldFormat, signName));
            }
        }

        private bool TryAssertSignatureName(SignatureName signName, out SystemException systemException)
        {
            systemException = null;
            try
            {
                AssertSignatureName(signName);
                return true;
            }
            catch (SystemException ex)
            {
                systemException = ex;
                return false;
            }
        }

        private void AssertSignatureName(string signName)
        {
            AssertDocument();
            // The name must resolve to a SignatureField that holds a signature.
            if (!(Document.Form[signName] is SignatureField) || (Document.Form[signName] as SignatureField).Signature == null)
            {
                throw new ArgumentException(string.Format(stdSR.SignnameNotSigFormat, signName));
            }
        }

        private void AssertNewSignatureName(string signName)
        {
            AssertDocument();
            // Only a field that already holds a signature blocks the name. A missing field or an
            // unsigned one passes.
            if ((Document.Form[signName] is SignatureField) && (Document.Form[signName] as SignatureField).Signature != null)
            {
                throw new ArgumentException(string.Format(stdSR.SignnameInUseFormat, signName));
            }
        }

        private void AssertSignature(Signature signature)
        {
            // A second Sign or Certify before Save is rejected, because one Save applies exactly
            // one pending signature.
            if (m_signature != null)
            {
                throw new PdfException(stdSR.SetSignerBeforeSignature);
            }

            if (Document.HasCertification())
                throw new PdfException(stdSR.CertifiedCanNotSign);

            // PDF 2.0 documents reject PKCS1 and PKCS7 containers. Other Signature types pass this
            // check.
            if (Document.PdfDocument.PdfFileVersion == 2d && (signature is PKCS1 || signature is PKCS7))
                throw new DeprecatedFeatureException(stdSR.PKCSForPdfa);
        }

        private string GenerateSignatureName()
        {
            return GenerateSignatureName(Document);
        }

        internal static string GenerateSignatureName(Document doc)
        {
            // Numbering starts at 1 and takes the first index whose formatted name is not already
            // a partial field name in the form.
            int index = 1;
            string name;
            do
            {
                name = string.Format(stdSR.SignatureDefaultNameFormat, index);
                index++;
            }
            while (doc.Form.GetFieldByPartialName(name) != null);
            return name;
        }

        internal static SignatureField CreateSignatureField(Page targetPage, bool visible, Rectangle annotRect)
        {
            // An invisible field gets Rectangle.Trivial. A visible field without a rectangle gets
            // a 100 by 100 box from (10, 10) to (110, 110).
            Rectangle rect = !visible
                            ? Rectangle.Trivial
                            : (annotRect == null ? new Rectangle(10, 10, 10 + 100, 10 + 100, true) : annotRect);
            return new SignatureField(targetPage, rect);
        }

        /// <summary>
        /// Gets or sets the path to signature appearance.
        /// </summary>
        public string SignatureAppearance
        {
            get { return this.m_signAppearanceFile; }
            // Setting a path clears any appearance stream, so only one appearance source stays
            // set. Setting null leaves the stream untouched.
            set { this.m_signAppearanceFile = value; if (value != null) { m_signAppearanceStream = null; } }
        }

        /// <summary>
        /// Determines if the document has the LTV profile.
        /// </summary>
        public bool IsLtvEnabled
        {
            get
            {
                PdfDictionary sec = Document.GetCatalogValue(PdfConsts.DSS) as PdfDictionary;
                if (sec == null)
                {
                    return false;
                }
                // LTV means the catalog has a DSS dictionary with at least one VRI entry. A
                // missing DSS gives false.
                return sec.VRI.Count > 0;
            }
        }

        #region overrides

        /// <summary>
        /// Initialize facade using specified input PDF document.
        /// </summary>
        /// <param name="inputFile">Path to input Pdf document</param>
        public override void BindPdf(string inputFile)
        {
            // The length is recorded before binding so that CoversWholeDocument can compare byte
            // ranges against the whole file.
            m_fileLength = (int)(new FileInfo(inputFile)).Length;
            base.BindPdf(inputFile);
        }

        /// <summary>
        /// Initialize facade using specified input PDF document stream.
        /// </summary>
        /// <param name="inputStream">Input stream</param>
        public override void BindPdf(Stream inputStream)
        {
            // The stream's total Length is used regardless of its position. Reading Length needs a
            // seekable stream.
            m_fileLength = (int)(inputStream).Length;
            base.BindPdf(inputStream);
        }

        private void RemoveVRI()
        {
            // Signature flags are cleared only when no signed fields remain.
            if (GetSignatureNames(true).Count == 0)
                Document.Form.SignatureFlags = SignatureFlags.None;
            // Unused-object removal is a static switch. The finally block turns it off again even
            // if cleanup throws.
            DraneZo.Document.EnableUnusedObjectsRemoval();
            try
            {
                FormCleanup optimizer = new FormCleanup();
                optimizer.RemoveNotUsedObjects(Document);
            }
            finally
            {
                DraneZo.Document.DisableUnusedObjectsRemoval();
            }
        }

        /// <summary>
        /// Save output PDF file.
        /// </summary>
        /// <param name="outputFile">Path to save signed PDF document.</param>
        public override void Save(string outputFile)
        {
            AssertDocument();
            // FileMode.Create truncates an existing file.
            using (FileStream fs = new FileStream(outputFile, FileMode.Create))
            {
                Save(fs);
            }
        }

        /// <summary>
        /// Save output PDF file.
        /// </summary>
        /// <param name="outputStream">Output stream where PDF file will be saved.</param>
        public override void Save(Stream outputStream)
        {
            AssertDocument();
            string passwordOwner = null;
            if (Document.PdfDocument.Security != null)
            {
                // The value of Name() on the encryption dictionary is passed as the password when
                // the document is reopened. A null or empty value reopens it without a password.
                if (Document.PdfDocument.Security.EncryptionDictionary != null && !String.IsNullOrEmpty(Document.PdfDocument.Security.EncryptionDictionary.Name()))
                {
                    passwordOwner = Document.PdfDocument.Security.EncryptionDictionary.Name();
                }
            }

            // When a signature is pending, the output is rebuilt from the bound input file, not
            // from the in-memory state of Document, so other edits made through Document do not
            // reach the signed output.
            Save(Document.PdfDocument.InputFile, outputStream, passwordOwner);
        }

        private Stream DocumentWithoutLtv(Stream inputStream, string passwordOwner, DocumentOptions encryptOpts)
        {
            Document doc;
            if (passwordOwner != null)
                doc = new Document(inputStream, passwordOwner, false);
            else
                doc = new Document(inputStream);
            if (encryptOpts != null)
                ((IRecordSource)doc).SetEncryptionOptions(encryptOpts);
            StateInfo dssList = doc.PdfDocument.Security.EncryptionDictionary.Scope().GetStateInfo();
            // An input without LTV data, or one where the two StateInfo counts are equal, is
            // returned unchanged. Otherwise the document is re-saved to memory with xref gaps
            // disallowed, and that copy becomes the base for signing.
            if (doc.IsLtvDisabled() || dssList.Count == dssList.Widths)
                return inputStream;
            var outputStream = new MemoryStream();
            doc.IsXrefGapsAllowed = false;
            doc.Save(outputStream);
            return outputStream;
        }

        /// <summary>
        /// With a pending signature, this copies the input into the output stream, reopens the
        /// output, adds or finds the field and signs it. Without one, it saves Document as is.
        /// Either way the pending signature is cleared at the end.
        /// </summary>
        private void Save(Stream inputFile, Stream fstream, string passwordOwner)
        {
            try
            {
            if (m_signature != null)
            {
                // The bound document's encryption options are applied to both reopened documents
                // so that they save with the same encryption settings.
                DocumentOptions encryptOpts = ((IRecordSource)Document).EncryptionOptions;
                Stream docInput = DocumentWithoutLtv(inputFile, passwordOwner, encryptOpts);

                StreamUtil.CopyStream(docInput, fstream);

                // The output is rewound so auxDoc reads the copied bytes from their start. A
                // non-seekable output stream is left where the copy ended.
                if (fstream.CanSeek)
                {
                    fstream.Seek(0, SeekOrigin.Begin);
                }

                Document auxDoc;
                if (passwordOwner != null)
                {
                    auxDoc = new Document(fstream, passwordOwner, false);
                }
                else
                {
                    auxDoc = new Document(fstream);
                }
                // The auxiliary document takes the certification state of the bound one.
                auxDoc.IsCertified = Document.IsCertified;
                if (encryptOpts != null)
                    ((IRecordSource)auxDoc).SetEncryptionOptions(encryptOpts);
                // Embedded file entries in the catalog are deleted from the auxiliary document
                // before it is signed. The collection length is read again on every pass.
                for (int i = 0; i < auxDoc.PdfDocument.Catalog.Scope().EmbeddedFileCollection.Length; i++)
                {
                    IContentBuilder emb = auxDoc.PdfDocument.Catalog.Scope();
                    ContentRef item = emb.EmbeddedFileCollection[i];
                    IFontInfo2 doc = emb.GetEmbeddedFileValue(item);
                    emb.DeleteEmbeddedFile(doc, false);
                }
                // The appearance file is opened again on every signing save, with shared read
                // access. It takes precedence over a stream, though the setters keep only one of
                // the two set.
                if (m_signAppearanceFile != null)
                {
                    m_signature.dataStream = new FileStream(m_signAppearanceFile, FileMode.Open, FileAccess.Read,
                                                                     FileShare.Read);
                }
                else if (m_signAppearanceStream != null)
                {
                    // A seekable appearance stream is rewound because an earlier read may have
                    // left it at its end.
                    if (m_signAppearanceStream.CanSeek)
                    {
                        m_signAppearanceStream.Seek(0, SeekOrigin.Begin);
                    }
                    m_signature.dataStream = m_signAppearanceStream;
                }
                try
                {
                    //signer changed signature position and size
                    // An existing SignatureField with that name is signed. If there is none, a new
                    // field of that name is added as below.
                    SignatureField field = m_signFieldName != null ? auxDoc.Form[m_signFieldName] as SignatureField : null;
                    if (field != null)
                    {
                        // An invisible signature collapses the field to Rectangle.Trivial. A null
                        // m_rect keeps the field's own rectangle.
                        if (m_visible == false)
                        {
                            field.Rect = Rectangle.Trivial;
                        }
                        else if (m_rect != null)
                        {
                            field.Rect = m_rect;
                        }
                        field.Sign(m_signature);
                    }
                    else
                    {
                        field = CreateSignatureField(auxDoc.Pages[m_pageNumber], m_visible, m_rect);
                        // The name is the key used to find the field again after auxDoc.Save().
                        // Without a field name it is generated from the bound Document's form.
                        string aux = m_signFieldName ?? GenerateSignatureName();
                        field.PartialName = aux;
                        auxDoc.Form.Add(field, m_pageNumber);
                        auxDoc.PdfDocument.IsOptimized = false;

                        // The new field is saved into the document first. The instance looked up by
                        // name afterwards is the one that gets signed.
                        auxDoc.Save();
                        field = auxDoc.Form[aux] as SignatureField;
                        field.Sign(m_signature);
                    }
                }
                finally
                {
                    // The appearance file opened above is closed even when signing throws.
                    if (m_signAppearanceFile != null && m_signature.dataStream != null)
                    {
                        m_signature.dataStream.Dispose();
                    }
                }
            }
            else
            {
                this.Document.Save(fstream);
            }
            }
            finally
            {
            // The appearance data stream is disposed after every signing save. This includes a
            // stream the caller passed through SignatureAppearanceStream, so that stream cannot be
            // used for another Save.
            if (m_signature != null && m_signature.dataStream != null)
            {
                m_signature.dataStream.Dispose();
            }

            // Only m_signature is reset here. Page number, field name, rectangle and visibility
            // keep their last values, so a later Sign call that does not set one of them reuses
            // the old value.
            m_signature = null;
            }
        }

        #endregion

        /// <summary>
        /// Sign PDF file.
        /// </summary>
        /// <param name="page">Page number to place signatures</param>
        /// <param name="SigReason">Reason of signing</param>
        /// <param name="SigContact">Contact information</param>
        /// <param name="SigLocation">Signing information</param>
        /// <param name="visible">Determines whether is signature visible</param>
        /// <param name="annotRect">Signature position and size</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect)
        {
            // SetCertificate must be called first. The stored pfx path and password build a PKCS1
            // container on every call.
            if (m_certificatePfx == null)
            {
                throw new PdfException(stdSR.SetCertificateBeforeSignature);
            }
            Sign(page, SigReason, SigContact, SigLocation, visible, annotRect, new PKCS1(m_certificatePfx, m_certificatePass));
        }

        /// <summary>
        /// Sign PDF file.
        /// </summary>
        /// <param name="page">Page number to place signatures</param>
        /// <param name="SigReason">Reason of signing</param>
        /// <param name="SigContact">Contact information</param>
        /// <param name="SigLocation">Signing information</param>
        /// <param name="visible">Determines whether is signature visible</param>
        /// <param name="annotRect">Signature position and size</param>
        /// <param name="sig">Signature container</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible,
                         System.Drawing.Rectangle annotRect, Signature sig)
        {
            // All checks run before any field is assigned, so a rejected call leaves the pending
            // state unchanged.
            AssertSignature(sig);

            m_pageNumber = page;
            m_signFieldName = null;
            m_signature = sig;
            m_signature.Reason = SigReason;
            m_signature.ContactInfo = SigContact;
            m_signature.Location = SigLocation;
            m_visible = visible;
            // System.Drawing.Rectangle.Bottom is Y + Height, so Bottom - Height equals Y. For
            // example, X 100, Y 200, W 150, H 50 gives corners (100, 250) and (250, 200).
            m_rect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Sign PDF file using specified container and reason, contact info and location from this container.
        /// </summary>
        /// <param name="page">Page number to place signatures</param>
        /// <param name="visible">Determines whether is signature visible</param>
        /// <param name="annotRect">Signature position and size</param>
        /// <param name="sig">Signature container</param>
        public void Sign(int page, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            // Reason, contact and location are read from the container and written back unchanged.
            Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        /// <summary>
        /// Sign PDF file.
        /// </summary>
        /// <param name="SigName">Signature name</param>
        /// <param name="SigReason">Reason of signing</param>
        /// <param name="SigContact">Contact information</param>
        /// <param name="SigLocation">Signing information</param>
        /// <param name="sig">Signature container</param>
        public void Sign(string SigName, string SigReason, string SigContact, string SigLocation, Signature sig)
        {
            AssertSignature(sig);
            AssertNewSignatureName(SigName);

            m_signFieldName = SigName;
            m_signature = sig;
            m_signature.Reason = SigReason;
            m_signature.ContactInfo = SigContact;
            m_signature.Location = SigLocation;
            // A named field is always signed as visible. m_rect is cleared here, so the field
            // keeps its own rectangle.
            m_visible = true;
            m_rect = null;
        }

        /// <summary>
        /// Sign PDF file.
        /// </summary>
        /// <param name="page">Page number to place signatures</param>
        /// <param name="SigName">A signature name</param>
        /// <param name="SigReason">Reason of signing</param>
        /// <param name="SigContact">Contact information</param>
        /// <param name="SigLocation">Signing information</param>
        /// <param name="visible">Determines whether is signature visible</param>
        /// <param name="annotRect">Signature position and size</param>
        /// <param name="sig">Signature container</param>
        /// <remarks>Signature name is NOT related to signature text. One needs to use SetCertificate method to add this feature.
        /// The signature name&#39;s purpose is to uniquely identify fields in acroform</remarks>
        public void Sign(int page, string SigName, string SigReason, string SigContact, string SigLocation, bool visible,
                            System.Drawing.Rectangle annotRect, Signature sig)
        {
            AssertSignature(sig);

            m_pageNumber = page;
            m_signature = sig;
            m_signFieldName = SigName;
            m_signature.Reason = SigReason;
            m_signature.ContactInfo = SigContact;
            m_signature.Location = SigLocation;
            m_visible = visible;
            // Same conversion as the other page overload. For example, X 100, Y 200, W 150, H 50
            // gives corners (100, 250) and (250, 200).
            m_rect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Sign PDF file.
        /// </summary>
        /// <param name="SigName">Signature name</param>
        /// <param name="sig">A signature container</param>
        public void Sign(string SigName, Signature sig)
        {
            Sign(SigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// Determines if document has one or more certification signature.
        /// </summary>
        public bool IsCertified
        {
            get
            {
                AssertDocument();
                return Document.HasCertification();
            }
        }

        /// <summary>
        /// Available document permissions.
        /// </summary>
        /// <returns>changes availability</returns>
        /// <remarks>Works only for documents, which are certified (before using this method use IsCertified method).</remarks>
        public DocMDPAccessPermissions GetAccessPermissions()
        {
            SignatureField signature = null;

            AssertDocument();
            foreach (WidgetAnnotation annot in Document.Form)
            {
                SignatureField field = annot as SignatureField;
                if (field == null)
                {
                    continue;
                }

                // The first DocMdp reference found on any signature field gives the permissions. A
                // document without one throws, including an uncertified document.
                signature = field;
                if (signature.Signature != null && signature.Signature.GetSignatureEntries() != null)
                {
                    foreach (PermissionEntry reference in signature.Signature.GetSignatureEntries())
                        if (reference.Type.ToString() == KnownStrings.XmlDsigObjectURI)
                        {
                            DocMdpReference parameters = reference.TransformParams as DocMdpReference;
                            if (parameters != null)
                                return (DocMDPAccessPermissions)parameters.Params.V;
                        }
                }
            }
            throw new PdfException(stdSR.NoCertifiedSignature);
        }

        /// <summary>
        /// Certify pdf document.
        /// </summary>
        /// <param name="page">Page number, which will be used for certification</param>
        /// <param name="SigReason">Reason of certification</param>
        /// <param name="SigContact">Contact information</param>
        /// <param name="SigLocation">Information about certification</param>
        /// <param name="visible">Determine is certification visible</param>
        /// <param name="annotRect">Certification field</param>
        /// <param name="docMdpSignature">Container for certification</param>
        public void Certify(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, DocMDPSignature docMdpSignature)
        {
            // Certification goes through Sign, so the same checks apply, including rejection when
            // a certification already exists.
            Signature sig = docMdpSignature.ToSignature();
            sig.Reason = SigReason;
            sig.ContactInfo = SigContact;
            sig.Location = SigLocation;

            Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        /// <summary>
        /// Certify pdf document.
        /// </summary>
        /// <param name="sigName">A name of field which will be used for certification</param>
        /// <param name="docMdpSignature">Container for certification</param>
        public void Certify(string sigName, DocMDPSignature docMdpSignature)
        {
            Signature sig = docMdpSignature.ToSignature();

            Sign(sigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// Get list of signatures from document.
        /// </summary>
        /// <param name="onlyActive">if false return all signatures otherwise return only signatures with signed documents</param>
        /// <returns>List of signatures names</returns>
        [Obsolete("The method can produce the same signature names, which cannot be distinguished during verification. Use GetSignatureNames(bool onlyActive) instead.")]
        public System.Collections.Generic.IList<string> GetSignNames(bool onlyActive = true)
        {
            AssertDocument();
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            // Only the short Name is kept, so two fields in different parents can produce the same
            // string.
            foreach (SignatureName signName in GetSignatureNames(onlyActive))
                names.Add(signName.Name);
            return names;
        }
 
        /// <summary>
        /// Get the blank signatures names of the document.
        /// </summary>
        /// <returns>Signatures names.</returns>
        [Obsolete("Use GetBlankSignatureNames() instead.")]
        public System.Collections.Generic.IList<string> GetBlankSignNames()
        {
            System.Collections.Generic.List<string> names = new System.Collections.Generic.List<string>();
            foreach (SignatureName signName in GetBlankSignatureNames())
                names.Add(signName.Name);
            return names;
        }

        /// <summary>
        /// Determines if document has any signature.
        /// </summary>
        [Obsolete("ContainsSignature should be used instead of IsContainSignature.")]
        public bool IsContainSignature()
        {
            return ContainsSignature();
        }

        /// <summary>
        /// Determines if document has any signature.
        /// </summary>
        public bool ContainsSignature()
        {
            // Only signed fields count, because GetSignNames defaults to active signatures.
            return GetSignNames().Count > 0;
        }

        /// <summary>
        /// Check document for having UsageRights.
        /// </summary>
        /// <returns>UsageRights availability</returns>
        public bool ContainsUsageRights()
        {
            foreach (WidgetAnnotation annot in Document.Form)
            {
                SignatureField sign = annot as SignatureField;
                if (sign == null)
                {
                    continue;
                }

                if (sign.Signature != null && sign.Signature.GetSignatureEntries() != null)
                {
                    foreach (PermissionEntry rParam in sign.Signature.GetSignatureEntries())
                    {
                        // Usage rights are found either as a transform on a signature or as a key
                        // in the catalog's Perms dictionary.
                        if (rParam.Type.ToString() == DigestMethod.UsageRightsTransformURI)
                            return true;
                    }
                }

            }

            // search in 'Perms' field of Catalog
            if (Document.PdfDocument.Catalog.Perms != null)
            {
                foreach (System.Collections.Generic.KeyValuePair<string, INode2> item in Document.PdfDocument.Catalog.Perms)
                    if (item.Key == DigestMethod.UsageRightsTransformURI)
                        return true;
            }

            return false;
        }

        /// <summary>
        /// Determines if field covers whole document.
        /// </summary>
        /// <param name="signName">a signature name</param>
        [Obsolete("CoversWholeDocument should be used instead of IsCoversWholeDocument.")]
        public bool IsCoversWholeDocument(string signName)
        {
            return CoversWholeDocument(signName);
        }

        /// <summary>
        /// Determines whether the field covers the whole document.
        /// </summary>
        /// <param name="signName">A signature name.</param>
        [Obsolete("CoversWholeDocument(SignatureName) should be used instead.")]
        public bool CoversWholeDocument(string signName)
        {
            AssertDocument();

            AssertSignatureName(signName);
            SignatureField field = Document.Form[signName] as SignatureField;

            return CoversWholeDocument(new SignatureName(field));
        }

        /// <summary>
        /// Determines whether the field covers the whole document.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>True if specified field is assigned to the last document&#39;s revision.</returns>
        public bool CoversWholeDocument(SignatureName signName)
        {
            AssertDocument();

            AssertSignatureName(signName);

            // m_fileLength is the length recorded at binding time. When it is 0, this check fails
            // for any real byte range.
            int[] stat = signName.GetSignatureField().Signature.ByteRange;

            // ByteRange is [start1, length1, start2, length2]. The document is covered when the
            // first range starts at 0 and the second ends at m_fileLength. For example, {0, 840,
            // 17224, 3000} covers a file of 20224 bytes.
            if (stat[0] == 0 && stat[2] + stat[3] == m_fileLength)
                return true;
            return false;
        }

        /// <summary>
        /// Return revision of the document for signature.
        /// </summary>
        /// <param name="signName">signature name</param>
        [Obsolete("GetRevision(SignatureName) should be used instead of GetRevision(string).")]
        public int GetRevision(string signName)
        {
            AssertDocument();
            AssertSignatureName(signName);
            return GetRevision(new SignatureName((SignatureField)Document.Form[signName]));
        }

        /// <summary>
        /// Return revision of the document for signature.
        /// </summary>
        /// <example>
        /// <code>
        /// SysInfo info = SysInfo.GetSysInfo();
        /// string path = info.PhysicalRoot + SysInfo.ExampleDir;
        /// using (PdfFileSignature pdf = new PdfFileSignature())
        /// {
        ///     pdf.BindPdf(path + "formFields.pdf");
        ///     int revision = pdf.GetRevision(pdf.GetSignatureNames()[0]);
        /// }
        /// </code>
        /// </example>
        /// <param name="signName">Signature name.</param>
        /// <returns>Revision of the document for signature.</returns>
        public int GetRevision(SignatureName signName)
        {
            AssertDocument();

            AssertSignatureName(signName);

            // Each active signature counts as one revision, so the array holds one end offset per
            // signature.
            int[] aints = new int[GetTotalRevision()];
            int i = 0;

            foreach (SignatureName name in GetSignatureNames(true))
                if (name.HasSignature)
                    aints[i++] = name.GetSignature().ByteRange[2] + name.GetSignature().ByteRange[3];

            // The end offsets are sorted ascending, so a signature's position in the array is its
            // revision order.
            Array.Sort(aints);

            int endCove = signName.GetSignature().ByteRange[2] + signName.GetSignature().ByteRange[3];
            int index = Array.BinarySearch(aints, endCove);

            // The zero-based position becomes a one-based revision. For example, ends {5000,
            // 12000, 20000} and a signature ending at 12000 give index 1 and revision 2. With
            // equal end offsets, BinarySearch may return any one of them.
            return (index + 1);
        }

        /// <summary>
        /// Return count of revision of the whole document.
        /// </summary>
        public int GetTotalRevision()
        {
            AssertDocument();

            return GetSignatureNames(true).Count;
        }

        private void DeleteSignature(SignatureName signName)
        {
            AssertSignatureName(signName);
            Document.Form.Delete(signName.FullName);
            // The field is detached so this SignatureName no longer resolves to the deleted field.
            signName.SetSignatureField(null);
        }
        /// <summary>
        /// Remove document signature.
        /// </summary>
        /// <param name="signName">The signature name.</param>
        [Obsolete("Use RemoveSignature(SignatureName) instead.")]
        public void RemoveSignature(string signName)
        {
            AssertDocument();

            SignatureField field = Document.Form[signName] as SignatureField;

            RemoveSignature(new SignatureName(field));
        }


        /// <summary>
        /// Remove document signature and delete widget from the acroform.
        /// </summary>
        /// <param name="signName">The signature name instance.</param>
        public void RemoveSignature(SignatureName signName)
        {
            AssertDocument();
            // A certified document refuses removal of whole signature fields.
            if (Document.HasCertification())
            {
                throw new PdfException(stdSR.CertifiedCanNotSign);
            }

            DeleteSignature(signName);
            RemoveVRI();
        }

        /// <summary>
        /// Removes widget annotation and signature field from the acroform.
        /// </summary>
        /// <param name="signName">The signature name.</param>
        /// <param name="removeField">Whether signature field is removed.</param>
        [Obsolete("Use RemoveSignature(SignatureName, bool) instead.")]
        public void RemoveSignature(string signName, bool removeField)
        {
            RemoveSignature(new SignatureName(Document.Form[signName] as SignatureField), removeField);
        }

        /// <summary>
        /// Removes widget annotation and signature field from the acroform.
        /// </summary>
        /// <example>
        /// <code>
        /// SysInfo info = SysInfo.GetSysInfo();
        /// string path = info.PhysicalRoot + SysInfo.ExampleDir;
        /// using (PdfFileSignature pdf = new PdfFileSignature())
        /// {
        ///     pdf.BindPdf(path + "signed.pdf");
        ///     pdf.RemoveSignature(pdf.GetSignatureNames(false)[0], false);
        /// }
        /// </code>
        /// </example>
        /// <param name="signName">Signature name.</param>
        /// <param name="removeField">Whether signature field is removed.</param>
        public void RemoveSignature(SignatureName signName, bool removeField)
        {
            // true removes the field through the certified-checked path. false calls RemoveField
            // on the existing field instead of deleting it from the form.
            if (removeField)
            {
                RemoveSignature(signName);
                return;
            }

            AssertSignatureName(signName);

            signName.GetSignatureField().RemoveField();
            RemoveVRI();
        }

        /// <summary>
        /// Removes all the document widget annotations and
        /// signature fields from the acroform.
        /// </summary>
        public void RemoveSignatures()
        {
            AssertDocument();

            System.Collections.Generic.IList<SignatureName> collection = GetSignatureNames(true);
            // With no signed fields, the cleanup pass is skipped as well.
            if (collection.Count == 0)
                return;

            // The names are collected before deletion starts, and cleanup runs once after all of
            // them are gone.
            foreach (SignatureName name in collection)
                DeleteSignature(name);
            RemoveVRI();
        }

        /// <summary>
        /// Verify signature covers whole document prior to verification.
        /// </summary>
        /// <param name="signName">a signature name</param>
        /// <returns>true if signature covers whole document</returns>
        [Obsolete("The method is deprecated and will be deleted in 25.1 version. Use VerifySignature method instead.")]
        public bool VerifySigned(string signName)
        {
            return VerifySignature(signName);
        }

        /// <summary>
        /// Returns signer name.
        /// </summary>
        /// <param name="signName">a signature name</param>
        /// <returns>a signer name</returns>
        [Obsolete("Use GetSignerName(SignatureName) instead.")]
        public string GetSignerName(string signName)
        {
            AssertSignatureName(signName);

            return ((SignatureField)Document.Form[signName]).Signature.Authority;
        }

        /// <summary>
        /// Returns signer name.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>Signer name.</returns>
        public string GetSignerName(SignatureName signName)
        {
            AssertSignatureName(signName);

            return signName.GetSignature().Authority;
        }

        /// <summary>
        /// Returns date and time of signing.
        /// </summary>
        /// <param name="signName">a signature name</param>
        /// <returns>a date and time of signing</returns>
        [Obsolete("Use GetDateTime(SignatureName) instead.")]
        public DateTime GetDateTime(string signName)
        {
            AssertSignatureName(signName);

            return ((SignatureField)Document.Form[signName]).Signature.Date;
        }

        /// <summary>
        /// Returns date and time of signing.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>Date and time of signing.</returns>
        public DateTime GetDateTime(SignatureName signName)
        {
            AssertSignatureName(signName);

            return signName.GetSignature().Date;
        }

        /// <summary>
        /// Returns reason of signing.
        /// </summary>
        /// <param name="signName">a signature name</param>
        /// <returns>a reason of signing</returns>
        [Obsolete("Use GetReason(SignatureName) instead.")]
        public string GetReason(string signName)
        {
            AssertSignatureName(signName);

            return ((SignatureField)Document.Form[signName]).Signature.Reason;
        }

        /// <summary>
        /// Gets the signature reason.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>Reason of signing.</returns>
        public string GetReason(SignatureName signName)
        {
            AssertSignatureName(signName);

            return signName.GetSignature().Reason;
        }

        /// <summary>
        /// Returns location.
        /// </summary>
        /// <param name="signName">a signature name</param>
        /// <returns>a location</returns>
        [Obsolete("Use GetLocation(SignatureName) instead.")]
        public string GetLocation(string signName)
        {
            AssertSignatureName(signName);

            return ((SignatureField)Document.Form[signName]).Signature.Location;
        }

        /// <summary>
        /// Returns location.
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>Location.</returns>
        /// <include file='XmlDocs.xml' path='Class[@name="SignatureName"]/*[contains(@name, "Class_Usage")]' />
        public string GetLocation(SignatureName signName)
        {
            AssertSignatureName(signName);

            return signName.GetSignature().Location;
        }

        /// <summary>
        /// Returns contact information.
        /// </summary>
        /// <param name="signName">a signature name</param>
        /// <returns>a contact information</returns>
        [Obsolete("Use GetContactInfo(SignatureName) instead.")]
        public string GetContactInfo(string signName)
        {
            AssertSignatureName(signName);

            return ((SignatureField)Document.Form[signName]).Signature.ContactInfo;
        }

        /// <summary>
        /// Returns contact information.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>Contact information.</returns>
        public string GetContactInfo(SignatureName signName)
        {
            AssertSignatureName(signName);

            return signName.GetSignature().ContactInfo;
        }

        /// <summary>
        /// Verify signature covers whole document prior to verification.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>true if signature covers whole document.</returns>
        [Obsolete("Use VerifySignature(SignatureName) method instead.")]
        public bool VerifySignature(string signName)
        {
            ValidationResult validationResult;
            return VerifySignature(signName, new ValidationOptions(), out validationResult);
        }

        /// <summary>
        /// Verify signature covers whole document prior to verification.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>true if signature covers whole document.</returns>
        public bool VerifySignature(SignatureName signName)
        {
            ValidationResult validationResult;
            return VerifySignature(signName, new ValidationOptions(), out validationResult);
        }

        /// <summary>
        /// Try to verify pdf signature.
        /// </summary>
        /// <param name="signName">Signature name - <see cref="GetSignatureNames()"/>></param>
        /// <param name="verificationResult">Verification result - <see cref="VerificationResult"/></param>
        /// <returns>True if no exception occurred while verifying - <see cref="VerificationResult.VerificationStatus"/></returns>
        public bool TryVerifySignature(SignatureName signName, out VerificationResult verificationResult)
        {
            X509Certificate2 publicKeyCertificate = null;
            ValidationOptions validationOptions = new ValidationOptions();
            ValidationResult outResult;
            return TryVerifySignatureCore(signName, publicKeyCertificate, validationOptions, out outResult, out verificationResult);
        }

        /// <summary>
        /// Try to verify pdf signature.
        /// </summary>
        /// <param name="signName">Signature name - <see cref="GetSignatureNames()"/>></param>
        /// <param name="options">Validation options - <see cref="ValidationOptions"/></param>
        /// <param name="validationResult">Information about certificates and ocsps -<see cref="ValidationResult"/> </param>
        /// <param name="verificationResult">Verification result. "Success" if no exception during verifying - <see cref="VerificationResult.VerificationStatus"/></param>
        /// <returns>True if no exception occurred while verifying - <see cref="VerificationResult.VerificationStatus"/></returns>
        public bool TryVerifySignature(SignatureName signName, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            X509Certificate2 publicKeyCertificate = null;
            return TryVerifySignatureCore(signName, publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Try to verify pdf signature.
        /// </summary>
        /// <param name="signName">Signature name - <see cref="GetSignatureNames()"/>></param>
        /// <param name="publicKeyCertificate">Public key certificate - <see cref="X509Certificate2"/></param>
        /// <param name="options">Validation options - <see cref="ValidationOptions"/></param>
        /// <param name="validationResult">Information about certificates and ocsps -<see cref="ValidationResult"/> </param>
        /// <param name="verificationResult">Verification result. "Success" if no exception during verifying - <see cref="VerificationResult.VerificationStatus"/></param>
        /// <returns>True if no exception occurred while verifying - <see cref="VerificationResult.VerificationStatus"/></returns>
        public bool TryVerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, ValidationOptions options,
            out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            return TryVerifySignatureCore(signName, publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Try to verify pdf signature.
        /// </summary>
        /// <param name="signName">Signature name - <see cref="GetSignatureNames()"/>></param>
        /// <param name="publicKeyCertificate">Public key certificate - <see cref="X509Certificate2"/></param>
        /// <param name="verificationResult">Verification result. "Success" if no exception during verifying - <see cref="VerificationResult.VerificationStatus"/></param>
        /// <returns>True if no exception occurred while verifying - <see cref="VerificationResult.VerificationStatus"/></returns>
        public bool TryVerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, out VerificationResult verificationResult)
        {
            return TryVerifySignatureCore(signName, publicKeyCertificate, new ValidationOptions(), out _, out verificationResult);
        }

        private bool TryVerifySignatureCore(SignatureName signName, X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            // An unknown or unsigned name does not throw here. The assertion exception is wrapped
            // into verificationResult, and validationResult is null.
            if (!TryAssertSignatureName(signName, out var exception))
            {
                validationResult = null;
                verificationResult = VerificationResult.CreateFromException(string.Empty, exception);
                return false;
            }
            // A null certificate selects the overload that takes the key from the signature
            // itself.
            return (publicKeyCertificate != null)
                ? signName.GetSignature().TryVerify(publicKeyCertificate, options, out validationResult, out verificationResult)
                : signName.GetSignature().TryVerify(options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Verify document signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Information about certificates validated.</param>
        /// <returns>True if signature is valid.</returns>
        /// <include file='XmlDocs.xml' path='Class[@name="SignatureName"]/*[contains(@name, "Class_Usage")]' />
        public bool VerifySignature(SignatureName signName, ValidationOptions options, out ValidationResult validationResult)
        {
            AssertSignatureName(signName);

            return signName.GetSignature().Verify(options, out validationResult);
        }

        /// <summary>
        /// Verify document signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="publicKeyCertificate">Specified public key certificate that should be used instead of validation with retrieving the key certificate from the signature.</param>
        /// <param name="options">Validation options.</param>
        /// <param name="validationResult">Information about certificates validated.</param>
        /// <returns>True if signature is valid.</returns>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            AssertSignatureName(signName);

            return signName.GetSignature().Verify(publicKeyCertificate, options, out validationResult);
        }

        /// <summary>
        /// Verify document signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="publicKeyCertificate">Specified public key certificate that should be used instead of validation with retrieving the key certificate from the signature.</param>
        /// <returns>True if signature is valid.</returns>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate)
        {
            ValidationResult options;
            return VerifySignature(signName, publicKeyCertificate, new ValidationOptions(), out options);
        }

        #region ExtractImage

        /// <summary>
        /// Retrieves field&#39;s image.
        /// </summary>
        /// <param name="signName">a signature name</param>
        /// <returns>a stream with image</returns>
        [Obsolete("Use ExtractImage(SignatureName) method instead.")]
        public Stream ExtractImage(string signName)
        {
            AssertDocument();
            SignatureField field = Document.Form[signName] as SignatureField;

            if (field == null)
            {
                throw new ArgumentException(string.Format(stdSR.SignatureFieldNotFoundFormat, signName));
            }

            if (field.Signature == null)
            {
                throw new ArgumentException(string.Format(stdSR.SignnameNotSigFieldFormat, signName));
            }

            return field.ExtractImage();
        }

        /// <summary>
        /// Retrieves field&#39;s image.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>A stream with the image data.</returns>
        public Stream ExtractImage(SignatureName signName)
        {
            AssertDocument();

            AssertSignatureName(signName);

            return signName.GetSignatureField().ExtractImage();
        }

        #endregion

        #region ExtractCertificate

        /// <summary>
        /// Retrieves the signing certificate.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>A stream with the certificate data.</returns>
        [Obsolete("Use ExtractCertificate(SignatureName) method instead.")]
        public Stream ExtractCertificate(string signName)
        {
            AssertDocument();
            SignatureField field = Document.Form[signName] as SignatureField;

            if (field == null)
            {
                throw new ArgumentException(string.Format(stdSR.SignatureFieldNotFoundFormat, signName));
            }

            if (field.Signature == null)
            {
                throw new ArgumentException(string.Format(stdSR.SignnameNotSigFieldFormat, signName));
            }

            return field.ExtractCertificate();
        }

        /// <summary>
        /// Retrieves the signing certificate.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>A stream with the certificate data.</returns>
        public Stream ExtractCertificate(SignatureName signName)
        {
            AssertDocument();

            AssertSignatureName(signName);

            return signName.GetSignatureField().ExtractCertificate();
        }

        /// <summary>
        /// Retrieves the signing certificate.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="certificate">A stream to contain the certificate decoded from the signature.</param>
        /// <returns><c>true</c> if the certificate decoded successfully. Otherwise, <c>false</c>.</returns>
        public bool TryExtractCertificate(SignatureName signName, out X509Certificate2 certificate)
        {
            AssertDocument();
            // Name checks still throw. A false result only means no certificate object was
            // decoded.
            AssertSignatureName(signName);

            certificate = signName.GetSignatureField().ExtractCertificateObject();
            return certificate != null;
        }

        /// <summary>
        /// Retrieves the signing certificate.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="stream">A stream to contain the certificate decoded from the signature.</param>
        /// <returns><c>true</c> if the certificate decoded successfully. Otherwise, <c>false</c>.</returns>
        public bool TryExtractCertificate(SignatureName signName, out Stream stream)
        {
            AssertDocument();
            // Name checks still throw. A false result only means no certificate stream was
            // returned.
            AssertSignatureName(signName);

            stream = signName.GetSignatureField().ExtractCertificate();
            return stream != null;
        }

        #endregion

        /// <summary>
        /// Save output PDF file.
        /// </summary>
        [Obsolete("Please, use Save method with parameter.")]
        public void Save()
        {
            // The output path exists only when one of the obsolete constructors set it.
            if (m_outputFile == null)
            {
                throw new PdfException(stdSR.SetOutputFileBeforeSave);
            }
            Save(m_outputFile);
        }

        /// <summary>
        /// Set pfx certificate file and password for it.
        /// </summary>
        /// <param name="pfx">Path to .pfx certificate</param>
        /// <param name="pass">Certificate password</param>
        public void SetCertificate(string pfx, string pass)
        {
            // These are only stored here. The Sign overload without a container reads them at call
            // time.
            m_certificatePfx = pfx;
            m_certificatePass = pass;
        }

        /// <summary>
        /// Gets or sets the stream with signature appearance.
        /// </summary>
        public Stream SignatureAppearanceStream
        {
            get { return m_signAppearanceStream; }
            // Setting a stream clears any appearance path, so only one appearance source stays
            // set. Setting null leaves the path untouched.
            set { m_signAppearanceStream = value; if (value != null) { m_signAppearanceFile = null; } }
        }

        /// <summary>
        /// Close PdfFileSignature current instance and release all handled resources
        /// </summary>
        public override void Close()
        {
            // Every field is reset, including the recorded file length, so a rebound instance
            // starts without pending signing state.
            base.Close();

            m_outputFile = null;
            m_signAppearanceFile = null;
            m_signAppearanceStream = null;
            
            m_signature = null;
            m_pageNumber = 0;
            m_signFieldName = null;
            m_visible = false;
            m_rect = null;
            m_certificatePfx = null;
            m_certificatePass = null;
            m_fileLength = 0;
        }
    }
}
