using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Forms;
using DraneZo.Security;
using ValidationResult = DraneZo.Security.ValidationResult;
using Document = DraneZo.Document;

using DraneZo;

namespace DraneZo.Facades
{
    /// <summary>
    /// Class helps to create and verify signatures.
    /// </summary>
    public sealed partial class PdfFileSignature : SaveableFacade
    {
        #region Fields
        /// <summary>
        /// Path to output file.
        /// </summary>
        string _outputFile;
        /// <summary>
        /// Path to signature appearance file.
        /// </summary>
        private string _signatureAppearance;
        /// <summary>
        /// Signature appearance stream.
        /// </summary>
        private Stream _signatureAppearanceStream;
        /// <summary>
        /// After sign process - signature Sig.
        /// </summary>
        private Signature _signature;
        /// <summary>
        /// On which page will be stored signature.
        /// </summary>
        private int _signaturePage;
        /// <summary>
        /// Name of an existing signature field to sign.
        /// </summary>
        private string _signatureFieldName;
        /// <summary>
        /// Is signature visible.
        /// </summary>
        private bool _isSignatureVisible;
        /// <summary>
        /// If signature is visible - rectangle that on page where signature will be placed.
        /// </summary>
        private Rectangle _signatureVisibleRect;
        /// <summary>
        /// Path to pfx-file.
        /// </summary>
        private string pfxPath;
        /// <summary>
        /// Password for pfx-file.
        /// </summary>
        private string pfxPass;
        /// <summary>
        /// Length of file without signature. Used for signature verification.
        /// </summary>
        private int fileLen;
        #endregion Fields

        #region Deprecated Methods
        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileSignature"/> class.
        /// </summary>
        /// <param name="inputFile">Representing input file path.</param>
        /// <param name="outputFile">Representing output file path.</param>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(string inputFile, string outputFile)
        {

            BindPdf(inputFile);

            _outputFile = outputFile;
        }

        #endregion Deprecated Methods

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileSignature"/> class.
        /// </summary>
        /// <param name="document"></param>
        public PdfFileSignature(Document document) : base(document)
        {
            // fileLen is set only when the bound document has a readable input stream. Otherwise
            // it stays 0, and CoversWholeDocument cannot report full coverage.
            if(document.coreDocument!=null && document.coreDocument.GetInputStream() != null)
            {
                if(document.coreDocument.GetInputStream().CanRead) fileLen = (int)document.coreDocument.GetInputStream().Length;
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="PdfFileSignature"/> class.
        /// </summary>
        /// <param name="document">Source DraneZo.Document object</param>
        /// <param name="outputFile">Representing output file path.</param>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(Document document, string outputFile) : this(document)
        {
            _outputFile = outputFile;
        }

        #endregion Constructors

        #region Support Methods

        private void AssertSignatureName(SignatureName signName)
        {
            AssertDocument();
            if (signName.GetSignatureField() == null)
            {
                throw new System.ArgumentException(string.Format(StringDecoder.Decode(-1297137513), signName.FullName));
            }
            if (signName.GetSignature() == null)
            {
                throw new System.ArgumentException(string.Format(StringDecoder.Decode(-1297137583), signName));
            }
        }

        private void AssertSignatureName(string signName)
        {
            AssertDocument();
            // Both failures, a missing signature field and an unsigned one, use the same message.
            if (!(Document.Form[signName] is SignatureField))
            {
                throw new System.ArgumentException(string.Format(StringDecoder.Decode(-1297137605), signName));
            }
            if (((Document.Form[signName]) as SignatureField).Signature == null)
            {
                throw new System.ArgumentException(string.Format(StringDecoder.Decode(-1297137605), signName));
            }
        }

        private void AssertUnsignedSignatureField(string signatureName)
        {
            AssertDocument();
            // Throws when the name is not a signature field or when that field is already signed.
            if (!(Document.Form[signatureName] is SignatureField) || ((Document.Form[signatureName]) as SignatureField).Signature != null)
            {
                throw new System.ArgumentException(string.Format(StringDecoder.Decode(-1297137199), signatureName));
            }
        }

        private void AssertSignState(Signature sig)
        {
            // Only one pending signature is kept per instance; it is cleared only when SaveOutput
            // finishes.
            if (_signature != null)
            {
                throw new PdfException(StringDecoder.Decode(-1297137293));
            }

            // A certified document rejects any further signature.
            if (Document.IsCertified())
            {
                throw new PdfException(StringDecoder.Decode(-1297117374));
            }

            if (sig is PKCS1 || sig is PKCS7)
            {
                // PKCS1 and PKCS7 signatures are refused for PDF 2.0 documents; other Signature
                // types pass this check.
                if (Document.coreDocument.GetVersion() == 2.0)
                {
                    throw new DeprecatedFeatureException(StringDecoder.Decode(-1297137398));
                }
            }
        }

        private string GetFieldUniqueName()
        {
            return GenerateFieldName(Document);
        }

        internal static string GenerateFieldName(Document document)
        {
            int i = 1;
            string signatureName;
            // Tries candidate names with counter values 1, 2, 3, and so on, and returns the first
            // one that no existing field uses.
            while (document.Form.HasNamedField(signatureName = string.Format(StringDecoder.Decode(-1297136990), i)) != null)
                i++;
            return signatureName;
        }

        internal static SignatureField CreateSignatureField(Page page, bool signatureVisible,
            Rectangle rect)
        {
            // Invisible fields get Rectangle.Trivial. Visible fields without a rectangle get a
            // default 100 by 100 box whose lower-left corner is at (10, 10).
            var signatureRect = (!signatureVisible)
                ? Rectangle.Trivial
                : (rect ?? new Rectangle(10, 10, 100 + 10, 100 + 10, true));

            return new SignatureField(page, signatureRect);
        }
        #endregion Support Methods

        #region Properties

        /// <summary>
        /// Gets or sets path to signature appearance file.
        /// </summary>
        public string SignatureAppearance
        {
            get { return _signatureAppearance; }
            set
            {
                _signatureAppearance = value;
                // Setting a path clears the stream so only one appearance source is active.
                // Setting null leaves the stream as it was.
                if (value != null)
                    _signatureAppearanceStream = null;
            }
        }

        /// <summary>
        /// Gets a flag indicating that LTV information is embedded in the document.
        /// </summary>
        public bool IsLtvEnabled
        {
            get
            {
                CatalogDictionary dict;
                if ((dict = Document.GetCatalogValue(StringDecoder.Decode(-1297117547)) as CatalogDictionary) != null)
                {
                    // LTV counts as enabled only when the catalog entry exists and is a non-empty
                    // dictionary.
                    return dict.GetEntries().Count > 0;
                }
                return false;
            }
        }

        #endregion Properties

        /// <summary>
        /// Binds a PDF document from file.
        /// </summary>
        /// <param name="inputFile">Input file path.</param>
        public override void BindPdf(string inputFile)
        {
            // The length is taken before binding, so it describes the file as it was bound, before
            // any signing in this session.
            fileLen = (int)new System.IO.FileInfo(inputFile).Length;
            base.BindPdf(inputFile);
        }

        /// <summary>
        /// Binds a PDF document from stream.
        /// </summary>
        /// <param name="inputStream">Input stream.</param>
        public override void BindPdf(Stream inputStream)
        {
            fileLen = (int)inputStream.Length;
            base.BindPdf(inputStream);
        }

        #region Save Methods

        /// <summary>
        /// Saves the change in document.
        /// </summary>
        /// <param name="outputFile">Output file path.</param>
        public override void Save(string outputFile)
        {
            using (FileStream fs = new FileStream(outputFile, FileMode.Create))
            {
                Save(fs);
            }
        }

        /// <summary>
        /// Saves the change in document.
        /// </summary>
        /// <param name="outputStream">Output stream.</param>
        public override void Save(Stream outputStream)
        {
            AssertDocument();

            string user_pwd = null;
            if (Document.coreDocument.GetParser() != null)
            {
                // An empty user password counts as none. When a password is present, it is passed
                // on so the copied document can be reopened if it is encrypted.
                if (Document.coreDocument.GetParser().GetNodeInfo() != null && !string.IsNullOrEmpty(Document.coreDocument.GetParser().GetNodeInfo().GetUserPassword()))
                {
                    user_pwd = Document.coreDocument.GetParser().GetNodeInfo().GetUserPassword();
                }
            }

            SaveOutput(Document.coreDocument.GetInputStream(), outputStream, user_pwd);

        }

        private System.IO.Stream PreventXrefGaps(Stream inputStream, String password, Slot loadOptions)
        {
            Document pdfDocument;
            if (password != null)
            {
                pdfDocument = new Document(inputStream, password, false);
            }
            else
            {
                pdfDocument = new Document(inputStream);
            }
            // Load settings are applied only after the document has been constructed.
            if (loadOptions != null)
                ((ISettingsHolder)pdfDocument).SetSettings(loadOptions);

            FieldCollection offsets = pdfDocument.coreDocument.GetParser().GetNodeInfo().XrefTable().GetEntries();

            // A document that already holds a signed field is returned untouched, because
            // rewriting it would shift the bytes its existing signatures' byte ranges refer to. It
            // is also returned untouched when every xref entry is enumerated, since there is then
            // no gap to close.
            if (pdfDocument.HasSignedField() || offsets.Count == offsets.GetEnumeratedCount())
                return inputStream;

            // Otherwise the document is re-saved with xref gaps disallowed, and the signature is
            // then applied to that rewritten copy rather than to the original input.
            System.IO.Stream gaplessStream = new MemoryStream();
            pdfDocument.IsXrefGapsAllowed = false;
            pdfDocument.Save(gaplessStream);
            return gaplessStream;
        }

        /// <summary>
        /// Saves document into stream
        /// With appling signature.
        /// </summary>
        /// <param name="reader">Input document stream</param>
        /// <param name="outputStream">Output document stream</param>
        /// <param name="password">User password for correct reading encrypted PDF documents.</param>
        private void SaveOutput(Stream reader, Stream outputStream, String password = null)
        {
            try
            {
            if (_signature != null)
            {
                Slot loadOptions = ((ISettingsHolder)Document).GetSettings();
                reader = PreventXrefGaps(reader, password, loadOptions);
                // The input is copied into the output and the output is reopened as a document, so
                // every later change, including the full save below, is written into outputStream.
                AnnotationFactory.CopyStream(reader, outputStream);

                // The document is read from position 0, so a non-seekable output stream is not
                // rewound and depends on its current position.
                if (outputStream.CanSeek)
                    outputStream.Seek(0, SeekOrigin.Begin);
                Document doc;
                if (password != null)
                {
                    doc = new Document(outputStream, password, false);
                }
                else
                {
                    doc = new Document(outputStream);
                }
                if (loadOptions != null)
                    ((ISettingsHolder)doc).SetSettings(loadOptions);

                for (var id = 0; id < doc.coreDocument.GetRoot().XrefTable().Getids().Length; id++)
                {
                    var m = doc.coreDocument.GetRoot().XrefTable();
                    var s = m.Getids()[id];
                    var read = m.GetObject(s);
                    m.DeleteObject(read, false);
                }

                // File stream
                if (_signatureAppearance != null)
                {
                    _signature.contentStream = new FileStream(_signatureAppearance, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                // Custom stream.
                else if (_signatureAppearanceStream != null)
                {
                    // The stream is rewound so that an appearance stream already read once is
                    // still used from its start.
                    if (_signatureAppearanceStream.CanSeek)
                        _signatureAppearanceStream.Seek(0, SeekOrigin.Begin);
                    _signature.contentStream = _signatureAppearanceStream;
                }

                try
                {
                    // A field name is set by Sign(string, ...) and by Sign(int, string, ...). When it
                    // resolves to a signature field in the reopened document, that field is signed
                    // and the page number is not used.
                    var field = _signatureFieldName != null ? doc.Form[_signatureFieldName] as SignatureField : null;
                    if (field != null) //Is existing signature field selected.
                    {
                        // Reposition signature field.
                        if (_isSignatureVisible == false)
                        {
                            field.Rect = DraneZo.Rectangle.Trivial;
                        }
                        else if (_signatureVisibleRect != null)
                        {
                            field.Rect = _signatureVisibleRect;
                        }
                        field.Sign(_signature);
                    }
                    else // Create new signature field and place it on needed position.
                    {
                        field = CreateSignatureField(doc.Pages[_signaturePage], _isSignatureVisible, _signatureVisibleRect);

                        // The given field name is used when there is one.
                        var fieldname = _signatureFieldName ?? GetFieldUniqueName();
                        field.PartialName = fieldname;

                        doc.Form.Add(field, _signaturePage);
                        // A full, non-incremental save writes the new field into the output before
                        // signing. The field is then fetched again by name so that Sign acts on the
                        // field as stored in the saved document.
                        doc.coreDocument.SetIncrementalSave(false);
                        doc.Save();

                        field = doc.Form[fieldname] as SignatureField;
                        field.Sign(_signature);
                    }
                }
                finally
                {
                    // The appearance file opened above is closed even when signing throws.
                    if (_signatureAppearance != null && _signature.contentStream != null)
                        _signature.contentStream.Dispose();
                }
            }
            else
            {
                Document.Save(outputStream);
            }
            }
            finally
            {
            // The appearance stream is disposed after every signing, including a stream supplied
            // through SignatureAppearanceStream. That stream therefore cannot be reused for
            // another signature.
            if (_signature != null && _signature.contentStream != null)
                _signature.contentStream.Dispose();
            // Clearing the pending signature is what lets the next Sign call pass AssertSignState,
            // also when signing throws.
            _signature = null;
            }
        }

        /// <summary>
        /// Sign method signs PDF file and stores it in OutputFile (defined in PdfFileSignature constructor).
        /// </summary>
        /// <param name="page">Sign page number.</param>
        /// <param name="SigReason">Reason for signing.</param>
        /// <param name="SigContact">Contact info.</param>
        /// <param name="SigLocation">Location.</param>
        /// <param name="visible">Show signature if value is true, otherwise hide it.</param>
        /// <param name="annotRect">Annotation rectangle.</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect)
        {
            if (pfxPath == null)
            {
                // SetCertificate must be called before this overload. It builds a PKCS1 signature
                // from the stored path and password.
                throw new PdfException(StringDecoder.Decode(-1297136975));
            }
            Sign(page, SigReason, SigContact, SigLocation, visible, annotRect, new PKCS1(pfxPath, pfxPass));
        }

        /// <summary>
        /// Sign method signs PDF file and stores it in OutputFile (defined in PdfFileSignature constructor).
        /// </summary>
        /// <param name="page">Sign page number.</param>
        /// <param name="SigReason">Reason for signing.</param>
        /// <param name="SigContact">Contact info.</param>
        /// <param name="SigLocation">Location.</param>
        /// <param name="visible">Show signature if value is true, otherwise hide it.</param>
        /// <param name="annotRect">Annotation rectangle.</param>
        /// <param name="sig">Signature object that is inherited from the DraneZo.Forms.Signature class (PKCS1, PKCS7, CAdES).</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            AssertSignState(sig);

            _signaturePage = page;
            _signatureFieldName = null;
            _signature = sig;
            _signature.Reason = SigReason;
            _signature.ContactInfo = SigContact;
            _signature.Location = SigLocation;
            _isSignatureVisible = visible;
            // Converts the System.Drawing rectangle to page coordinates with Left and Bottom as
            // the first corner. Example: X=100, Y=200, Width=150, Height=50 gives Bottom=250 and
            // the corners (100, 250, 250, 200), so the box spans y 200 to 250.
            _signatureVisibleRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Sign method signs PDF file and stores it in OutputFile (defined in PdfFileSignature constructor).
        /// </summary>
        /// <param name="page">Sign page number.</param>
        /// <param name="visible">Show signature if value is true, otherwise hide it.</param>
        /// <param name="annotRect">Annotation rectangle.</param>
        /// <param name="sig">Signature object that is inherited from the DraneZo.Forms.Signature class (PKCS1, PKCS7, CAdES).</param>
        public void Sign(int page, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            // The signature's own reason, contact and location are passed back in, so they stay
            // unchanged.
            Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }


        /// <summary>
        /// Sign method signs PDF file for existing (but unsigned) form field. Result is saves into OutputFile (defined in PdfFileSignature constructor).
        /// </summary>
        /// <param name="SigName">Name of existed signature form field.</param>
        /// <param name="SigReason">Reason for signing.</param>
        /// <param name="SigContact">Contact info.</param>
        /// <param name="SigLocation">Location.</param>
        /// <param name="sig">Signature object that is inherited from the DraneZo.Forms.Signature class (PKCS1, PKCS7, CAdES).</param>
        public void Sign(string SigName, string SigReason, string SigContact, string SigLocation, Signature sig)
        {
            AssertSignState(sig);
            // Only an existing signature field that is not yet signed can be signed by name.
            AssertUnsignedSignatureField(SigName);

            _signatureFieldName = SigName;
            _signature = sig;
            _signature.Reason = SigReason;
            _signature.ContactInfo = SigContact;
            _signature.Location = SigLocation;
            // Signing by name always counts as visible. The rectangle is cleared, so the field
            // keeps its own rectangle.
            _isSignatureVisible = true;
            _signatureVisibleRect = null;
        }

        /// <summary>
        /// Sign method signs PDF file and stores it in OutputFile (defined in PdfFileSignature constructor).
        /// </summary>
        /// <param name="page">Sign page number.</param>
        /// <param name="SigName">Name for signature.</param>
        /// <param name="SigReason">Reason for signing.</param>
        /// <param name="SigContact">Contact info.</param>
        /// <param name="SigLocation">Location.</param>
        /// <param name="visible">Show signature if value is true, otherwise hide it.</param>
        /// <param name="annotRect">Annotation rectangle</param>
        /// <param name="sig">Signature object that is inherited from the DraneZo.Forms.Signature class (PKCS1, PKCS7, CAdES).</param>
        public void Sign(int page, string SigName, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            AssertSignState(sig);

            _signaturePage = page;
            _signature = sig;
            _signatureFieldName = SigName;
            _signature.Reason = SigReason;
            _signature.ContactInfo = SigContact;
            _signature.Location = SigLocation;
            _isSignatureVisible = visible;
            _signatureVisibleRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Sign method signs PDF file for existing (but unsigned) form field. Result is saves into OutputFile (defined in PdfFileSignature constructor).
        /// </summary>
        /// <param name="SigName">Name of existed signature form field.</param>
        /// <param name="sig">Signature object that is inherited from the DraneZo.Forms.Signature class (PKCS1, PKCS7, CAdES).</param>
        public void Sign(string SigName, Signature sig)
        {
            Sign(SigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        #endregion Save Methods

        #region Get Access Permissions

        /// <summary>
        /// Gets a flag indicating, that document was certified.
        /// </summary>
        public bool IsCertified
        {
            get
            {
                AssertDocument();
                return Document.IsCertified();
            }
        }

        /// <summary>
        /// Gets a DocMDP access permissions on document.
        /// </summary>
        /// <returns>A DocMDP access permissions on document.</returns>
        public DocMDPAccessPermissions GetAccessPermissions()
        {
            AssertDocument();
            SignatureField sig = null;
            foreach (var a in Document.Form)
            {
                sig = a as SignatureField;
                if (sig == null)
                    continue;

                // Returns the permissions of the first signature that carries a DocMDP transform
                // with parameters. It throws when no signature has one.
                if (sig.Signature != null
                    && sig.Signature.GetCertificates() != null)
                    foreach (var str in sig.Signature.GetCertificates())
                    {
                        if (str.GetTransformMethod().ToString() == TransformNames.DocMDP)
                        {
                            var dict = (str.GetTransformParams() as DocMdpTransformParams);
                            if (dict != null)
                                return (DocMDPAccessPermissions)dict.GetPermissions().ToInt32();
                        }
                    }
            }
            throw new PdfException(StringDecoder.Decode(-1297137086));
        }

        public void Certify(int page, string SigReason, string SigContact, string SigLocation, bool visible, System.Drawing.Rectangle annotRect, DocMDPSignature docMdpSignature)
        {
            var sig = docMdpSignature.CastToSignature();
            sig.Reason = SigReason;
            sig.ContactInfo = SigContact;
            sig.Location = SigLocation;
            // Certification goes through the normal Sign path. AssertSignState therefore rejects a
            // document that is already certified or has a pending signature.
            Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        public void Certify(string sigName, DocMDPSignature docMdpSignature)
        {
            var sig = docMdpSignature.CastToSignature();
            Sign(sigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        #endregion Get Access Permissions

        ///////////////////////////////////////
        //// Verify whether file is signed ////
        ///////////////////////////////////////

        /// <summary>
        /// Gets all signature names in the document. Same names are possible.
        /// </summary>
        /// <param name="onlyActive">if true - ignore Blank signature fields.</param>
        [Obsolete("The method can produce the same signature names, which cannot be distinguished during verification. Use GetSignatureNames(bool onlyActive) instead.")]
        public IList<string> GetSignNames(bool onlyActive = true)
        {
            AssertDocument();
            List<string> ll = new List<string>();
            foreach (var name in GetSignatureNames(onlyActive))
                ll.Add(name.Name);
            return ll;
        }

        [Obsolete("Use GetBlankSignatureNames() instead.")]
        public IList<string> GetBlankSignNames()
        {
            List<string> ll = new List<string>();
            foreach (var name in GetBlankSignatureNames())
                ll.Add(name.Name);
            return ll;
        }

        /// <summary>
        /// Checks whether selected file has any digital signature.
        /// </summary>
        [Obsolete("ContainsSignature should be used instead of IsContainSignature.")]
        public bool IsContainSignature()
        {
            return ContainsSignature();
        }

        /// <summary>
        /// Checks whether selected file has any digital signature.
        /// </summary>
        public bool ContainsSignature()
        {
            // GetSignNames defaults to active names only, so blank signature fields do not count
            // as signatures.
            return GetSignNames().Count > 0;
        }

        public bool ContainsUsageRights()
        {
            foreach (var field in Document.Form)
            {
                var sig = field as SignatureField;
                if (sig == null || sig.Signature == null || sig.Signature.GetCertificates() == null)
                {
                    continue;
                }
                
                // Usage rights are detected either through a signature's transform method or
                // through a matching key in the catalog permissions; both checks use the same key.
                foreach (var item in sig.Signature.GetCertificates())
                {
                    if (item.GetTransformMethod().ToString() == StringDecoder.Decode(-1297319446))
                    {
                        return true;
                    }
                }
            }

            if (Document.coreDocument.GetRoot().GetPermissions() != null)
            {
                foreach (var entry in Document.coreDocument.GetRoot().GetPermissions())
                {
                    if (entry.Key == StringDecoder.Decode(-1297319446)) { return true; }
                }
            }

            return false;
        }

        /// <summary>
        /// Checks whether signature covers whole document.
        ///</summary>
        /// <param name="signName">Signature name.</param>
        [Obsolete("CoversWholeDocument should be used instead of IsCoversWholeDocument.")]
        public bool IsCoversWholeDocument(string signName)
        {
            return CoversWholeDocument(signName);
        }

        /// <summary>
        /// Checks whether signature covers whole document.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        [Obsolete("CoversWholeDocument(SignatureName) should be used instead.")]
        public bool CoversWholeDocument(string signName)
        {
            AssertSignatureName(signName);
            var field = Document.Form[signName] as SignatureField;
            return CoversWholeDocument(new SignatureName(field));
        }

        /// <summary>
        /// Checks whether signature covers whole document.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        public bool CoversWholeDocument(SignatureName signName)
        {
            AssertDocument();
            AssertSignatureName(signName);
            var field = signName.GetSignatureField();
            // ByteRange holds [start1, length1, start2, length2], so start2 + length2 is where the
            // signed bytes end. The signature covers the whole document only when that end equals
            // the length recorded at bind time. Example: [0, 840, 960, 5000] ends at 5960 and
            // matches only a 5960-byte file; any later incremental update makes the file longer
            // and the result false.
            return field.Signature.ByteRange[2] + field.Signature.ByteRange[3] == fileLen;
        }

        /// <summary>
        /// Gets the document revision number, based on the signature collection
        /// </summary>
        /// <param name="signName">Signature name.</param>
        [Obsolete("GetRevision(SignatureName) should be used instead of GetRevision(string).")]
        public int GetRevision(string signName)
        {
            AssertDocument();
            AssertSignatureName(signName);
            return GetRevision(new SignatureName((SignatureField)Document.Form[signName]));
        }

        /// <summary>
        /// Gets the document revision number, based on the signature collection
        /// </summary>
        /// <param name="signName">Signature name.</param>
        public int GetRevision(SignatureName signName)
        {
            AssertDocument();
            AssertSignatureName(signName);
            // Builds a 1-based revision number by ordering the active signatures by the offset
            // where their signed bytes end. Example: ends at 5960, 9000 and 12000 give revisions
            // 1, 2 and 3, so the signature ending at 9000 is revision 2.
            Int32[] sigs = new Int32[GetTotalRevision()];
            int cnt = 0;
            foreach (SignatureName name in GetSignatureNames(true)) {
                // Only names that carry a signature fill the array; it is sized by the
                // active-signature count.
                if (name.HasSignature) sigs[cnt++] = name.GetSignature().ByteRange[2] + name.GetSignature().ByteRange[3];
            }
            Array.Sort(sigs);
            int f = signName.GetSignature().ByteRange[2] + signName.GetSignature().ByteRange[3];
            // If two signatures end at the same offset, Array.BinarySearch may return either
            // matching index.
            return Array.BinarySearch(sigs, f) + 1;
        }

        /// <summary>
        /// Gets the document total revision number, based on the signature collection size.
        /// </summary>
        public int GetTotalRevision()
        {
            AssertDocument();
            // The total counts active signatures, not incremental updates in the file.
            return GetSignatureNames(true).Count;
        }

        /// <summary>
        /// Deletes the field of the signature from the form.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        private void RemoveSignatureCore(SignatureName signName)
        {
            AssertSignatureName(signName);
            // The field is deleted by its full name, and the SignatureName is then detached. Any
            // later check on the same SignatureName throws.
            Document.Form.Delete(signName.FullName);
            signName.SetSignatureField(null);
        }
        

        /// <summary>
        /// Removes digital signature.
        /// </summary>
        /// <param name="signName">Name of the signature to be removed.</param>
        [Obsolete("Use RemoveSignature(SignatureName) instead.")]
        public void RemoveSignature(string signName)
        {
            AssertDocument();
            SignatureField field = this.Document.Form[signName] as SignatureField;
            RemoveSignature(new SignatureName(field));
        }
        

        /// <summary>
        /// Removes digital signature.
        /// </summary>
        /// <param name="signName">Name of the signature to be removed.</param>
        public void RemoveSignature(SignatureName signName)
        {
            AssertDocument();
            // Certified documents refuse signature removal through this method.
            if (Document.IsCertified())
            {
                throw new PdfException(StringDecoder.Decode(-1297117374));
            }

            RemoveSignatureCore(signName);
        }

        /// <summary>
        /// Removes digital signature.
        /// </summary>
        /// <param name="signName">Name of the signature to be removed.</param>
        /// <param name="removeField">Indicates whether the whole signature field should be removed or
        /// only signature evidences in it. Whole removing signature field in a 
        /// document without DocMDP permissions may lead to unrevertable changes 
        /// in such documents.
        /// set the <paramref name="removeField"/> flag to false, - thus,
        /// only signature will be removed.
        /// <para>
        /// See DocMDP Permissions section of ISO 32000-1 for more details.
        /// </para>
        /// </param>
        [Obsolete("Use RemoveSignature(SignatureName, bool) instead.")]
        public void RemoveSignature(string signName, bool removeField)
        {
            SignatureField field = this.Document.Form[signName] as SignatureField;
            RemoveSignature(new SignatureName(field), removeField);
        }

        /// <summary>
        /// Removes digital signature.
        /// </summary>
        /// <param name="signName">Name of the signature to be removed.</param>
        /// <param name="removeField">Indicates whether the whole signature field should be removed or
        /// only signature evidences in it. Whole removing signature field in a 
        /// document without DocMDP permissions may lead to unrevertable changes 
        /// in such documents.
        /// set the <paramref name="removeField"/> flag to false, - thus,
        /// only signature will be removed.
        /// <para>
        /// See DocMDP Permissions section of ISO 32000-1 for more details.
        /// </para>
        /// </param>
        public void RemoveSignature(SignatureName signName, bool removeField)
        {
            if (removeField)
            {
                RemoveSignature(signName);
            }
            else
            {
                AssertSignatureName(signName);
                // Clearing removes the signature but keeps the field in the form.
                signName.GetSignatureField().Clear();
            }

            // Once no active signature remains, the form is switched back to a standard form.
            if (GetSignatureNames(true).Count == 0)
                this.Document.Form.SetFormType(FormType.Standard);
        }

        /// <summary>
        /// Removes all digital signatures in the document.
        /// </summary>
        public void RemoveSignatures()
        {
            AssertDocument();
            foreach (var name in GetSignatureNames(true))
            {
                // Each active signature field is deleted entirely, not just cleared.
                RemoveSignatureCore(name);
            }
        }

        /// <summary>
        /// Verifies digital signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        [Obsolete("The method is deprecated and will be deleted in 25.1 version. Use VerifySignature method instead.")]
        public bool VerifySigned(string signName)
        {
            return VerifySignature(signName);
        }

        /// <summary>
        /// Gets signer name in specified signature field.
        /// </summary>
        [Obsolete("Use GetSignerName(SignatureName) instead.")]
        public string GetSignerName(string signName)
        {
            AssertSignatureName(signName);
            return (Document.Form[signName] as SignatureField).Signature.Authority;
        }

        public string GetSignerName(SignatureName signName)
        {
            AssertSignatureName(signName);
            return signName.GetSignature().Authority;
        }

        /// <summary>
        /// Gets date at which the document had been signed.
        /// </summary>
        [Obsolete("Use GetDateTime(SignatureName) instead.")]
        public DateTime GetDateTime(string signName)
        {
            AssertSignatureName(signName);
            return (Document.Form[signName] as SignatureField).Signature.Date;
        }

        public DateTime GetDateTime(SignatureName signName)
        {
            AssertSignatureName(signName);
            return signName.GetSignature().Date;
        }

        /// <summary>
        /// Gets reason for signing in selected signature field.
        /// </summary>
        [Obsolete("Use GetReason(SignatureName) instead.")]
        public string GetReason(string signName)
        {
            AssertSignatureName(signName);
            return (Document.Form[signName] as SignatureField).Signature.Reason;
        }

        public string GetReason(SignatureName signName)
        {
            AssertSignatureName(signName);
            return signName.GetSignature().Reason;
        }

        /// <summary>
        /// Gets location at which the document had been signed.
        /// </summary>
        [Obsolete("Use GetLocation(SignatureName) instead.")]
        public string GetLocation(string signName)
        {
            AssertSignatureName(signName);
            return (Document.Form[signName] as SignatureField).Signature.Location;
        }

        public string GetLocation(SignatureName signName)
        {
            AssertSignatureName(signName);
            return signName.GetSignature().Location;
        }

        /// <summary>
        /// Gets a string containing contact information.
        /// </summary>
        [Obsolete("Use GetContactInfo(SignatureName) instead.")]
        public string GetContactInfo(string signName)
        {
            AssertSignatureName(signName);
            return (Document.Form[signName] as SignatureField).Signature.ContactInfo;
        }

        public string GetContactInfo(SignatureName signName)
        {
            AssertSignatureName(signName);
            return signName.GetSignature().ContactInfo;
        }

        /// <summary>
        /// Verifying the integrity of a signature.
        /// </summary>
        /// <remarks>
        /// Integrity guarantees that the content of a signed document has not been modified after the signing process. 
        /// It also confirms that the signature itself hasn't been altered or tampered with, 
        /// ensuring that signing of the document was done by the declared signer.
        /// </remarks>
        /// <param name="signName">Signature name.</param>
        [Obsolete("Use VerifySignature(SignatureName) method instead.")]
        public bool VerifySignature(string signName)
        {
            return VerifySignature(signName, new ValidationOptions(), out _);
        }


        public bool VerifySignature(SignatureName signName)
        {
            // Uses default validation options and discards the detailed result.
            return VerifySignature(signName, new ValidationOptions(), out _);
        }


        public bool VerifySignature(SignatureName signName, ValidationOptions options, out ValidationResult validationResult)
        {
            AssertSignatureName(signName);
            return signName.GetSignature().Verify(options, out validationResult);
        }
        

        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate, ValidationOptions options, out ValidationResult validationResult)
        {
            AssertSignatureName(signName);
            return signName.GetSignature().Verify(publicKeyCertificate, options, out validationResult);
        }

        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate)
        {
            return VerifySignature(signName, publicKeyCertificate, new ValidationOptions(), out _);
        }

        /// <summary>
        /// Extracts the first image from signature appearance.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        [Obsolete("Use ExtractImage(SignatureName) method instead.")]
        public Stream ExtractImage(string signName)
        {
            AssertDocument();
            SignatureField signatureField = Document.Form[signName] as SignatureField;
            if (signatureField != null)
            {
                // A name that resolves to an unsigned signature field and a name that does not
                // resolve to a signature field throw different messages.
                if (signatureField.Signature != null)
                    return signatureField.ExtractImage();
                throw new System.ArgumentException(string.Format(StringDecoder.Decode(-1297137583), signName));
            }
            throw new System.ArgumentException(string.Format(StringDecoder.Decode(-1297137513), signName));
        }

        public Stream ExtractImage(SignatureName signName)
        {
            AssertDocument();
            AssertSignatureName(signName);
            return signName.GetSignatureField().ExtractImage();
        }
        
        

        /// <summary>
        /// Extracts certificate from signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        [Obsolete("Use ExtractCertificate(SignatureName) method instead.")]
        public Stream ExtractCertificate(string signName)
        {
            AssertDocument();
            SignatureField signatureField = Document.Form[signName] as SignatureField;
            if (signatureField != null)
            {
                if (signatureField.Signature != null)
                    return signatureField.ExtractCertificate();
                throw new System.ArgumentException(string.Format(StringDecoder.Decode(-1297137583), signName));
            }
            throw new System.ArgumentException(string.Format(StringDecoder.Decode(-1297137513), signName));
        }

        public Stream ExtractCertificate(SignatureName signName)
        {
            AssertDocument();
            AssertSignatureName(signName);
            return signName.GetSignatureField().ExtractCertificate();
        }

        public bool TryExtractCertificate(SignatureName signName, out X509Certificate2 certificate)
        {
            AssertDocument();
            AssertSignatureName(signName);
            // For a valid, signed name this returns false instead of throwing when no certificate
            // can be extracted. An invalid or unsigned name still throws.
            certificate = signName.GetSignatureField().ExtractCertificateObject();
            return certificate != null;
        }

        public bool TryExtractCertificate(SignatureName signName, out Stream stream)
        {
            AssertDocument();
            AssertSignatureName(signName);
            stream = signName.GetSignatureField().ExtractCertificate();
            return stream != null;
        }

        /// <summary>
        /// Saves document into specified file from BindPdf.
        /// </summary>
        [Obsolete("Please, use Save method with parameter.")]
        public void Save()
        {
            // An output path exists only when one of the deprecated constructors received one.
            if (_outputFile == null)
            {
                throw new PdfException(StringDecoder.Decode(-1297137113));
            }
            this.Save(this._outputFile);
        }

        /// <summary>
        /// Sets full path to certificate (*.pfx) file and its password. Please use pfx-file!
        /// </summary>
        /// <param name="pfx">Path to certificate (*.pfx) file.</param>
        /// <param name="pass">Certificate password.</param>
        public void SetCertificate(string pfx, string pass)
        {
            pfxPath = pfx;
            pfxPass = pass;
        }

        /// <summary>
        /// Sets signature appearance with a Stream object.
        /// </summary>
        public Stream SignatureAppearanceStream
        {
            get { return _signatureAppearanceStream; }
            set
            {
                _signatureAppearanceStream = value;
                // Setting a stream clears the appearance path. Setting null leaves the path as it
                // was.
                if (value != null)
                    _signatureAppearance = null;
            }
        }

        #region Override Methods

        /// <summary>
        /// Release all resources used by this object.
        /// </summary>
        public override void Close()
        {
            base.Close();
            _outputFile = null;
            _signatureAppearance = null;
            _signatureAppearanceStream = null;
            _signature = null;
            _signaturePage = 0;
            _signatureFieldName = null;
            _isSignatureVisible = false;
            _signatureVisibleRect = null;
            pfxPath = null;
            pfxPass = null;
            // Resetting fileLen to 0 means CoversWholeDocument cannot report full coverage until a
            // document is bound again.
            fileLen = 0;
        }

        #endregion Override methods
    }
}
