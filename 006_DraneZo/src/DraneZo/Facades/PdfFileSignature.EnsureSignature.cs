using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Security;

namespace DraneZo.Facades
{
    /// <summary>
    /// Provides methods to work with user signatures.
    /// </summary>
    public sealed partial class PdfFileSignature : SaveableFacade
    {
        private string outputFile;

        private string signatureAppearance;

        private Stream signatureAppearanceStream;

        private Signature signature;

        private int pageNumber = 0;

        private string signatureName;

        private bool isVisible;

        private Rectangle signatureRect;

        private string certificateFile;

        private string certificatePassword;

        private int fileLength = 0;

        /// <summary> 
        /// Initializes a new instance of the PdfFileSignature class with the specified input  and output streams.  
        /// </summary> 
        /// <param name="inputFile">The input file.</param> 
        /// <param name="outputFile">The output file.</param>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(string inputFile, string outputFile)
        {
            BindPdf(inputFile);
            this.outputFile = outputFile;
        }

        /// <summary> 
        /// Initializes a new instance of the PdfFileSignature class.
        /// </summary>
        public PdfFileSignature(Document document)
            : base(document)
        {
            // The input length feeds CoversWholeDocument. If the container has no readable input
            // stream, fileLength stays 0.
            if (document.Container != null
                    && document.Container.InputStream() != null
                    && document.Container.InputStream().CanRead)
            {
                fileLength = (int)document.Container.InputStream().Length;
            }
        }

        /// <summary> 
        /// Initializes a new instance of the PdfFileSignature class with the specified input  and output streams.  
        /// </summary> 
        /// <param name="document">The instance of <see cref="Document"/>.</param>
        /// <param name="outputFile">The output file.</param>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(Document document, string outputFile)
            : this(document) => this.outputFile = outputFile;

        /// <summary>
        /// Distinguishes a name with no field from a field that exists but holds no signature. Each
        /// case throws ArgumentException with its own message.
        /// </summary>
        private void EnsureSignatureExists(SignatureName signName)
        {
            AssertDocument();
            if (signName.GetSignatureField() == null)
            {
                throw new ArgumentException(string.Format(StringTable.GetString(516645803), signName.FullName));
            }

            if (signName.GetSignature() == null)
            {
                throw new ArgumentException(string.Format(StringTable.GetString(516645869), signName));
            }
        }

        /// <summary>
        /// ArgumentException derives from SystemException, so the missing-signature cases become a
        /// false result instead of a throw.
        /// </summary>
        private bool TryEnsureSignatureExists(SignatureName signName, out SystemException exception)
        {
            exception = null;
            try
            {
                EnsureSignatureExists(signName);
                return true;
            }
            catch (SystemException ex)
            {
                exception = ex;
                return false;
            }
        }

        private void EnsureSignatureExists(string signName)
        {
            AssertDocument();
            Form form = Document.Form;
            if (!(form[signName] is SignatureField)
                    || (Document.Form[signName] as SignatureField).Signature == null)
            {
                throw new ArgumentException(string.Format(StringTable.GetString(516645847), signName));
            }
        }

        /// <summary>
        /// Accepts only a signature field that has no signature yet. A missing name, a field of
        /// another type or a signed field all throw.
        /// </summary>
        private void EnsureSignatureFieldIsBlank(string signName)
        {
            AssertDocument();
            Form form = Document.Form;
            if (!(form[signName] is SignatureField)
                    || (Document.Form[signName] as SignatureField).Signature != null)
            {
                throw new ArgumentException(string.Format(StringTable.GetString(516645485), signName));
            }
        }

        /// <summary>
        /// Rules for accepting a new signature: no signature may already be pending, the document
        /// must not be certified, and PDF 2.0 documents reject PKCS1 and PKCS7 signatures.
        /// </summary>
        private void ValidateNewSignature(Signature newSignature)
        {
            if (signature != null)
            {
                throw new PdfException(StringTable.GetString(516645519));
            }

            if (Document.HasCertification())
            {
                throw new PdfException(StringTable.GetString(516664805));
            }

            // The version check is an exact comparison with 2.0, so other versions accept every
            // signature type.
            if (Document.Container.GetVersion() == 2d)
            {
                if (newSignature is PKCS1 || newSignature is PKCS7)
                {
                    throw new DeprecatedFeatureException(StringTable.GetString(516645592));
                }
            }
        }

        private string GenerateSignatureFieldName()
        {
            return GenerateSignatureFieldName(Document);
        }

        /// <summary>
        /// Tries index 1, 2, 3 and so on until the formatted name matches no existing field.
        /// Uniqueness is checked only against the given document.
        /// </summary>
        internal static string GenerateSignatureFieldName(Document document)
        {
            int index = 1;
            string name;
            do
            {
                name = string.Format(StringTable.GetString(516645232), index);
                index++;
            }
            while (document.Form.FindField(name) != null);

            return name;
        }

        /// <summary>
        /// An invisible field gets a trivial rectangle. A visible field with no rectangle gets a
        /// default 100 by 100 box at (10, 10).
        /// </summary>
        internal static SignatureField CreateSignatureField(Page page, bool visible, Rectangle rectangle)
        {
            Rectangle rect;
            if (!visible)
            {
                rect = Rectangle.Trivial;
            }
            else if (rectangle == null)
            {
                rect = new Rectangle(10, 10, 110, 110, true);
            }
            else
            {
                rect = rectangle;
            }

            return new SignatureField(page, rect);
        }

        /// <summary>
        /// Gets or sets the path of the image used as signature appearance.
        /// </summary>
        public string SignatureAppearance
        {
            get
            {
                return signatureAppearance;
            }
            // Setting a path clears the appearance stream. Setting null leaves the stream
            // untouched.
            set
            {
                signatureAppearance = value;
                if (value != null)
                {
                    signatureAppearanceStream = null;
                }
            }
        }

        /// <summary>
        /// Gets a value indicating whether the document has long-term validation data.
        /// </summary>
        public bool IsLtvEnabled
        {
            // True only when the catalog entry exists as an LtvDictionary and has at least one
            // entry. An empty dictionary counts as not enabled.
            get
            {
                LtvDictionary dictionary = Document.GetCatalogValue(StringTable.GetString(516664974)) as LtvDictionary;
                if (dictionary == null)
                {
                    return false;
                }

                return dictionary.GetEntries().Count > 0;
            }
        }

        /// <summary>
        /// Binds a document from the specified file.
        /// </summary>
        /// <param name="inputFile">The input file.</param>
        public override void BindPdf(string inputFile)
        {
            // The length is read before binding and cast to int. It must be recorded here because
            // CoversWholeDocument compares against it.
            fileLength = (int)new FileInfo(inputFile).Length;
            base.BindPdf(inputFile);
        }

        /// <summary>
        /// Binds a document from the specified stream.
        /// </summary>
        /// <param name="inputStream">The input stream.</param>
        public override void BindPdf(Stream inputStream)
        {
            // The stream must support Length, which normally means it is seekable.
            fileLength = (int)inputStream.Length;
            base.BindPdf(inputStream);
        }

        private void ClearSignatureData()
        {
            // Signature flags are reset only when no active signatures remain. This is checked
            // before the cleaner runs, and only after the field or signature has already been
            // removed.
            if (GetSignatureNames(true).Count == 0)
            {
                Document.Form.SetSignatureFlags(0);
            }

            // The cleaner runs inside an internal operation. The finally block ends that operation
            // even if Clean throws.
            Document.BeginInternalOperation();
            try
            {
                SignatureCleaner cleaner = new SignatureCleaner();
                cleaner.Clean(Document);
            }
            finally
            {
                Document.EndInternalOperation();
            }
        }

        /// <summary>
        /// Saves the document to the specified file.
        /// </summary>
        /// <param name="outputFile">The output file.</param>
        public override void Save(string outputFile)
        {
            AssertDocument();
            // FileMode.Create truncates an existing file before the signed output is written.
            using (FileStream stream = new FileStream(outputFile, FileMode.Create))
            {
                Save((Stream)stream);
            }
        }

        /// <summary>
        /// Saves the document to the specified stream.
        /// </summary>
        /// <param name="outputStream">The output stream.</param>
        public override void Save(Stream outputStream)
        {
            AssertDocument();
            // A non-empty trailer key marks an encrypted input. It is passed on so the document
            // can be reopened for signing.
            string password = null;
            if (Document.Container.GetParser() != null)
            {
                if (Document.Container.GetParser().GetTrailer() != null
                        && !string.IsNullOrEmpty(Document.Container.GetParser().GetTrailer().GetKey()))
                {
                    password = Document.Container.GetParser().GetTrailer().GetKey();
                }
            }

            SaveWithSignature(Document.Container.InputStream(), outputStream, password);
        }

        /// <summary>
        /// Returns either the same input stream or a new memory stream. The caller must not assume
        /// the stream it passed in is the one that is returned.
        /// </summary>
        private Stream PrepareInputStream(Stream input, string password, ObjectPair handler)
        {
            Document document;
            if (password != null)
            {
                document = new Document(input, password, false);
            }
            else
            {
                document = new Document(input);
            }

            if (handler != null)
            {
                ((IHandlerHolder)document).SetHandler(handler);
            }

            XrefEntries entries = document.Container.GetParser().GetTrailer().GetStyle().GetPen();
            if (document.CanSaveIncrementally() || entries.Count == entries.GetUsedCount())
            {
                return input;
            }

            Stream result = new MemoryStream();
            // With xref gaps disallowed, the re-saved copy has an xref table with no unused
            // entries.
            document.IsXrefGapsAllowed = false;
            document.Save(result);
            return result;
        }

        /// <summary>
        /// Signing is deferred: the Sign and Certify methods only record state, and the signature
        /// is applied here during Save. The output stream must therefore be readable and seekable
        /// enough to be reopened as a document after the input is copied into it.
        /// </summary>
        private void SaveWithSignature(Stream input, Stream output, string password)
        {
            try
            {
            if (signature != null)
            {
                Document document;
                SignatureField field;
                ObjectPair handler = ((IHandlerHolder)Document).GetHandler();
                // The input is passed through unchanged when it can be saved incrementally or when
                // every xref entry is in use. Otherwise it is re-saved into a memory stream first,
                // and the signature is applied to that copy.
                input = PrepareInputStream(input, password, handler);
                StreamCopier.Copy(input, output);
                // The copied bytes are read back from the start of the output. A non-seekable
                // output keeps its current position, and the reopen reads from there.
                if (output.CanSeek)
                {
                    output.Seek(0L, SeekOrigin.Begin);
                }

                // The trailer key taken in Save(Stream) is the password used to reopen an
                // encrypted copy. Without it the reopened document is opened with no password.
                if (password != null)
                {
                    document = new Document(output, password, false);
                }
                else
                {
                    document = new Document(output);
                }

                // Settings and the handler are taken from the bound document, so the reopened copy
                // behaves the same way during signing.
                document.SetSettings(Document.GetSettings());
                if (handler != null)
                {
                    ((IHandlerHolder)document).SetHandler(handler);
                }

                // Every entry listed by the catalog's GetStyle is disabled before the field is
                // signed. The array is fetched again on each pass, so the loop bound follows its
                // current length.
                for (int i = 0; i < document.Container.GetCatalog().GetStyle().ToArray().Length; i++)
                {
                    IPageContent content = document.Container.GetCatalog().GetStyle();
                    ObjectReference reference = content.ToArray()[i];
                    IGraphicsNode node = content.GetItemAt(reference);
                    content.SetEnabled(node, false);
                }

                // A path set in SignatureAppearance takes priority over SignatureAppearanceStream.
                // The setters clear each other, so normally only one of them is non-null.
                if (signatureAppearance != null)
                {
                    signature.dataStream = new FileStream(signatureAppearance, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                else if (signatureAppearanceStream != null)
                {
                    // A caller's stream may already have been read, for example by an earlier
                    // save, so it is rewound when possible.
                    if (signatureAppearanceStream.CanSeek)
                    {
                        signatureAppearanceStream.Seek(0L, SeekOrigin.Begin);
                    }

                    signature.dataStream = signatureAppearanceStream;
                }

                try
                {
                    // When a field name was given and an existing signature field has that name, that
                    // field is signed.
                    field = signatureName != null ? document.Form[signatureName] as SignatureField : null;
                    if (field != null)
                    {
                        // An invisible signature gets a trivial rectangle. A visible one keeps the
                        // field's own rectangle unless Sign supplied one.
                        if (!isVisible)
                        {
                            field.Rect = Rectangle.Trivial;
                        }
                        else if (signatureRect != null)
                        {
                            field.Rect = signatureRect;
                        }

                        field.Sign(signature);
                    }
                    else
                    {
                        // Otherwise a new field is created on pageNumber, under the given field name or
                        // a name unique in the bound document. It is saved non-incrementally, then
                        // looked up again by that name so the signature goes onto the field as stored
                        // after the save.
                        field = CreateSignatureField(document.Pages[pageNumber], isVisible, signatureRect);
                        string name = signatureName ?? GenerateSignatureFieldName();
                        field.PartialName = name;
                        document.Form.Add(field, pageNumber);
                        document.Container.SetIncrementalUpdate(false);
                        document.Save();
                        field = document.Form[name] as SignatureField;
                        field.Sign(signature);
                    }
                }
                finally
                {
                    // The appearance file opened above is closed even when signing throws.
                    if (signatureAppearance != null && signature.dataStream != null)
                    {
                        signature.dataStream.Dispose();
                    }
                }
            }
            else
            {
                Document.Save(output);
            }
            }
            finally
            {
            // The appearance stream is disposed after signing, whether it was opened here from a
            // path or supplied by the caller. A caller's SignatureAppearanceStream cannot be used
            // again after Save.
            if (signature != null && signature.dataStream != null)
            {
                signature.dataStream.Dispose();
            }

            // Clearing the pending signature allows one Sign or Certify call per Save, also when
            // signing throws. ValidateNewSignature rejects a second call until then.
            signature = null;
            }
        }

        /// <summary>
        /// Signs the document with the certificate set by <see cref="SetCertificate"/>.
        /// </summary>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect)
        {
            // The certificate must be set through SetCertificate before this overload is used. A
            // null password is passed through as given.
            if (certificateFile == null)
            {
                throw new PdfException(StringTable.GetString(516645197));
            }

            Sign(page, SigReason, SigContact, SigLocation, visible, annotRect, new PKCS1(certificateFile, certificatePassword));
        }

        /// <summary>
        /// Signs the document on the specified page with the given signature.
        /// </summary>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            ValidateNewSignature(sig);
            pageNumber = page;
            signatureName = null;
            signature = sig;
            signature.Reason = SigReason;
            signature.ContactInfo = SigContact;
            signature.Location = SigLocation;
            isVisible = visible;
            // A System.Drawing rectangle has its origin at the top left, and Top is less than
            // Bottom. The values are passed as Left, Bottom, Left + Width and Bottom - Height. For
            // example, Left 100, Top 200, Width 150, Height 50 gives (100, 250, 250, 200).
            signatureRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Signs the document on the specified page with the given signature.
        /// </summary>
        public void Sign(int page, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        /// <summary>
        /// Signs the document in the blank signature field with the specified name.
        /// </summary>
        public void Sign(string SigName, string SigReason, string SigContact, string SigLocation, Signature sig)
        {
            ValidateNewSignature(sig);
            EnsureSignatureFieldIsBlank(SigName);
            signatureName = SigName;
            signature = sig;
            signature.Reason = SigReason;
            signature.ContactInfo = SigContact;
            signature.Location = SigLocation;
            // Signing into an existing blank field is always visible. The rectangle is cleared
            // here, so the field's own rectangle is used.
            isVisible = true;
            signatureRect = null;
        }

        /// <summary>
        /// Signs the document in the named signature field on the specified page.
        /// </summary>
        public void Sign(int page, string SigName, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            ValidateNewSignature(sig);
            pageNumber = page;
            signature = sig;
            signatureName = SigName;
            signature.Reason = SigReason;
            signature.ContactInfo = SigContact;
            signature.Location = SigLocation;
            isVisible = visible;
            signatureRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Signs the document in the blank signature field with the specified name.
        /// </summary>
        public void Sign(string SigName, Signature sig)
        {
            Sign(SigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// Gets a value indicating whether the document is certified.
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
        /// Gets the access permissions of a certified document.
        /// </summary>
        public DocMDPAccessPermissions GetAccessPermissions()
        {
            // Returns the permissions of the first signature that has a DocMDP entry with
            // transform parameters. It throws if no signature qualifies, including for uncertified
            // documents.
            AssertDocument();
            foreach (WidgetAnnotation annotation in Document.Form)
            {
                SignatureField field = annotation as SignatureField;
                if (field == null)
                {
                    continue;
                }

                if (field.Signature != null && field.Signature.GetCertificateEntries() != null)
                {
                    foreach (CertificateEntry entry in field.Signature.GetCertificateEntries())
                    {
                        if (entry.GetName().ToString() == SignatureConstants.DocMdp)
                        {
                            TransformParameters parameters = entry.GetValue() as TransformParameters;
                            if (parameters != null)
                            {
                                return (DocMDPAccessPermissions)parameters.GetPermissionEntry().GetIntValue();
                            }
                        }
                    }
                }
            }

            throw new PdfException(StringTable.GetString(516645264));
        }

        /// <summary>
        /// Certifies the document on the specified page.
        /// </summary>
        public void Certify(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, DocMDPSignature docMdpSignature)
        {
            // The reason, contact and location are written to the base signature first, then
            // signed like an ordinary signature on the page.
            Signature sig = docMdpSignature.GetBaseSignature();
            sig.Reason = SigReason;
            sig.ContactInfo = SigContact;
            sig.Location = SigLocation;
            Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        /// <summary>
        /// Certifies the document in the blank signature field with the specified name.
        /// </summary>
        public void Certify(string sigName, DocMDPSignature docMdpSignature)
        {
            Signature sig = docMdpSignature.GetBaseSignature();
            // The reason, contact and location already stored in the base signature are reused
            // unchanged.
            Sign(sigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// Gets the names of the signatures.
        /// </summary>
        [Obsolete("The method can produce the same signature names, which cannot be distinguished during verification. Use GetSignatureNames(bool onlyActive) instead.")]
        public IList<string> GetSignNames(bool onlyActive = true)
        {
            AssertDocument();
            List<string> names = new List<string>();
            foreach (SignatureName name in GetSignatureNames(onlyActive))
            {
                names.Add(name.Name);
            }

            return names;
        }

        /// <summary>
        /// Gets the names of the blank signature fields.
        /// </summary>
        [Obsolete("Use GetBlankSignatureNames() instead.")]
        public IList<string> GetBlankSignNames()
        {
            IList<SignatureName> blankNames = GetBlankSignatureNames();
            List<string> names = new List<string>();
            foreach (SignatureName name in blankNames)
            {
                names.Add(name.Name);
            }

            return names;
        }

        /// <summary>
        /// Checks whether the document contains signatures.
        /// </summary>
        [Obsolete("ContainsSignature should be used instead of IsContainSignature.")]
        public bool IsContainSignature()
        {
            return ContainsSignature();
        }

        /// <summary>
        /// Checks whether the document contains signatures.
        /// </summary>
        public bool ContainsSignature()
        {
            // Counts only active signatures, through the same list that GetTotalRevision uses.
            return GetSignNames(true).Count > 0;
        }

        /// <summary>
        /// Checks whether the document contains usage rights.
        /// </summary>
        public bool ContainsUsageRights()
        {
            // Usage rights are found either in a signature's entries or in the catalog
            // permissions, under the same key.
            foreach (WidgetAnnotation annotation in Document.Form)
            {
                SignatureField field = annotation as SignatureField;
                if (field == null)
                {
                    continue;
                }

                if (field.Signature != null && field.Signature.GetCertificateEntries() != null)
                {
                    foreach (CertificateEntry entry in field.Signature.GetCertificateEntries())
                    {
                        if (entry.GetName().ToString() == StringTable.GetString(516659984))
                        {
                            return true;
                        }
                    }
                }
            }

            if (Document.Container.GetCatalog().GetPermissions() != null)
            {
                foreach (KeyValuePair<string, IDocumentNode> pair in Document.Container.GetCatalog().GetPermissions())
                {
                    if (pair.Key == StringTable.GetString(516659984))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether the signature covers the whole document.
        /// </summary>
        [Obsolete("CoversWholeDocument should be used instead of IsCoversWholeDocument.")]
        public bool IsCoversWholeDocument(string signName)
        {
            return CoversWholeDocument(signName);
        }

        /// <summary>
        /// Checks whether the signature covers the whole document.
        /// </summary>
        [Obsolete("CoversWholeDocument(SignatureName) should be used instead.")]
        public bool CoversWholeDocument(string signName)
        {
            AssertDocument();
            EnsureSignatureExists(signName);
            SignatureField field = Document.Form[signName] as SignatureField;
            return CoversWholeDocument(new SignatureName(field));
        }

        /// <summary>
        /// Checks whether the signature covers the whole document.
        /// </summary>
        public bool CoversWholeDocument(SignatureName signName)
        {
            AssertDocument();
            EnsureSignatureExists(signName);
            // ByteRange holds two spans: offset and length of the bytes before the signature
            // contents, then offset and length of the bytes after them. Coverage means the first
            // span starts at 0 and the second ends at the input length. For example, [0, 1000,
            // 3000, 500] covers a 3500-byte file.
            int[] byteRange = signName.GetSignatureField().Signature.ByteRange;
            int start = byteRange[0];
            int secondStart = byteRange[2];
            int secondLength = byteRange[3];
            if (start != 0)
            {
                return false;
            }

            // fileLength is the length recorded when the document was bound. It stays 0 when no
            // readable input stream was available, so any signature that ends past byte 0 is
            // reported as not covering.
            return secondStart + secondLength == fileLength;
        }

        /// <summary>
        /// Gets the revision of the signature.
        /// </summary>
        [Obsolete("GetRevision(SignatureName) should be used instead of GetRevision(string).")]
        public int GetRevision(string signName)
        {
            AssertDocument();
            EnsureSignatureExists(signName);
            return GetRevision(new SignatureName((SignatureField)Document.Form[signName]));
        }

        /// <summary>
        /// Gets the revision of the signature.
        /// </summary>
        public int GetRevision(SignatureName signName)
        {
            AssertDocument();
            EnsureSignatureExists(signName);
            // Revisions are ranked by where each signature's signed range ends. The array has one
            // slot per active signature name.
            int[] ends = new int[GetTotalRevision()];
            int count = 0;
            foreach (SignatureName name in GetSignatureNames(true))
            {
                if (name.HasSignature)
                {
                    ends[count++] = name.GetSignature().ByteRange[2] + name.GetSignature().ByteRange[3];
                }
            }

            Array.Sort(ends);
            int end = signName.GetSignature().ByteRange[2] + signName.GetSignature().ByteRange[3];
            // The result is the 1-based position of this signature's end offset among the sorted
            // ends. For example, with ends 3500, 8000 and 12000, a signature ending at 8000 is
            // revision 2.
            return Array.BinarySearch(ends, end) + 1;
        }

        /// <summary>
        /// Gets the total number of revisions.
        /// </summary>
        public int GetTotalRevision()
        {
            AssertDocument();
            return GetSignatureNames(true).Count;
        }

        /// <summary>
        /// The SignatureName is detached from its field after deletion, so it no longer resolves to
        /// that field.
        /// </summary>
        private void RemoveSignatureField(SignatureName signName)
        {
            EnsureSignatureExists(signName);
            Document.Form.Delete(signName.FullName);
            signName.SetSignatureField(null);
        }

        /// <summary>
        /// Removes the signature with the specified name.
        /// </summary>
        [Obsolete("Use RemoveSignature(SignatureName) instead.")]
        public void RemoveSignature(string signName)
        {
            AssertDocument();
            SignatureField field = Document.Form[signName] as SignatureField;
            RemoveSignature(new SignatureName(field));
        }

        /// <summary>
        /// Removes the signature with the specified name.
        /// </summary>
        public void RemoveSignature(SignatureName signName)
        {
            AssertDocument();
            // A certified document refuses removal when the field is deleted too. The same message
            // is used as in ValidateNewSignature.
            if (Document.HasCertification())
            {
                throw new PdfException(StringTable.GetString(516664805));
            }

            RemoveSignatureField(signName);
            ClearSignatureData();
        }

        /// <summary>
        /// Removes the signature and optionally its field.
        /// </summary>
        [Obsolete("Use RemoveSignature(SignatureName, bool) instead.")]
        public void RemoveSignature(string signName, bool removeField)
        {
            SignatureField field = Document.Form[signName] as SignatureField;
            RemoveSignature(new SignatureName(field), removeField);
        }

        /// <summary>
        /// Removes the signature and optionally its field.
        /// </summary>
        public void RemoveSignature(SignatureName signName, bool removeField)
        {
            // With removeField set, the field is deleted and the certification check applies.
            // Otherwise only the signature value is cleared and the blank field stays.
            if (removeField)
            {
                RemoveSignature(signName);
                return;
            }

            EnsureSignatureExists(signName);
            signName.GetSignatureField().ClearSignature();
            ClearSignatureData();
        }

        /// <summary>
        /// Removes all signatures.
        /// </summary>
        public void RemoveSignatures()
        {
            AssertDocument();
            // The names are collected before any removal. An empty list returns without touching
            // the signature flags or running the cleaner.
            IList<SignatureName> names = GetSignatureNames(true);
            if (names.Count == 0)
            {
                return;
            }

            foreach (SignatureName name in names)
            {
                RemoveSignatureField(name);
            }

            ClearSignatureData();
        }

        /// <summary>
        /// Verifies the signature with the specified name.
        /// </summary>
        [Obsolete("The method is deprecated and will be deleted in 25.1 version. Use VerifySignature method instead.")]
        public bool VerifySigned(string signName)
        {
            return VerifySignature(signName);
        }

        /// <summary>
        /// Gets the name of the signer.
        /// </summary>
        [Obsolete("Use GetSignerName(SignatureName) instead.")]
        public string GetSignerName(string signName)
        {
            EnsureSignatureExists(signName);
            return (Document.Form[signName] as SignatureField).Signature.Authority;
        }

        /// <summary>
        /// Gets the name of the signer.
        /// </summary>
        public string GetSignerName(SignatureName signName)
        {
            EnsureSignatureExists(signName);
            return signName.GetSignature().Authority;
        }

        /// <summary>
        /// Gets the date of the signature.
        /// </summary>
        [Obsolete("Use GetDateTime(SignatureName) instead.")]
        public DateTime GetDateTime(string signName)
        {
            EnsureSignatureExists(signName);
            return (Document.Form[signName] as SignatureField).Signature.Date;
        }

        /// <summary>
        /// Gets the date of the signature.
        /// </summary>
        public DateTime GetDateTime(SignatureName signName)
        {
            EnsureSignatureExists(signName);
            return signName.GetSignature().Date;
        }

        /// <summary>
        /// Gets the reason of the signature.
        /// </summary>
        [Obsolete("Use GetReason(SignatureName) instead.")]
        public string GetReason(string signName)
        {
            EnsureSignatureExists(signName);
            return (Document.Form[signName] as SignatureField).Signature.Reason;
        }

        /// <summary>
        /// Gets the reason of the signature.
        /// </summary>
        public string GetReason(SignatureName signName)
        {
            EnsureSignatureExists(signName);
            return signName.GetSignature().Reason;
        }

        /// <summary>
        /// Gets the location of the signature.
        /// </summary>
        [Obsolete("Use GetLocation(SignatureName) instead.")]
        public string GetLocation(string signName)
        {
            EnsureSignatureExists(signName);
            return (Document.Form[signName] as SignatureField).Signature.Location;
        }

        /// <summary>
        /// Gets the location of the signature.
        /// </summary>
        public string GetLocation(SignatureName signName)
        {
            EnsureSignatureExists(signName);
            return signName.GetSignature().Location;
        }

        /// <summary>
        /// Gets the contact information of the signature.
        /// </summary>
        [Obsolete("Use GetContactInfo(SignatureName) instead.")]
        public string GetContactInfo(string signName)
        {
            EnsureSignatureExists(signName);
            return (Document.Form[signName] as SignatureField).Signature.ContactInfo;
        }

        /// <summary>
        /// Gets the contact information of the signature.
        /// </summary>
        public string GetContactInfo(SignatureName signName)
        {
            EnsureSignatureExists(signName);
            return signName.GetSignature().ContactInfo;
        }

        /// <summary>
        /// Verifies the signature with the specified name.
        /// </summary>
        [Obsolete("Use VerifySignature(SignatureName) method instead.")]
        public bool VerifySignature(string signName)
        {
            ValidationResult validationResult;
            return VerifySignature(signName, new ValidationOptions(), out validationResult);
        }

        /// <summary>
        /// Verifies the signature.
        /// </summary>
        public bool VerifySignature(SignatureName signName)
        {
            ValidationResult validationResult;
            return VerifySignature(signName, new ValidationOptions(), out validationResult);
        }

        /// <summary>
        /// Tries to verify the signature.
        /// </summary>
        public bool TryVerifySignature(SignatureName signName, out VerificationResult verificationResult)
        {
            X509Certificate2 certificate = null;
            ValidationOptions options = new ValidationOptions();
            ValidationResult validationResult;
            return TryVerifySignatureCore(signName, certificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Tries to verify the signature with the specified validation options.
        /// </summary>
        public bool TryVerifySignature(SignatureName signName, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            X509Certificate2 certificate = null;
            return TryVerifySignatureCore(signName, certificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Tries to verify the signature with the specified certificate and validation options.
        /// </summary>
        public bool TryVerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            return TryVerifySignatureCore(signName, publicKeyCertificate, options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Tries to verify the signature with the specified certificate.
        /// </summary>
        public bool TryVerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, out VerificationResult verificationResult)
        {
            ValidationResult validationResult;
            return TryVerifySignatureCore(signName, publicKeyCertificate, new ValidationOptions(), out validationResult, out verificationResult);
        }

        /// <summary>
        /// When the signature is missing, validationResult is null and verificationResult carries
        /// the exception. A supplied certificate selects the TryVerify overload that takes it.
        /// </summary>
        private bool TryVerifySignatureCore(SignatureName signName, X509Certificate2 certificate, ValidationOptions options, out ValidationResult validationResult, out VerificationResult verificationResult)
        {
            SystemException exception = null;
            if (!TryEnsureSignatureExists(signName, out exception))
            {
                validationResult = null;
                verificationResult = VerificationResult.FromException(string.Empty, exception);
                return false;
            }

            if (certificate != null)
            {
                return signName.GetSignature().TryVerify(certificate, options, out validationResult, out verificationResult);
            }

            return signName.GetSignature().TryVerify(options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Verifies the signature with the specified validation options.
        /// </summary>
        public bool VerifySignature(SignatureName signName, ValidationOptions options, out ValidationResult validationResult)
        {
            EnsureSignatureExists(signName);
            return signName.GetSignature().Verify(options, out validationResult);
        }

        /// <summary>
        /// Verifies the signature with the specified certificate and validation options.
        /// </summary>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            EnsureSignatureExists(signName);
            return signName.GetSignature().Verify(publicKeyCertificate, options, out validationResult);
        }

        /// <summary>
        /// Verifies the signature with the specified certificate.
        /// </summary>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate)
        {
            ValidationResult validationResult;
            return VerifySignature(signName, publicKeyCertificate, new ValidationOptions(), out validationResult);
        }

        /// <summary>
        /// Extracts the image of the signature.
        /// </summary>
        [Obsolete("Use ExtractImage(SignatureName) method instead.")]
        public Stream ExtractImage(string signName)
        {
            // Missing fields and unsigned fields raise the same two messages as
            // EnsureSignatureExists, checked here by plain field name.
            AssertDocument();
            SignatureField field = Document.Form[signName] as SignatureField;
            if (field == null)
            {
                throw new ArgumentException(string.Format(StringTable.GetString(516645803), signName));
            }

            if (field.Signature != null)
            {
                return field.ExtractImage();
            }

            throw new ArgumentException(string.Format(StringTable.GetString(516645869), signName));
        }

        /// <summary>
        /// Extracts the image of the signature.
        /// </summary>
        public Stream ExtractImage(SignatureName signName)
        {
            AssertDocument();
            EnsureSignatureExists(signName);
            return signName.GetSignatureField().ExtractImage();
        }

        /// <summary>
        /// Extracts the certificate of the signature.
        /// </summary>
        [Obsolete("Use ExtractCertificate(SignatureName) method instead.")]
        public Stream ExtractCertificate(string signName)
        {
            AssertDocument();
            SignatureField field = Document.Form[signName] as SignatureField;
            if (field == null)
            {
                throw new ArgumentException(string.Format(StringTable.GetString(516645803), signName));
            }

            if (field.Signature != null)
            {
                return field.ExtractCertificate();
            }

            throw new ArgumentException(string.Format(StringTable.GetString(516645869), signName));
        }

        /// <summary>
        /// Extracts the certificate of the signature.
        /// </summary>
        public Stream ExtractCertificate(SignatureName signName)
        {
            AssertDocument();
            EnsureSignatureExists(signName);
            return signName.GetSignatureField().ExtractCertificate();
        }

        /// <summary>
        /// Tries to extract the certificate of the signature as an object.
        /// </summary>
        public bool TryExtractCertificate(SignatureName signName, out X509Certificate2 certificate)
        {
            AssertDocument();
            EnsureSignatureExists(signName);
            // The result is false when the field yields no certificate object. A missing signature
            // still throws.
            certificate = signName.GetSignatureField().ExtractCertificateObject();
            return certificate != null;
        }

        /// <summary>
        /// Tries to extract the certificate of the signature as a stream.
        /// </summary>
        public bool TryExtractCertificate(SignatureName signName, out Stream stream)
        {
            AssertDocument();
            EnsureSignatureExists(signName);
            stream = signName.GetSignatureField().ExtractCertificate();
            return stream != null;
        }

        /// <summary>
        /// Saves the document to the output file given in the constructor.
        /// </summary>
        [Obsolete("Please, use Save method with parameter.")]
        public void Save()
        {
            // Only the obsolete constructors set outputFile. Otherwise this throws.
            if (outputFile == null)
            {
                throw new PdfException(StringTable.GetString(516645371));
            }

            Save(outputFile);
        }

        /// <summary>
        /// Sets the certificate file and its password.
        /// </summary>
        /// <param name="pfx">The certificate file.</param>
        /// <param name="pass">The password.</param>
        public void SetCertificate(string pfx, string pass)
        {
            certificateFile = pfx;
            certificatePassword = pass;
        }

        /// <summary>
        /// Gets or sets the stream of the image used as signature appearance.
        /// </summary>
        public Stream SignatureAppearanceStream
        {
            get
            {
                return signatureAppearanceStream;
            }
            // Setting a stream clears the appearance path. Setting null leaves the path untouched.
            set
            {
                signatureAppearanceStream = value;
                if (value != null)
                {
                    signatureAppearance = null;
                }
            }
        }

        /// <summary>
        /// Closes the facade and resets its state.
        /// </summary>
        public override void Close()
        {
            // Every signing field is reset, including the recorded input length, so the facade
            // must be bound again before further use.
            base.Close();
            outputFile = null;
            signatureAppearance = null;
            signatureAppearanceStream = null;
            signature = null;
            pageNumber = 0;
            signatureName = null;
            isVisible = false;
            signatureRect = null;
            certificateFile = null;
            certificatePassword = null;
            fileLength = 0;
        }

        /// <summary>
        /// At 90 or 270 degrees, width and height swap and the origin moves to (0, 0). For example,
        /// a 200 by 100 rectangle becomes 100 by 200. Other rotations return the rectangle
        /// unchanged.
        /// </summary>
        private static Rectangle GetRotatedRectangle(Page page, Rectangle rectangle)
        {
            Rotation rotation = page.Rotate;
            if (rotation == Rotation.on90 || rotation == Rotation.on270)
            {
                return new Rectangle(0, 0, rectangle.Height, rectangle.Width, true);
            }

            return rectangle;
        }
    }
}
