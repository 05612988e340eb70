using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Annotations;
using DraneZo.Forms;
using DraneZo.Security;
using Rectangle = DraneZo.Rectangle;

namespace DraneZo.Facades
{
    /// <summary>
    /// Provide public funcitons to manage signatures in the document. 
    /// A PDF file may contain several signatures.
    /// </summary>
    public sealed partial class PdfFileSignature : SaveableFacade
    {
        private string                outputFileName;
        private string                appearanceFileName;
        private Stream                appearanceStream;
        private Signature             pendingSignature;
        private int                   signaturePage;
        private string                signatureFieldName;
        private bool                  isVisible;
        private Rectangle             signatureRect;
        private string                certificateFile;
        private string                certificatePassword;
        private int                   inputLength;

        #region Constructors

        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(string inputFile, string outputFile)
        {
            // Load 
            BindPdf(inputFile);
            // Save
            outputFileName = outputFile;
        }

        public PdfFileSignature(Document document) : base(document)
        {
            // The length is taken only when the bound document has a readable input stream;
            // otherwise inputLength stays 0. The cast from long is unchecked, so a length above
            // int.MaxValue does not fit.
            if (document.InternalDocument!=null && document.InternalDocument.GetInputStream()!=null && document.InternalDocument.GetInputStream().CanRead)
                inputLength = (int)document.InternalDocument.GetInputStream().Length;
        }

        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(Document document, string outputFile)
            : this(document)
        {
            // Save
            outputFileName = outputFile;
        }

        #endregion

        #region Internal methods

        /// <summary>
        /// The two missing cases give different messages: no field under the name, or a field
        /// without a signature.
        /// </summary>
        private void CheckSignature(SignatureName sigName)
        {
            AssertDocument();
            if (sigName.GetSignatureField() == null)
                throw new ArgumentException(string.Format(ResourceStrings.GetString(1336235842), sigName.FullName));
            if (sigName.GetSignature() == null)
                throw new ArgumentException(string.Format(ResourceStrings.GetString(1336235780), sigName));
        }

        /// <summary>
        /// A name that is not a signature field and a signature field without a signature give the
        /// same exception.
        /// </summary>
        private void CheckSignature(string sigName)
        {
            AssertDocument();
            if (!(Document.Form[sigName] is SignatureField))
                throw new ArgumentException(string.Format(ResourceStrings.GetString(1336235822), sigName));
            if ((Document.Form[sigName] as SignatureField).Signature == null)
                throw new ArgumentException(string.Format(ResourceStrings.GetString(1336235822), sigName));
        }
        
        /// <summary>
        /// Succeeds only for an existing SignatureField with no signature yet. Signing an already
        /// signed field is refused here.
        /// </summary>
        private void CheckBlankSignatureField(string sigName)
        {
            AssertDocument();
            if (!(Document.Form[sigName] is SignatureField))
                throw new ArgumentException(string.Format(ResourceStrings.GetString(1336235140), sigName));
            if ((Document.Form[sigName] as SignatureField).Signature!=null)
                throw new ArgumentException(string.Format(ResourceStrings.GetString(1336235140), sigName));
        }

        private void CheckCanSign(Signature signature)
        {
            // Only one signature can be pending until the next Save, and SaveSigned clears it.
            // Calling any Sign or Certify overload twice before saving throws here.
            if (pendingSignature != null)
                throw new PdfException(ResourceStrings.GetString(1336235110));
            // A certified document is never signed again through this facade.
            if (Document.IsDocumentCertified())
                throw new PdfException(ResourceStrings.GetString(1336251295));
            // On PDF 2.0 documents, PKCS1 and PKCS7 signatures are rejected. Other Signature types
            // pass this check.
            if (Document.InternalDocument.GetVersion() == 2.0)
                if (signature is PKCS1 || signature is PKCS7)
                    throw new DeprecatedFeatureException(ResourceStrings.GetString(1336235473));
        }

        private string GenerateFieldName()
        {
            return GenerateFieldName(Document);
        }

        internal static string GenerateFieldName(Document doc)
        {
            var i = 1;
            string partialName;
            // Numbers are tried from 1 upward and the first name not already in the form is
            // returned. Example: if names for 1 and 2 exist, the name for 3 is returned.
            do
            {
                partialName = string.Format(ResourceStrings.GetString(1336235401), i++);
            } while (doc.Form.FindField(partialName) != null);
            return partialName;
        }

        internal static SignatureField CreateSignatureField(Page page, bool visible, Rectangle rect)
        {
            Rectangle r;
            // A visible field with no rectangle gets the default 10,10,110,110. An invisible field
            // always gets the trivial rectangle, whatever rect is passed.
            if (visible)
                r = rect == null ? new Rectangle(10, 10, 110, 110, true) : rect;
            else
                r = Rectangle.Trivial;
            return new SignatureField(page, r);
        }

        #endregion

        #region Properties

        public String SignatureAppearance
        {
            get { return appearanceFileName; }
            set
            {
                appearanceFileName = value;
                // If file specified than the stream will be nullified
                if (value != null)
                    appearanceStream = null;
            }
        }

        /// <summary>
        /// In Pdf 1.7 v. 1.7 Extensions Level 8 or above, it's possible to save Document with the partial document time stamp.
        /// This property indicates the exsatence of the partial document time stamps into the pdf file.
        /// </summary>
        public bool IsLtvEnabled
        {
            get
            {
                PdfDictionary ltv = this.Document.GetCatalogValue(ResourceStrings.GetString(1336251110)) as PdfDictionary;
                if (ltv == null)
                    return false;
                // An LTV entry that is present but empty counts as not enabled.
                return ltv.GetKeys().Count > 0;
            }
        }

        #endregion

        #region Overriden methods

        public override void BindPdf(string inputFile)
        {
            // The size is taken from the file on disk before binding. CoversWholeDocument compares
            // signed byte ranges against this value.
            inputLength = (int)new FileInfo(inputFile).Length;
            base.BindPdf(inputFile);
        }
        
        public override void BindPdf(Stream inputStream)
        {
            // Stream.Length throws NotSupportedException on a non-seekable stream, so this
            // overload needs a seekable input.
            inputLength = (int)inputStream.Length;
            base.BindPdf(inputStream);
        }

        #endregion

        #region Methods

        private void ApplyRemoval()
        {
            // Once the last active signature is gone, the form's signature flags are reset to 0
            // before the document is finalized.
            if (GetSignatureNames(true).Count == 0)
                Document.Form.SetSignatureFlags(0);

            // The finalizer runs inside an exclusive section, and the finally block always
            // releases it, even if Run throws.
            Document.BeginExclusive();
            try
            {
                DocumentFinalizer form = new DocumentFinalizer();
                form.Run(Document);
            }
            finally
            {
                Document.EndExclusive();
            }
        }

        /// <summary>
        /// Saves file to output file on file system
        /// </summary>
        /// <param name="outputFile">Output file</param>
        public override void Save(string outputFile)
        {
            AssertDocument();
            using (FileStream outputStream = new FileStream(outputFile, FileMode.Create))
            {
                Save(outputStream);
            }
        }

        /// <summary>
        /// Saves file as '.PDF' format
        /// </summary>
        /// <param name="outputStream">The destination stream</param>
        public override void Save(Stream outputStream)
        {
            AssertDocument();
            // Stays null when the source has no password or an empty one. The copies opened in
            // SaveSigned are then opened without a password.
            string sourcePassword = null;
            if (Document.InternalDocument.GetParser() != null)
            {
                if (Document.InternalDocument.GetParser().GetFileReader() != null)
                {
                    if (!string.IsNullOrEmpty(Document.InternalDocument.GetParser().GetFileReader().GetPassword()))
                    {
                        sourcePassword = Document.InternalDocument.GetParser().GetFileReader().GetPassword();
                    }
                }
            }
            SaveSigned(this.Document.InternalDocument.GetInputStream(), outputStream, sourcePassword);
        }

        private Stream PrepareInput(Stream inputStream, string password, ItemSlot handler)
        {
            Document doc;
            if (password != null)
                doc = new Document(inputStream, password, false);
            else
                doc = new Document(inputStream);

            if (handler != null)
                ((IStyleHolder)doc).SetBox(handler);

            ObjectCollection operators =  doc.InternalDocument.GetParser().GetFileReader().GetContext().GetObjects();
            // The original input is reused as it is when the document is unmodified or every
            // object has been loaded. Otherwise it is re-saved into memory with xref gaps
            // disallowed, and that copy becomes the input for signing.
            if (doc.IsUnmodified() || operators.Count == operators.GetLoadedCount())
                return inputStream;
            else
            {
                MemoryStream ms = new MemoryStream();
                doc.IsXrefGapsAllowed = false;
                doc.Save(ms);
                return ms;
            }
        }

        /// <summary>
        /// Signing works on a fresh Document opened over the output stream, not on the bound
        /// Document. The input is first copied to the output, then that copy is reopened and
        /// signed.
        /// </summary>
        private void SaveSigned(Stream inputStream, Stream outputStream, string password)
        {
            try
            {
            if (pendingSignature != null)
            {
                ItemSlot handler = ((IStyleHolder) Document).GetBox();
                inputStream = PrepareInput(inputStream, password, handler);

                // The output must be rewound after the copy. Otherwise the Document opened on it
                // would start reading at the end of the copied bytes.
                DoubleComparer.CopyStream(inputStream, outputStream);
                if (outputStream.CanSeek)
                    outputStream.Seek(0, SeekOrigin.Begin);

                Document doc;
                if (password != null)
                {
                    // If the PDF document has user password, new document object cannot open output
                    // file withut document password. Use options to explicit set password
                    doc = new Document(outputStream, password, false);
                }
                else
                    doc = new Document(outputStream);

                // Settings and the box handler are carried over so the reopened copy is handled
                // like the bound document.
                doc.SetSettings(Document.GetSettings());
                if (handler != null)
                    ((IStyleHolder)doc).SetBox(handler);


                for (int i = 0; i < doc.InternalDocument.GetCatalog().GetContext().GetItems().Length; i++)
                {
                    IDocumentContext resources = doc.InternalDocument.GetCatalog().GetContext();
                    FieldItem resName = resources.GetItems()[i];
                    IOutlineNode renderedRes = resources.CreateOperand(resName);
                    resources.SetMarked(renderedRes, false);
                }

                // The appearance file is opened here and disposed after signing. The
                // SignatureAppearance and SignatureAppearanceStream setters keep at most one of
                // the two sources non-null.
                if (appearanceFileName != null)
                {
                    pendingSignature.contentStream = new FileStream(appearanceFileName, FileMode.Open, FileAccess.Read, FileShare.Read);
                } 
                else if (appearanceStream != null)
                {
                    // Rewinding lets a caller pass a stream that was just written and left at its
                    // end.
                    if (appearanceStream.CanSeek)
                        appearanceStream.Seek(0, SeekOrigin.Begin);

                    // The caller's appearance stream becomes the signature's content stream and is
                    // disposed after the save. It cannot be reused for a later save.
                    pendingSignature.contentStream = appearanceStream;
                }
                
                try
                {
                    // An existing signature field with the given name is signed. Otherwise a new
                    // field is created as below.
                    SignatureField signatureField = signatureFieldName != null ? doc.Form[signatureFieldName] as SignatureField : null;
                    if (signatureField != null)
                    {
                        // An invisible signature collapses the existing field to the trivial
                        // rectangle. A visible one with no rectangle keeps the field's own
                        // rectangle.
                        if (!isVisible)
                            signatureField.Rect = Rectangle.Trivial;
                        else if(signatureRect != null)
                            signatureField.Rect = signatureRect;
                        signatureField.Sign(pendingSignature);
                    }
                    else
                    {
                        // A new field is created on signaturePage with the given field name, or with
                        // the next free generated name when none was given.
                        SignatureField sigField = CreateSignatureField(doc.Pages[signaturePage], isVisible, signatureRect);
                        var newfld = signatureFieldName ?? GenerateFieldName();
                        sigField.PartialName = newfld;
                        doc.Form.Add(sigField, signaturePage);
                        // The new field is written with a full, non-incremental save before signing.
                        doc.InternalDocument.SetIncrementalUpdate(false);
                        doc.Save();
                        // The field is looked up again by its name after the save, and that
                        // instance is the one signed.
                        sigField = doc.Form[newfld] as SignatureField;

                        sigField.Sign(pendingSignature);
                    }
                }
                finally
                {
                    // The appearance file opened above is closed even when signing throws.
                    if (appearanceFileName != null && pendingSignature.contentStream != null)
                        pendingSignature.contentStream.Dispose();
                }
            }
            else
                Document.Save(outputStream);
            }
            finally
            {
            // This runs on both paths, also when signing throws. Closing the content stream here
            // releases the appearance file or the caller's stream.
            if (pendingSignature != null && pendingSignature.contentStream != null)
                pendingSignature.contentStream.Dispose();
            // Clearing the pending signature lets CheckCanSign accept a new Sign call after every
            // save, even one with nothing to sign.
            pendingSignature = null;
            }
        }

        /// <summary>
        /// Sign file using PKCS#1 signature
        /// </summary>
        /// <param name="page">Page number for signature </param>
        /// <param name="visible">Indicates whether or not signature fixture should appear</param>
        /// <param name="SigReason">Reason the signature was changed.</param>
        /// <param name="SigContact">Describes the corresponding contact information for the signatory.</param>
        /// <param name="SigLocation">CPO host name or physical location where the document was signed.</param>
        /// <param name="annotRect">Signature window</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect)
        {
            // This overload needs SetCertificate to have been called first. It builds a PKCS1
            // signature from that file and password.
            if (certificateFile == null)
                throw new PdfException(ResourceStrings.GetString(1336235428));
            Sign(page, SigReason, SigContact, SigLocation, visible, annotRect, new PKCS1(certificateFile, certificatePassword));
        }

        /// <summary>
        /// Sign file using the specified signature. Supported values: <see cref="DraneZo.Forms.PKCS1"/>,
        /// <see cref="DraneZo.Forms.PKCS7"/>, <see cref="DraneZo.Forms.PKCS7Detached"/> and
        /// <see cref="DraneZo.Forms.TimestampSignature"/>.
        /// </summary>
        /// <param name="page">Page number for signature</param>
        /// <param name="SigReason">Reason the signature was changed.</param>
        /// <param name="SigContact">Describes the corresponding contact information for the signatory.</param>
        /// <param name="SigLocation">CPO host name or physical location where the document was signed.</param>
        /// <param name="visible">Indicates whether or not signature appearance should be shown.</param>
        /// <param name="annotRect">Signature annotation window.</param>
        /// <param name="sig">Signature.</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            CheckCanSign(sig);
            signaturePage = page;
            signatureFieldName = null;
            pendingSignature = sig;
            pendingSignature.Reason = SigReason;
            pendingSignature.ContactInfo = SigContact;
            pendingSignature.Location = SigLocation;
            isVisible = visible;
            // System.Drawing.Rectangle.Bottom is Y + Height, so this maps to (X, Y + Height, X +
            // Width, Y). Example: X=100, Y=50, W=200, H=80 gives (100, 130, 300, 50).
            signatureRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width,
                annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Sign file using PKCS#7 signature
        /// </summary>
        /// <param name="page">Page number for signature</param>
        /// <param name="visible">Indicates whether or not signature should appear</param>
        /// <param name="annotRect">Signature appearance window</param>
        public void Sign(int page, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible,
                annotRect, sig);
        }

        /// <summary>
        /// Sign existing signature fixture using PKCS#1 signature
        /// </summary>
        /// <param name="SigName">Signature field name</param>
        /// <param name="SigReason">Reason the signature was changed.</param>
        /// <param name="SigContact">Describes the corresponding contact information for the signatory.</param>
        /// <param name="SigLocation">CPO host name or physical location where the document was signed.</param>
        public void Sign(string SigName, string SigReason, string SigContact, string SigLocation, Signature sig)
        {
            CheckCanSign(sig);
            // The named field must already exist as a SignatureField with no signature.
            CheckBlankSignatureField(SigName);
            signatureFieldName = SigName;
            pendingSignature = sig;
            pendingSignature.Reason = SigReason;
            pendingSignature.ContactInfo = SigContact;
            pendingSignature.Location = SigLocation;
            // Signing an existing field is always visible, with the field's own rectangle.
            isVisible = true;
            signatureRect = null;
        }

        /// <summary>
        /// Sign file using PKCS#1 signature 
        /// </summary>
        /// <param name="SigReason">Reason the signature was changed.</param>
        /// <param name="SigContact">Describes the corresponding contact information for the signatory.</param>
        /// <param name="SigLocation">CPO host name or physical location where the document was signed.</param>
        /// <param name="page">Page number for signature fixture</param>
        /// <param name="visible">Indicates whether or not signature fixture should appear</param>
        /// <param name="annotRect">Signature fixture</param>
        public void Sign(int page, string SigName, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            CheckCanSign(sig);
            signaturePage = page;
            pendingSignature = sig;
            signatureFieldName = SigName;
            pendingSignature.Reason = SigReason;
            pendingSignature.ContactInfo = SigContact;
            pendingSignature.Location = SigLocation;
            isVisible = visible;
            // Same conversion as in the other Sign overload: (X, Y + Height, X + Width, Y).
            signatureRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Sign existing signature using PKCS#7 signature
        /// </summary>
        /// <param name="SigName">Signature name</param>
        public void Sign(string SigName, Signature sig)
        {
            Sign(SigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// Validate whither signed pdf is certified 
        /// </summary>
        /// <returns></returns>
        public bool IsCertified {
            get {
                AssertDocument();
                return Document.IsDocumentCertified();
            }
        }

        /// <summary>
        /// Get DocMDP access permissions for signed document.
        /// </summary>
        /// <returns>DocMDP access permissions for signed document.</returns>
        public DocMDPAccessPermissions GetAccessPermissions()
        {
            AssertDocument();
            SignatureField sigFld = null;
            // Fields are scanned in form order. The permissions of the first signature carrying a
            // DocMDP reference are returned.
            foreach (WidgetAnnotation a in Document.Form)
            {
                var sf = a as SignatureField;
                if (sf == null)
                    continue;
                sigFld = sf;
                // Check the signature
                if (sigFld.Signature != null && sigFld.Signature.GetCertificates() != null)
                {
                    foreach (var refNode in sigFld.Signature.GetCertificates())
                    {
                        if (refNode.GetMethod().ToString() == SignatureKeys.DocMdp)
                            if (refNode.GetData() is DocMdpReference)
                            {
                                DocMdpReference digestAlgorithm = (DocMdpReference) refNode.GetData();
                                return (DocMDPAccessPermissions)digestAlgorithm.GetParameters().GetPermissionsValue();

                            } 
                    }
                }
            }
            // Reached when no signature in the form has a DocMDP reference.
            throw new PdfException(ResourceStrings.GetString(1336235369));
        }

        /// <summary>
        /// Sign file using DocMDP signature
        /// </summary>
        /// <param name="page">Page number for signature</param>
        /// <param name="SigReason">Reason the signature was changed.</param>
        /// <param name="SigContact">Describes the corresponding contact information for the signatory.</param>
        /// <param name="SigLocation">CPO host name or physical location where the document was signed.</param>
        /// <param name="visible">Indicates whether or not signature fixture should appear</param>
        /// <param name="annotRect">Signature annotation</param>
        /// <param name="docMdpSignature">DocMDP signature container</param>
        public void Certify(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, DocMDPSignature docMdpSignature)
        {
            // Reason, contact and location are set on the created signature and passed on again.
            // Sign writes the same values back and runs the same CheckCanSign rules.
            var signature = docMdpSignature.CreateSignature();
            signature.Reason = SigReason;
            signature.ContactInfo = SigContact;
            signature.Location = SigLocation;
            
            Sign(page, signature.Reason, signature.ContactInfo, signature.Location, visible, annotRect, signature);
        }

        /// <summary>
        /// Sign existing signature fixture using DocMDP signature
        /// </summary>
        /// <param name="sigName">Signature field name</param>
        /// <param name="docMdpSignature">DocMDP signature container</param>
        public void Certify(string sigName, DocMDPSignature docMdpSignature)
        {
            var signature = docMdpSignature.CreateSignature();
            // The signature keeps the reason, contact and location that
            // DocMDPSignature.CreateSignature gave it.
            Sign(sigName, signature.Reason, signature.ContactInfo, signature.Location, signature);
        }
         
        /// <summary>
        /// Returns a reference to an array of sign names since there can be more than one signature in the file.
        /// </summary>
        /// <param name="onlyActive">Is true by default, false means that no matter the signature whether empty or contains certificate.</param>
        /// <returns>
        /// Returns a reference to an array of sign names since there can be more than one signature in the file. 
        /// </returns>
        [Obsolete("The method can produce the same signature names, which cannot be distinguished during verification. Use GetSignatureNames(bool onlyActive) instead.")]
        public IList<string> GetSignNames(bool onlyActive = true)
        {
            AssertDocument();
            List<string> retLst = new List<string>();
            foreach (var sigName in GetSignatureNames(onlyActive))
            {
                retLst.Add(sigName.Name);
            }
            return retLst;
        }

        [Obsolete("Use GetBlankSignatureNames() instead.")]
        public IList<string> GetBlankSignNames()
        {
            List<string> retLst = new List<string>();
            foreach (var sigName in GetBlankSignatureNames())
            {
                retLst.Add(sigName.Name);
            }
            return retLst;
        }
        
        /// <summary>
        /// Check whether the document contains at least one signature.
        /// </summary>
        [Obsolete("ContainsSignature should be used instead of IsContainSignature.")]
        public bool IsContainSignature()
        {
            return ContainsSignature();
        
        }
        /// <summary>
        /// Check whether the document contains at least one signature.
        /// </summary>
        public bool ContainsSignature()
        {
            // Only active signatures count, because GetSignNames defaults onlyActive to true.
            return GetSignNames().Count > 0;
        }

        /// <summary>
        /// Check whether the document contains Usage Rights.
        /// </summary>
        public bool ContainsUsageRights()
        {
            foreach (WidgetAnnotation a in Document.Form)
            {
                SignatureField signatureField = a as SignatureField;
                if (signatureField == null)
                    continue;
                // Check the signature
                if (signatureField.Signature != null && signatureField.Signature.GetCertificates() != null)
                {
                    foreach (var refNode in signatureField.Signature.GetCertificates())
                    {
                        // If Signature contains Usage Rights
                        if (refNode.GetMethod().ToString() == ResourceStrings.GetString(1336246344))
                            return true;
                    }
                }
            }
            
            // Usage rights are also detected from a key of the same name in the catalog
            // permissions, even when no signature carries them.
            if (Document.InternalDocument.GetCatalog().GetPermissions() != null)
            {
                foreach (KeyValuePair<string, INode3> tag in Document.InternalDocument.GetCatalog().GetPermissions())
                    if (tag.Key == ResourceStrings.GetString(1336246344))
                        return true;
            }
                

            return false;
        }

        /// <summary>
        /// Check whether the signature signs the total contents of the PDF document.
        /// </summary>
        [Obsolete("CoversWholeDocument should be used instead of IsCoversWholeDocument.")]
        public bool IsCoversWholeDocument(string signName)
        {
            return CoversWholeDocument(signName);
        }

        /// <summary>
        /// Check whether the signature signs the total contents of the PDF document.
        /// </summary>
        [Obsolete("CoversWholeDocument(SignatureName) should be used instead.")]
        public bool CoversWholeDocument(string signName)
        {
            AssertDocument();
            CheckSignature(signName);
            SignatureField sigField = Document.Form[signName] as SignatureField;
            return CoversWholeDocument(new SignatureName(sigField));
        }
        
        /// <summary>
        /// Check whether the signature signs the total contents of the PDF document.
        /// </summary>
        public bool CoversWholeDocument(SignatureName signName)
        {
            AssertDocument();
            CheckSignature(signName);
            int[] range = signName.GetSignatureField().Signature.ByteRange;
            int a = range[0], b = range[2], c = range[3];

            // ByteRange holds two (offset, length) pairs around the signature contents. The
            // signature covers the whole file when the first pair starts at 0 and the second pair
            // ends at the input length. Example: range [0, 840, 16840, 3160] with inputLength
            // 20000 gives 16840 + 3160 = 20000, so it returns true. If inputLength was never set
            // it stays 0, and the check compares against 0.
            return (a==0 && b+c==inputLength);
        }
        
        /// <summary>
        /// Get the signature revision number
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>revision number</returns>
        [Obsolete("GetRevision(SignatureName) should be used instead of GetRevision(string).")]
        public int GetRevision(string signName)
        {
            AssertDocument();
            CheckSignature(signName);
            return GetRevision(new SignatureName(Document.Form[signName] as SignatureField));
        }
        
        /// <summary>
        /// Get the signature revision number
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>revision number</returns>
        public int GetRevision(SignatureName signName)
        {
            AssertDocument();
            CheckSignature(signName);

            // One slot for each active signature name. Each slot holds the end offset of that
            // signature's signed bytes, so a later revision has a larger offset.
            int[] revisions = new int[GetTotalRevision()];
            
            int i = 0;

            foreach (SignatureName val in GetSignatureNames(true))
            {
                if (val.HasSignature)
                    revisions[i++] = val.GetSignature().ByteRange[2] + val.GetSignature().ByteRange[3];
            }
            // Sorting puts the offsets in revision order. BinarySearch then gives the zero-based
            // position, and the + 1 makes it one-based. Example: end offsets 5000, 12000 and 20000
            // put the signature ending at 12000 at revision 2.
            Array.Sort(revisions);
            int index = signName.GetSignature().ByteRange[2] + signName.GetSignature().ByteRange[3];
            return Array.BinarySearch(revisions, index) + 1;
        }
       
        /// <summary>
        /// Get the total revision number
        /// </summary>
        /// <returns>Total revisions number</returns>
        public int GetTotalRevision()
        {
            AssertDocument();
            return GetSignatureNames(true).Count;
        }

        /// <summary>
        /// Removes signature fixture from signature sheet
        /// </summary>
        /// <param name="signName"></param>
        private void DeleteSignature(SignatureName signName)
        {
            CheckSignature(signName);
            Document.Form.Delete(signName.FullName);
            // The name is detached from its field. Passing it to any later call that checks
            // signatures throws ArgumentException.
            signName.SetSignatureField(null);
        }

        /// <summary>
        /// Removes signature fixture from signature sheet
        /// </summary>
        /// <param name="signName"></param>
        [Obsolete("Use RemoveSignature(SignatureName) instead.")]
        public void RemoveSignature(string signName)
        {
            AssertDocument();
            SignatureField sigField = Document.Form[signName] as SignatureField;
            RemoveSignature(new SignatureName(sigField));
        }

        /// <summary>
        /// Removes signature fixture from signature sheet
        /// </summary>
        /// <param name="signName"></param>
        public void RemoveSignature(SignatureName signName)
        {
            AssertDocument();
            // Removing a signature with its field is refused on a certified document.
            if (Document.IsDocumentCertified())
                throw new PdfException(ResourceStrings.GetString(1336251295));
            DeleteSignature(signName);
            ApplyRemoval();
        }

        /// <summary>
        /// Removes signature from signature sheet
        /// </summary>
        /// <param name="signName"></param>
        /// <param name="removeField">Specify whether the signature widget must be removed.</param>
        [Obsolete("Use RemoveSignature(SignatureName, bool) instead.")]
        public void RemoveSignature(string signName, System.Boolean removeField)
        {
            SignatureField sigField = Document.Form[signName] as SignatureField;
            RemoveSignature(new SignatureName(sigField), removeField);
        }

        /// <summary>
        /// Removes signature from signature sheet
        /// </summary>
        /// <param name="signName"></param>
        /// <param name="removeField">Specify whether the signature widget must be removed.</param>
        public void RemoveSignature(SignatureName signName, bool removeField)
        {
            if (removeField)
            {
                RemoveSignature(signName);
            }
            else
            {
                CheckSignature(signName);
                // Only the signature value is cleared, and the empty field stays in the form.
                signName.GetSignatureField().ClearSignature();
                ApplyRemoval();
            }
        }

        /// <summary>
        /// Removes all signatures from the signature sheet
        /// </summary>
        public void RemoveSignatures()
        {
            AssertDocument();
            IList<SignatureName> names=GetSignatureNames(true);
            // With no active signatures nothing is deleted, and ApplyRemoval is skipped, so the
            // signature flags stay as they are.
            if (names.Count == 0)
                return;
            foreach (SignatureName val in names)
            {
                DeleteSignature(val);
            }
            ApplyRemoval();
        }
        #endregion

        #region Verify methods
        /// <summary>
        /// Verify authenticity and integrity of given signature
        /// </summary>
        /// <param name="signName">Name of signature to verify. List of available signatures can be obtained from the <see cref="GetSignatureNames"/> method.</param>
        /// <returns>Returns true if validation was succesfull</returns>
        [Obsolete("The method is deprecated and will be deleted in 25.1 version. Use VerifySignature method instead.")]
        public bool VerifySigned(string signName)
        {
            return VerifySignature(signName);
        }

        [Obsolete("Use GetSignerName(SignatureName) instead.")]
        public string GetSignerName(string signName)
        {
            CheckSignature(signName);
            return (Document.Form[signName] as SignatureField).Signature.Authority;
        }

        public string GetSignerName(SignatureName signName)
        {
            CheckSignature(signName);
            return signName.GetSignature().Authority;
        }

        [Obsolete("Use GetDateTime(SignatureName) instead.")]
        public DateTime GetDateTime(string signName)
        {
            CheckSignature(signName);
            return (Document.Form[signName] as SignatureField).Signature.Date;
        }
        
        public DateTime GetDateTime(SignatureName signName)
        {
            CheckSignature(signName);
            return signName.GetSignature().Date;
        }

        [Obsolete("Use GetReason(SignatureName) instead.")]
        public string GetReason(string signName)
        {
            CheckSignature(signName);
            return (Document.Form[signName] as SignatureField).Signature.Reason;
        }

        public string GetReason(SignatureName signName)
        {
            CheckSignature(signName);
            return signName.GetSignature().Reason;
        }

        [Obsolete("Use GetLocation(SignatureName) instead.")]
        public string GetLocation(string signName)
        {
            CheckSignature(signName);
            return (Document.Form[signName] as SignatureField).Signature.Location;
        }

        public string GetLocation(SignatureName signName)
        {
            CheckSignature(signName);
            return signName.GetSignature().Location;
        }

        [Obsolete("Use GetContactInfo(SignatureName) instead.")]
        public string GetContactInfo(string signName)
        {
            CheckSignature(signName);
            return (Document.Form[signName] as SignatureField).Signature.ContactInfo;
        }

        public string GetContactInfo(SignatureName signName)
        {
            CheckSignature(signName);
            return signName.GetSignature().ContactInfo;
        }

        /// <summary>
        /// Verify authenticity and integrity of given signature using default options.
        /// </summary>
        /// <param name="signName">Signature field.</param>
        /// <returns></returns>
        [Obsolete("Use VerifySignature(SignatureName) method instead.")]
        public bool VerifySignature(string signName)
        {
            return VerifySignature(signName, new ValidationOptions(), out _);
        }

        /// <summary>
        /// Verify authenticity and integrity of given signature using default options.
        /// </summary>
        /// <param name="signName">Signature field.</param>
        /// <returns></returns>
        public bool VerifySignature(SignatureName signName)
        {
            return VerifySignature(signName, new ValidationOptions(), out _);
        }

        /// <summary>
        /// Verify authenticity and integrity of given signature.
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <param name="options">Additional verification options.</param>
        /// <param name="validationResult">Detailed validation results.</param>
        /// <returns>True if the signature was successfully verified.</returns>
        public bool VerifySignature(SignatureName signName, ValidationOptions options, out ValidationResult validationResult)
        {
            CheckSignature(signName);
            return signName.GetSignature().Verify(options, out validationResult);
        }

        /// <summary>
        /// Verify authenticity and integrity of given signature.
        /// </summary>
        /// <param name="signName">Signature field.</param>
        /// <param name="publicKeyCertificate">Public key certificate used to decrypt signatures.</param>
        /// <param name="options">Additional verification options.</param>
        /// <param name="validationResult">Detailed validation results.</param>
        /// <returns>True if the signature was successfully verified.</returns>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            CheckSignature(signName);
            return signName.GetSignature().Verify(publicKeyCertificate, options, out validationResult);
        }

        /// <summary>
        /// Verify authenticity and integrity of given signature.
        /// </summary>
        /// <param name="signName">Signature field.</param>
        /// <param name="publicKeyCertificate">Public key certificate used to decrypt signatures.</param>
        /// <returns></returns>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate)
        {
            return VerifySignature(signName, publicKeyCertificate, new ValidationOptions(), out _);
        }
        #endregion

        #region ExctractInformation methods

        /// <summary>
        /// Extracts image from a signed signature fixture.
        /// </summary>
        /// <param name="signName">Name of the signature field.</param>
        /// <returns>Stream or null if there is no image.</returns>
        [Obsolete("Use ExtractImage(SignatureName) method instead.")]
        public Stream ExtractImage(string signName)
        {
            AssertDocument();
            // Same checks as CheckSignature(SignatureName), in the same order and with the same
            // messages, but looked up by field name.
            SignatureField sigField = Document.Form[signName] as SignatureField;
            if (sigField != null)
            {
                if(sigField.Signature!=null)
                    return sigField.ExtractImage();
                else
                    throw new ArgumentException(string.Format(ResourceStrings.GetString(1336235780), signName));

            }
            throw new ArgumentException(string.Format(ResourceStrings.GetString(1336235842), signName));
        }

        /// <summary>
        /// Extracts image from a signed signature fixture.
        /// </summary>
        /// <param name="signName">Name of the signature field.</param>
        /// <returns>Stream or null if there is no image.</returns>
        public Stream ExtractImage(SignatureName signName)
        {
            AssertDocument();
            CheckSignature(signName);
            return signName.GetSignatureField().ExtractImage();
        }


        /// <summary>
        /// Extracts certificate from a specifiend signature in the document
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>Stream or null if there is no stream</returns>
        [Obsolete("Use ExtractCertificate(SignatureName) method instead.")]
        public Stream ExtractCertificate(string signName)
        {
            AssertDocument();
            // Same checks and messages as in ExtractImage(string).
            SignatureField sigField = Document.Form[signName] as SignatureField;
            if (sigField != null)
            {
                if (sigField.Signature != null)
                    return sigField.ExtractCertificate();
                else
                    throw new ArgumentException(string.Format(ResourceStrings.GetString(1336235780), signName));
            }
            throw new ArgumentException(string.Format(ResourceStrings.GetString(1336235842), signName));
        }

        public Stream ExtractCertificate(SignatureName signName)
        {
            AssertDocument();
            CheckSignature(signName);

            return signName.GetSignatureField().ExtractCertificate();
        }

        public bool TryExtractCertificate(SignatureName signName, out X509Certificate2 certificate)
        {
            AssertDocument();
            CheckSignature(signName);
            // False is returned only when extraction yields null. A missing field or signature
            // still throws.
            certificate = signName.GetSignatureField().ExtractCertificateObject();
            return certificate != null;
        }
        public bool TryExtractCertificate(SignatureName signName, out Stream stream)
        {
            AssertDocument();
            CheckSignature(signName);
            stream = signName.GetSignatureField().ExtractCertificate();
            return stream != null;
        }

        #endregion

        /// <summary>
        /// Saves file to output stream
        /// </summary>
        [Obsolete("Please, use Save method with parameter.")]
        public void Save()
        {
            // Only the obsolete constructors set an output file name. Otherwise this always
            // throws.
            if (outputFileName == null)
                throw new PdfException(ResourceStrings.GetString(1336235314));
            Save(outputFileName);
        }

        /// <summary>
        /// Specifies certificate to use for pkcs#1 signing operation 
        /// </summary>
        /// <param name="pfx">PKCS12 file </param>
        /// <param name="pass">PKCS12 file password</param>
        public void SetCertificate(string pfx, string pass)
        {
            certificateFile = pfx;
            certificatePassword = pass;
        }

        /// <summary>
        /// Gets or sets the signature appearance stream. If this property is set with a non-null value it takes precedence over 
        /// the file name specified in the <see cref="SignatureAppearance"/> property.
        /// </summary>
        public Stream SignatureAppearanceStream
        {
            get { return appearanceStream; }
            set
            {
                appearanceStream = value;
                // If the stream is specified then file will be nullified
                if (value != null)
                    appearanceFileName = null;
            }
        }

        /// <summary>
        /// All signing state is reset after the base close, including any pending signature and the
        /// certificate settings.
        /// </summary>
        public override void Close()
        {
            base.Close();

            outputFileName = null;
            appearanceFileName = null;
            appearanceStream = null;
            pendingSignature = null;
            signaturePage = 0;
            signatureFieldName = null;
            isVisible = false;
            signatureRect = null;
            certificateFile = null;
            certificatePassword = null;
            inputLength = 0;
        }

        private static Rectangle GetRotatedRect(Page page, Rectangle rect)
        {
            // Retrieve rotation

            Rotation rotation = page.Rotate;
            // For 90 and 270 degree rotations, width and height swap on a rectangle anchored at
            // the origin. Other rotations return the same instance unchanged.
            if (rotation == Rotation.on90 || rotation == Rotation.on270)
                return new Rectangle(0, 0, rect.Height, rect.Width, true);

            return rect;
        }
    }
}
