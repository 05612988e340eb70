using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DraneZo;
using DraneZo.Forms;
using DraneZo.Annotations;
using DraneZo.Security;
using DraneZo.Text;
using System.Security.Cryptography.X509Certificates;
using DraneZo.Drawing;

namespace DraneZo.Facades
{
    /// <summary>
    /// This class allows to sign PDF files with supported certificates and verify existing PDF signatures
    /// </summary>
    public sealed partial class PdfFileSignature : SaveableFacade
    {
        private string output;

        private string imgPath;

        private Stream imgStream;

        private Signature sig = null;

        private int page;

        private string sigName;

        /// <summary>
        /// Flag to indicate singnature is Invisible if false
        /// </summary>
        private bool impl;

        private Rectangle annotRect;

        ///<summary>
        /// Path to PKCS#12 certificate store to sign document
        ///</summary>
        private string pfxFile;

        ///<summary>
        /// Password to access certificate store with PKCS#12 certificates
        ///</summary>
        private string password;

        /// <summary>
        /// Field is used to store size of the original file before the signature is added.
        /// </summary>
        private int sizeOfOriginalFile;

        /// <summary>
        /// Constructor to initialize PDFFileSignature object
        /// </summary>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(string inputFile, string outputFile)
        {
            BindPdf(inputFile);
            this.output = outputFile;
        }

        /// <summary>
        /// Constructor to initialize PDFFileSignature object
        /// </summary>
        /// <param name="document">Document object.</param>
        public PdfFileSignature(Document document) : base(document)
        {
            // The size is recorded only when the original stream exists and is readable; otherwise
            // it stays 0.
            if (document.rawDocument != null && document.rawDocument.GetOriginalStream() != null && document.rawDocument.GetOriginalStream().CanRead)
            {
                sizeOfOriginalFile = (int)document.rawDocument.GetOriginalStream().Length;
            }
        }

        /// <summary>
        /// Constructor to initialize PDFFileSignature object
        /// </summary>
        /// <param name="document">Document object.</param>
        /// <param name="outputFile">The path to output document.</param>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(Document document, string outputFile) : this(document)
        {
            this.output = outputFile;
        }

        private void EnsureSignatureNameIsValid(SignatureName signatureName)
        {
            // Throws ArgumentException when the name has no field, or when the field holds no
            // signature.
            AssertDocument();
            if (signatureName.GetSignatureField() == null)
            {
                throw new ArgumentException(string.Format("The signature '{0}' not exist.", signatureName.FullName));
            }

            if (signatureName.GetSignature() == null)
            {
                throw new ArgumentException(string.Format("The signature '{0}' is not SignatureField.", signatureName));
            }
        }

        /// <summary>
        /// Only SystemException-derived failures become a false result with the exception returned;
        /// anything else propagates.
        /// </summary>
        private bool TryEnsureSignatureNameIsValid(SignatureName signatureName, out SystemException exception)
        {
            exception = null;
            try
            {
                EnsureSignatureNameIsValid(signatureName);
                return true;
            }
            catch (SystemException ex)
            {
                exception = ex;
                return false;
            }
        }

        /// <summary>
        /// Passes only for an existing SignatureField that already holds a signature.
        /// </summary>
        private void EnsureSignatureNameIsValid(string signName)
        {
            AssertDocument();
            if (!(Document.Form[signName] is SignatureField))
                throw new ArgumentException(string.Format("The signature '{0}' not exist.", signName));

            if ((Document.Form[signName] as SignatureField).Signature == null)
                throw new ArgumentException(string.Format("The signature '{0}' not exist.", signName));
        }

        /// <summary>
        /// Passes only for an existing SignatureField that holds no signature yet.
        /// </summary>
        private void EnsureFreeSignatureNameIsValid(string signName)
        {
            AssertDocument();
            if (!(Document.Form[signName] is SignatureField))
                throw new ArgumentException(string.Format("The signature '{0}' exist.", signName));

            if ((Document.Form[signName] as SignatureField).Signature != null)
                throw new ArgumentException(string.Format("The signature '{0}' exist.", signName));
        }

        /// <summary>
        /// Checks if document has documentation signature.
        /// If ture then only documentation signature could be added.
        /// </summary>
        private void EnsureCorrectSignatureType(Signature digitalSig)
        {
            // Only one signature can be pending per save. A second Sign call before Save throws.
            if (sig != null)
                throw new PdfException("Only one signature is allowed to performe this operation.");
            // This is the same check IsCertified reports; a certified document refuses further
            // signing through this facade.
            if (Document.HasMandatoryFields())
                throw new PdfException("There are documentation signature(s) in file. Only documentation signature could be added.");

            // PKCS1 and PKCS7 are rejected only when this value is exactly 2.0. Every other
            // Signature type passes.
            if (Document.rawDocument.OptLengthCurrentDocument() != 2.0)
                return;

            if (digitalSig is PKCS1 || digitalSig is PKCS7)
            {
                throw new DeprecatedFeatureException("This version of content does not support PKCS#1 and PKCS#7 encoded signatures. Please use detached or CMS signature.");
            }
        }

        private string FindUnusedFieldName()
        {
            return FindUnusedFieldName(Document);
        }

        internal static string FindUnusedFieldName(Document document)
        {
            int i = 1;

            string result;
            do
            {
                // The counter starts at 1, so with Signature1 and Signature2 taken this returns
                // Signature3. Names are checked against the given document only.
                result = string.Format("Signature{0}", i);
                i++;
            } while (document.Form.GetField(result) != null);

            return result;
        }

        internal static SignatureField CreateSignatureField(Page page, bool impl, Rectangle annotRect)
        {
            Rectangle rect;
            if (!impl)
            {
                // An invisible signature still gets a field, with a trivial rectangle.
                rect = Rectangle.Trivial;
            }
            else if (annotRect == null)
            {
                // A visible signature with no rectangle gets a 100 by 100 box whose corner is at
                // (10, 10).
                rect = new Rectangle(10, 10, 110, 110, isDenormalized: true);
            }
            else
            {
                rect = annotRect;
            }

            return new SignatureField(page, rect);
        }

        /// <summary>
        /// Returns path to the signature appearance image.
        /// </summary>
        public string SignatureAppearance
        {
            get
            {
                return this.imgPath;
            }
            set
            {
                // Setting a path clears any stream, keeping the two image sources exclusive.
                // Setting null clears neither.
                this.imgPath = value;
                if (value != null)
                {
                    this.imgStream = null;
                }
            }
        }

        /// <summary>
        /// Checks if LTV enabled.
        /// </summary>
        public bool IsLtvEnabled
        {
            get
            {
                // LTV counts as enabled only if the catalog has a DSS dictionary with at least one
                // key. An empty DSS returns false.
                NamedValueMap2 dssDictionary = Document.GetCatalogValue("DSS") as NamedValueMap2;
                if (dssDictionary == null)
                {
                    return false;
                }

                return dssDictionary.Keys().Count > 0;
            }
        }

        #region BindPdf

        public override void BindPdf(string inputFile)
        {
            // The size is taken before binding and cast to int; CoversWholeDocument compares
            // ByteRange ends against it.
            this.sizeOfOriginalFile = (int)new FileInfo(inputFile).Length;
            base.BindPdf(inputFile);
        }

        public override void BindPdf(Stream inputStream)
        {
            // Reading Length requires a seekable stream; a non-seekable one throws here before
            // anything is bound.
            this.sizeOfOriginalFile = (int)inputStream.Length;
            base.BindPdf(inputStream);
        }
        #endregion

        private void UpdateAppearanceGenerator()
        {
            // When no active signature names remain, appearance generation mode is set back to 0.
            if (GetSignatureNames(true).Count == 0)
            {
                Document.Form.SetAppearanceGenerationMode(0);
            }

            // The finally block always closes the safe scope, even if pruning throws.
            DraneZo.Document.BeginSafeScope();
            try
            {
                var pruner = new ObjectPruner();
                pruner.Prune(Document);
            }
            finally
            {
                DraneZo.Document.EndSafeScope();
            }
        }

        /// <summary>
        /// Save PDF file after signing
        /// </summary>
        /// <param name="outputFile">Output file path</param>
        public override void Save(string outputFile)
        {
            AssertDocument();
            
            // FileMode.Create truncates an existing file and opens it for reading and writing,
            // which SaveInternal needs to read the output back.
            using var stream = new FileStream(outputFile, FileMode.Create);
            Save(stream);
        }

        /// <summary>
        /// Save PDF file after signing
        /// </summary>
        /// <param name="outputStream">Output file stream</param>
        public override void Save(Stream outputStream)
        {
            AssertDocument();

            // Only a non-empty value from the standard security handler is used to reopen the
            // copies; otherwise they open without a password.
            string password = null;
            if (this.Document.rawDocument.GetActualEncryptionDictionary() != null)
            {
                if (Document.rawDocument.GetActualEncryptionDictionary().GetStandardSecurityHandler() != null 
                    && !string.IsNullOrEmpty(Document.rawDocument.GetActualEncryptionDictionary().GetStandardSecurityHandler().GetEmptyPassword()))
                {
                    password = Document.rawDocument.GetActualEncryptionDictionary().GetStandardSecurityHandler().GetEmptyPassword();
                }
            }

            // With a pending signature the output is built from the original stream, not from the
            // in-memory Document. Apart from permission flags and the encryption context, changes
            // made through Document do not reach the signed file.
            this.SaveInternal(Document.rawDocument.GetOriginalStream(), outputStream, password);
        }

        private Stream OriginalCopy(Stream source, string password, ContextEntry encryptionSettings)
        {
            Document clone;
            if (password != null)
            {
                clone = new Document(source, password, false);
            }
            else
            {
                clone = new Document(source);
            }

            if (encryptionSettings != null)
            {
                ((IContextStore)clone).SetContext(encryptionSettings);
            }

            // The source is returned unchanged when it already holds a signed field, so bytes
            // covered by existing signature byte ranges are not rewritten. It is also returned
            // unchanged when the range count equals its maximum index; otherwise it is re-saved
            // once into memory with IsXrefGapsAllowed off.
            QirHashSet xrefTableEntries = clone.rawDocument.GetActualEncryptionDictionary().GetStandardSecurityHandler().GetCursor().GetRange();
            if (clone.HasSignedSignatureField() || xrefTableEntries.Count == xrefTableEntries.GetMaxIndex())
            {
                return source;
            }

            Stream s = new MemoryStream();
            clone.IsXrefGapsAllowed = false;
            clone.Save(s);

            return s;
        }

        private void SaveInternal(Stream redactedStream, Stream outputStream, string password)
        {
            try
            {
            if (this.sig != null)
            {
                var encryptionSettings = ((IContextStore)this.Document).GetContext();

                // The encryption context comes from the bound Document and is applied both to this
                // copy and to the clone reopened below.
                redactedStream = this.OriginalCopy(redactedStream, password, encryptionSettings);

                // The clone is read back from outputStream, so that stream must be readable as
                // well as writable. The rewind happens only when it can seek.
                CommonHelpers.CopyStream(redactedStream, outputStream);
                if (outputStream.CanSeek)
                {
                    outputStream.Seek(0, SeekOrigin.Begin);
                }

                Document clone;
                if (password != null)
                {
                    clone = new Document(outputStream, password, false);
                }
                else
                {
                    clone = new Document(outputStream);
                }

                // Permission flags are copied from the bound Document because the clone is opened
                // fresh from bytes.
                clone.SetAllowedPermissionsFlags(Document.GetAllowedPermissionsFlags());
                if (encryptionSettings != null)
                {
                    ((IContextStore)clone).SetContext(encryptionSettings);
                }

                // Every AcroForm node is reset with false before signing. The cursor is fetched
                // again on each pass, and the node count is re-read in the loop condition.
                for (var i = 0; i < clone.rawDocument.GetAcroFrom().GetCursor().GetNodes().Length; i++)
                {
                    IDocumentCursor fieldCollection = clone.rawDocument.GetAcroFrom().GetCursor();
                    RecordHeader6 fieldName = fieldCollection.GetNodes()[i];
                    IChannelState fieldInterface = fieldCollection.Slice(fieldName);
                    fieldCollection.ResetField(fieldInterface, false);
                }

                // The file path wins over the stream. The setters already clear the other one when
                // a non-null value is set.
                if (imgPath != null)
                {
                    this.sig.signStream = new FileStream(imgPath, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                else if (imgStream != null)
                {
                    // The stream is rewound so that a second save still reads the image from its
                    // start.
                    if (imgStream.CanSeek)
                    {
                        imgStream.Seek(0, SeekOrigin.Begin);
                    }

                    this.sig.signStream = imgStream;
                }

                try
                {
                    // A name that resolves to a SignatureField in the clone selects that field.
                    // Otherwise a new field is added on the page, under that name if one was
                    // given.
                    SignatureField sigFieldToSign = sigName != null ? clone.Form[sigName] as SignatureField : null;
                    if (sigFieldToSign != null)
                    {
                        // An invisible signature gets a trivial rectangle. A visible one takes
                        // annotRect when set; otherwise the field keeps its own rectangle.
                        if (!impl)
                        {
                            sigFieldToSign.Rect = Rectangle.Trivial;
                        }
                        else if (annotRect != null)
                        {
                            sigFieldToSign.Rect = annotRect;
                        }

                        sigFieldToSign.Sign(sig);
                    }
                    else
                    {
                        var signatureField = CreateSignatureField(clone.Pages[this.page], this.impl, this.annotRect);
                        // Without a given name, returns the first free name in the sequence
                        // Signature1, Signature2 and so on.
                        var newSigName = sigName ?? FindUnusedFieldName();
                        signatureField.PartialName = newSigName;
                        clone.Form.Add(signatureField, this.page);
                        clone.rawDocument.SetNeedAppearances(false);

                        // The new field is written with a plain Save before signing, so Sign runs on a
                        // document that already contains it.
                        clone.Save();

                        // Sign is called on the field looked up again by name after the save, not on
                        // the instance that was added.
                        signatureField = (clone.Form[newSigName] as SignatureField);
                        signatureField.Sign(sig);
                    }
                }
                finally
                {
                    // The image file opened above is closed even when signing throws.
                    if (imgPath != null && sig.signStream != null)
                    {
                        sig.signStream.Dispose();
                    }
                }
            }
            else
            {
                Document.Save(outputStream);
            }
            }
            finally
            {
            // When the image came from SignatureAppearanceStream, this disposes the caller's
            // stream too, so it cannot be reused for another save.
            if (sig != null && sig.signStream != null)
            {
                //Close input stream
                sig.signStream.Dispose();
            }

            // Clearing the pending signature lets a later Save without Sign write the document as
            // is. It also lets EnsureCorrectSignatureType accept a new Sign call, also when signing
            // throws.
            sig = null;
            }
        }

        /// <summary>
        /// Digitally Sign PDF document after verificaion
        /// </summary>
        /// <param name="page">Page starts from 1</param>
        /// <param name="SigReason">Específies a signature cause to display</param>
        /// <param name="SigContact">Signatory GUI</param>
        /// <param name="SigLocation">Sets a signature location to display</param>
        /// <param name="visible">If the signature has apparence or not</param>
        /// <param name="annotRect">Coordinationates of apparence of signature</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation,
            bool visible, System.Drawing.Rectangle annotRect)
        {
            // The certificate must be set first with SetCertificate. The PKCS1 built here is
            // itself rejected when EnsureCorrectSignatureType sees the 2.0 value.
            if (this.pfxFile == null)
                throw new PdfException("Please set PKCS#12 certificate first.");
            else
                Sign(page, SigReason, SigContact, SigLocation,
                    visible, annotRect, new PKCS1(this.pfxFile, this.password));

        }

        /// <summary>
        /// Digitally Sign PDF document after verificaion
        /// </summary>
        /// <param name="page">Page starts from 1</param>
        /// <param name="SigReason">Specifies a signature cause to display</param>
        /// <param name="SigContact">Signatory GUI</param>
        /// <param name="SigLocation">Sets a signature location to display</param>
        /// <param name="visible">If the signature has apparence or not</param>
        /// <param name="annotRect">Coordinationates of apparence of signature</param>
        /// <param name="sig">Signature object. It can be Pkcs7, PKCS1 or Pkcs7Detached</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation,
            bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            EnsureCorrectSignatureType(sig);

            this.page = page;
            this.sigName = null;
            this.sig = sig;
            this.sig.Reason = SigReason;
            this.sig.ContactInfo = SigContact;
            this.sig.Location = SigLocation;
            this.impl = visible;
            // System.Drawing.Rectangle has a top-left origin, so Bottom is Y + Height. For X=100,
            // Y=200, Width=150, Height=50 this gives corners (100, 250) and (250, 200): x runs 100
            // to 250 and the y values come out as Bottom first, then Y.
            this.annotRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Digitally certify a PDF document
        /// </summary>
        /// <param name="page">Page to place the signature</param>
        /// <param name="visible">If the signature has appearance or not</param>
        /// <param name="annotRect">Coordinates of appearance of signature</param>
        /// <param name="sig">PKCS#7 object with DocMDP permissions</param>
        public void Sign(int page, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            // The signature's own Reason, ContactInfo and Location are passed back in, so they
            // keep their current values.
            this.Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        /// <summary>
        /// Digitally Sign PDF document after verificaion
        /// </summary>
        /// <param name="SigName">Signature name in acroform</param>
        /// <param name="SigReason">Specifies a signature cause to display</param>
        /// <param name="SigContact">Signatory GUI</param>
        /// <param name="SigLocation">Sets a signature location to display</param>
        /// <param name="sig">Signature object. It can be Pkcs7, PKCS1 or Pkcs7Detached</param>
        public void Sign(string SigName, string SigReason, string SigContact, string SigLocation, Signature sig)
        {
            EnsureCorrectSignatureType(sig);
            // The named field must already exist as a SignatureField with no signature. The same
            // exception type is thrown for both failures.
            EnsureFreeSignatureNameIsValid(SigName);

            this.sigName = SigName;
            this.sig = sig;
            this.sig.Reason = SigReason;
            this.sig.ContactInfo = SigContact;
            this.sig.Location = SigLocation;
            // This path always marks the signature visible and clears annotRect, so SaveInternal
            // keeps the field's own rectangle.
            this.impl = true;
            this.annotRect = null;
        }

        /// <summary>
        /// Digitally Sign PDF document after verificaion
        /// </summary>
        /// <param name="page">Page starts from 1</param>
        /// <param name="SigName">Signature name in acroform</param>
        /// <param name="SigReason">Specifies a signature cause to display</param>
        /// <param name="SigContact">Signatory GUI</param>
        /// <param name="SigLocation">Sets a signature location to display</param>
        /// <param name="visible">If the signature has apparence or not</param>
        /// <param name="annotRect">Coordinationates of apparence of signature</param>
        /// <param name="sig">Signature object. It can be Pkcs7, PKCS1 or Pkcs7Detached</param>
        public void Sign(int page, string SigName, string SigReason, string SigContact, string SigLocation,
            bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            EnsureCorrectSignatureType(sig);
            this.page = page;
            this.sig = sig;
            this.sigName = SigName;
            this.sig.Reason = SigReason;
            this.sig.ContactInfo = SigContact;
            this.sig.Location = SigLocation;
            this.impl = visible;
            // Same conversion as the other visible Sign overload: for X=100, Y=200, Width=150,
            // Height=50 the corners are (100, 250) and (250, 200).
            this.annotRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width, annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Digitally Sign PDF document after verificaion
        /// </summary>
        /// <param name="SigName">Signature name in acroform</param>
        /// <param name="sig">Signature object. It can be Pkcs7, PKCS1 or Pkcs7Detached</param>
        public void Sign(string SigName, Signature sig)
        {
            this.Sign(SigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// Checks if document has been certified
        /// </summary>
        public bool IsCertified
        {
            get
            {
                AssertDocument();
                return Document.HasMandatoryFields();
            }
        }

        /// <summary>
        /// Retrieves document DocMDP settings
        /// </summary>
        /// <returns>DocMDPAccessPermissions object which correspond to access permissions settings</returns>
        public DocMDPAccessPermissions GetAccessPermissions()
        {
            AssertDocument();
            SignatureField signatureField = null;
            // Every signature field is scanned. The first reference matching LayoutKeys.FirstKey
            // that holds a DocMdpSignature decides the result; with none found this throws.
            foreach (WidgetAnnotation widget in Document.Form)
            {
                SignatureField sf = widget as SignatureField;
                if (sf == null)
                {
                    continue;
                }

                signatureField = sf;
                if (signatureField.Signature != null && signatureField.Signature.GetCertificates() != null)
                {
                    foreach (SignatureDictionary reference in signatureField.Signature.GetCertificates())
                    {
                        if (reference.GetContents().ToString() == LayoutKeys.FirstKey)
                        {
                            DocMdpSignature parms = reference.GetReference() as DocMdpSignature;
                            if (parms != null)
                            {
                                return (DocMDPAccessPermissions)parms.GetPermissions().ToInt32();
                            }
                        }
                    }
                }
            }

            throw new PdfException("Document is not certified.");
        }

        /// <summary>
        /// Digitally certify a PDF document
        /// </summary>
        /// <param name="page">Page to place the signature</param>
        /// <param name="SigReason">Specifies a signature cause to display</param>
        /// <param name="SigContact">Signatory GUI</param>
        /// <param name="SigLocation">Sets a signature location to display</param>
        /// <param name="visible">If the signature has appearance or not</param>
        /// <param name="annotRect">Coordinates of appearance of signature</param>
        /// <param name="docMdpSignature">DocMDP signature</param>
        public void Certify(int page, string SigReason, string SigContact, string SigLocation,
            bool visible, System.Drawing.Rectangle annotRect, DocMDPSignature docMdpSignature)
        {
            Signature signature = docMdpSignature.GetSignature();
            signature.Reason = SigReason;
            signature.ContactInfo = SigContact;
            signature.Location = SigLocation;
            this.Sign(page, signature.Reason, signature.ContactInfo, signature.Location, visible, annotRect, signature);
        }

        /// <summary>
        /// Digitally certify a PDF document
        /// </summary>
        /// <param name="sigName">Signature name in acroform</param>
        /// <param name="docMdpSignature">Signature object. It can be Pkcs7, PKCS1 or Pkcs7Detached</param>
        public void Certify(string sigName, DocMDPSignature docMdpSignature)
        {
            Signature signature = docMdpSignature.GetSignature();
            this.Sign(sigName, signature.Reason, signature.ContactInfo, signature.Location, signature);
        }

        /// <summary>
        /// Obtain list of signature names in PDF
        /// </summary>
        /// <param name="onlyActive"></param>
        /// <returns>List contains signature names in PDF</returns>
        [Obsolete("The method can produce the same signature names, which cannot be distinguished during verification. Use GetSignatureNames(bool onlyActive) instead.")]
        public IList<string> GetSignNames(bool onlyActive = true)
        {
            AssertDocument();
            List<string> names = new List<string>();
            foreach (SignatureName sigName in GetSignatureNames(onlyActive))
            {
                names.Add(sigName.Name);
            }

            return names;
        }

        /// <summary>
        /// Obtain list of un-signed signature names in PDF because it's not possible have two fields with 
        /// same name(on different pages) in PDF
        /// </summary>
        /// <returns>List contains UnSigned signature names in PDF</returns>
        [Obsolete("Use GetBlankSignatureNames() instead.")]
        public IList<string> GetBlankSignNames()
        {
            List<string> names = new List<string>();
            foreach (SignatureName sigName in GetBlankSignatureNames())
            {
                names.Add(sigName.Name);
            }

            return names;
        }

        /// <summary>
        /// Check whether PDF file has signature field or not
        /// </summary>
        /// <returns>True if PDF contain signature otherwise False</returns>
        [Obsolete("ContainsSignature should be used instead of IsContainSignature.")]
        public bool IsContainSignature()
        {
            return this.ContainsSignature();
        }

        /// <summary>
        /// Check whether PDF file has signature field or not
        /// </summary>
        /// <returns>True if PDF contain signature otherwise False</returns>
        public bool ContainsSignature()
        {
            // Uses the default onlyActive = true, so only names returned by
            // GetSignatureNames(true) count.
            return GetSignNames().Count > 0;
        }

        /// <summary>
        /// Check whether PDF file contains usage rights
        /// </summary>
        /// <returns>True if PDF contains usage rights otherwise False</returns>
        public bool ContainsUsageRights()
        {
            SignatureField signatureField = null;
            foreach (WidgetAnnotation widget in Document.Form)
            {
                SignatureField sf = widget as SignatureField;
                if (sf == null)
                {
                    continue;
                }

                signatureField = sf;
                if (signatureField.Signature != null && signatureField.Signature.GetCertificates() != null)
                {
                    foreach (SignatureDictionary reference in signatureField.Signature.GetCertificates())
                    {
                        // Usage rights are found either as a /UR3 reference in a signature or as a
                        // /UR3 entry in the AcroForm extensions.
                        if (reference.GetContents().ToString() == "/UR3")
                        {
                            return true;
                        }
                    }
                }
            }

            if (this.Document.rawDocument.GetAcroFrom().GetExtensions() != null)
            {
                foreach (KeyValuePair<string, IStreamObject> kvp in this.Document.rawDocument.GetAcroFrom().GetExtensions())
                {
                    if (kvp.Key == "/UR3")
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Check whether signed area covers whole PDF or not
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>True means signed area is whole document. False means signed area is less than whole document.</returns>
        [Obsolete("CoversWholeDocument should be used instead of IsCoversWholeDocument.")]
        public bool IsCoversWholeDocument(string signName)
        {
            return CoversWholeDocument(signName);
        }

        /// <summary>
        /// Check whether signed area covers whole PDF or not
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>True means signed area is whole document. False means signed area is less than whole document.</returns>
        [Obsolete("CoversWholeDocument(SignatureName) should be used instead.")]
        public bool CoversWholeDocument(string signName)
        {
            AssertDocument();
            EnsureSignatureNameIsValid(signName);

            SignatureField sigAnnot = Document.Form[signName] as SignatureField;
            return CoversWholeDocument(new SignatureName(sigAnnot));
        }

        /// <summary>
        /// Check whether signed area covers whole PDF or not
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>True means signed area is whole document. False means signed area is less than whole document.</returns>
        public bool CoversWholeDocument(SignatureName signName)
        {
            AssertDocument();
            EnsureSignatureNameIsValid(signName);

            // ByteRange holds [offset1, length1, offset2, length2]. For [0, 840, 960, 240] the
            // covered part ends at 960 + 240 = 1200, so it covers the whole document only if the
            // file is 1200 bytes long.
            int[] ar = signName.GetSignatureField().Signature.ByteRange;
            int offset = ar[0];
            int lenghtPartOfFile = ar[2] + ar[3];
            // sizeOfOriginalFile stays 0 when the constructor could not read the original stream
            // or took an output path. In that case this comparison fails.
            if (offset == 0 && lenghtPartOfFile == this.sizeOfOriginalFile)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Return revision of the document that covers a given signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>Revision of the document.</returns>
        [Obsolete("GetRevision(SignatureName) should be used instead of GetRevision(string).")]
        public int GetRevision(string signName)
        {
            AssertDocument();
            EnsureSignatureNameIsValid(signName);
            return this.GetRevision(new SignatureName((SignatureField)Document.Form[signName]));
        }

        /// <summary>
        /// Return revision of the document that covers a given signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>Revision of the document.</returns>
        public int GetRevision(SignatureName signName)
        {
            AssertDocument();
            EnsureSignatureNameIsValid(signName);

            // The array is sized to the count of active names, but only entries that have a
            // signature are filled. Unfilled slots stay 0 and sort to the front.
            int[] ar = new int[this.GetTotalRevision()];

            int i = 0;
            foreach (SignatureName name in GetSignatureNames(true))
            {
                if (name.HasSignature)
                {
                    ar[i++] = name.GetSignature().ByteRange[2] + name.GetSignature().ByteRange[3];
                }
            }

            Array.Sort(ar);
            int lenghtPartOfFile = signName.GetSignature().ByteRange[2] + signName.GetSignature().ByteRange[3];
            // For covered ends 1200, 3000 and 5400, a signature ending at 3000 sits at index 1, so
            // it is revision 2. A length missing from the array gives a negative BinarySearch
            // result, which makes the return zero or negative.
            return Array.BinarySearch(ar, lenghtPartOfFile) + 1;
        }

        /// <summary>
        /// Get total number of revisions.
        /// </summary>
        /// <returns>Revision of document according signatures.</returns>
        public int GetTotalRevision()
        {
            AssertDocument();
            return GetSignatureNames(true).Count;
        }

        private void RemoveSignatureInternal(SignatureName signName)
        {
            EnsureSignatureNameIsValid(signName);
            this.Document.Form.Delete(signName.FullName);
            // Clearing the field on the name makes later calls with the same SignatureName fail
            // validation.
            signName.SetSignatureField(null);
        }

        /// <summary>
        /// Remove Signature
        /// </summary>
        /// <param name="signName">The name of signature to remove</param>
        [Obsolete("Use RemoveSignature(SignatureName) instead.")]
        public void RemoveSignature(string signName)
        {
            AssertDocument();
            SignatureField sf = Document.Form[signName] as SignatureField;
            this.RemoveSignature(new SignatureName(sf));
        }

        /// <summary>
        /// Remove Signature
        /// </summary>
        /// <param name="signName">The name of signature to remove</param>
        public void RemoveSignature(SignatureName signName)
        {
            AssertDocument();
            // Removing a signature is refused on a certified document. The string overload and
            // removeField = true also pass through here.
            if (Document.HasMandatoryFields())
            {
                throw new PdfException("There are documentation signature(s) in file. Only documentation signature could be added.");
            }

            RemoveSignatureInternal(signName);
            UpdateAppearanceGenerator();
        }
        /// <summary>
        /// Remove Signature, with the option to also delete the field itself.
        /// </summary>
        /// <param name="signName">The name of signature to remove.</param>
        /// <param name="removeField">Whether to remove the active field contain signature.</param>
        [Obsolete("Use RemoveSignature(SignatureName, bool) instead.")]
        public void RemoveSignature(string signName, bool removeField)
        {
            SignatureField sf = Document.Form[signName] as SignatureField;
            RemoveSignature(new SignatureName(sf), removeField);
        }

        /// <summary>
        /// Remove Signature, with the option to also delete the field itself.
        /// </summary>
        /// <param name="signName">The name of signature to remove.</param>
        /// <param name="removeField">Whether to remove the active field contain signature.</param>
        public void RemoveSignature(SignatureName signName, bool removeField)
        {
            // With removeField false, the field stays in the form and only its signature is
            // removed.
            if (removeField)
            {
                this.RemoveSignature(signName);
                return;
            }
            
            EnsureSignatureNameIsValid(signName);
            signName.GetSignatureField().Remove_not_structural();
            
            UpdateAppearanceGenerator();
        }

        /// <summary>
        /// Remove all Signatures from PDF
        /// </summary>
        public void RemoveSignatures()
        {
            AssertDocument();
            // The names are taken once before deletion, and each is cleared as it is removed.
            IList<SignatureName> names = GetSignatureNames(true);
            if (names.Count == 0)
            {
                return;
            }
            
            foreach (var signName in names)
            {
                RemoveSignatureInternal(signName);
            }

            UpdateAppearanceGenerator();
        }

        /// <summary>
        /// Verify Signature
        /// </summary>
        /// <param name="signName">The name of signature to verify</param>
        /// <returns>True when valid ,and False for unvalid signature</returns>
        [Obsolete("The method is deprecated and will be deleted in 25.1 version. Use VerifySignature method instead.")]
        public bool VerifySigned(string signName)
        {
            return this.VerifySignature(signName);
        }

        /// <summary>
        /// Get signer name
        /// </summary>
        /// <param name="signName">The signature name</param>
        /// <returns>Returns string contains signer name</returns>
        [Obsolete("Use GetSignerName(SignatureName) instead.")]
        public string GetSignerName(string signName)
        {
            EnsureSignatureNameIsValid(signName);
            return ((SignatureField)Document.Form[signName]).Signature.Authority;
        }
        /// <summary>
        /// Get signer name
        /// </summary>
        /// <param name="signName">The signature name</param>
        /// <returns>Returns string contains signer name</returns>
        public string GetSignerName(SignatureName signName)
        {
            EnsureSignatureNameIsValid(signName);
            return signName.GetSignature().Authority;
        }

        /// <summary>
        /// Get date of signing
        /// </summary>
        /// <param name="signName">The signature name</param>
        /// <returns>Returns DateTime object contains date and time when signe and time when signed</returns>
        [Obsolete("Use GetDateTime(SignatureName) instead.")]
        public DateTime GetDateTime(string signName)
        {
            EnsureSignatureNameIsValid(signName);
            return ((SignatureField)Document.Form[signName]).Signature.Date;
        }


        /// <summary>
        /// Get date of signing
        /// </summary>
        /// <param name="signName">The signature name</param>
        /// <returns>Returns DateTime object contains date and time when signe and time when signed</returns>
        public DateTime GetDateTime(SignatureName signName)
        {
            EnsureSignatureNameIsValid(signName);
            return signName.GetSignature().Date;
        }

        /// <summary>
        /// Get reason of signing
        /// </summary>
        /// <param name="signName">The signature name</param>
        /// <returns>Return string contains reason of signing</returns>
        [Obsolete("Use GetReason(SignatureName) instead.")]
        public string GetReason(string signName)
        {
            EnsureSignatureNameIsValid(signName);
            return ((SignatureField)Document.Form[signName]).Signature.Reason;
        }

        /// <summary>
        /// Get reason of signing
        /// </summary>
        /// <param name="signName">The signature name</param>
        /// <returns>Return string contains reason of signing</returns>
        public string GetReason(SignatureName signName)
        {
            EnsureSignatureNameIsValid(signName);
            return signName.GetSignature().Reason;
        }

        /// <summary>
        /// Get signer Location
        /// </summary>
        /// <param name="signName">The signature name</param>
        /// <returns>Return string contains location of signer</returns>
        [Obsolete("Use GetLocation(SignatureName) instead.")]
        public string GetLocation(string signName)
        {
            EnsureSignatureNameIsValid(signName);
            return ((SignatureField)Document.Form[signName]).Signature.Location;
        }

        /// <summary>
        /// Get signer Location
        /// </summary>
        /// <param name="signName">The signature name</param>
        /// <returns>Return string contains location of signer</returns>
        public string GetLocation(SignatureName signName)
        {
            EnsureSignatureNameIsValid(signName);
            return signName.GetSignature().Location;
        }

        /// <summary>
        /// Get contact info
        /// </summary>
        /// <param name="signName">The signature name</param>
        /// <returns>Return string contains contact info</returns>
        [Obsolete("Use GetContactInfo(SignatureName) instead.")]
        public string GetContactInfo(string signName)
        {
            EnsureSignatureNameIsValid(signName);
            return ((SignatureField)Document.Form[signName]).Signature.ContactInfo;
            
        }

        /// <summary>
        /// Get contact info
        /// </summary>
        /// <param name="signName">The signature name</param>
        /// <returns>Return string contains contact info</returns>
        public string GetContactInfo(SignatureName signName)
        {
            EnsureSignatureNameIsValid(signName);
            return signName.GetSignature().ContactInfo;
        }

        /// <summary>
        /// Verify Signatures in PDF.
        /// </summary>
        [Obsolete("Use VerifySignature(SignatureName) method instead.")]
        public bool VerifySignature(string signName)
        {
            return this.VerifySignature(signName,
                new ValidationOptions(), out _);
        }

        /// <summary>
        /// Verify Signatures in PDF.
        /// </summary>
        public bool VerifySignature(SignatureName signName)
        {
            return this.VerifySignature(signName,
                new ValidationOptions(), out _);
        }

        /// <summary>
        /// Verify Signature
        /// </summary>
        /// <param name="signName">The name of signature to verify</param>
        /// <param name="verificationResult">Verification failure reason. Empty string if operations succeeds</param>
        public bool TryVerifySignature(SignatureName signName, out VerificationResult verificationResult)
        {
            return this.TryVerifySignatureInternal(signName, null,
                new ValidationOptions(), out _, out verificationResult);
        }

        /// <summary>
        /// Verify Signature
        /// </summary>
        /// <param name="signName">The name of signature to verify</param>
        /// <param name="options">Validation options</param>
        /// <param name="validationResult">Validation report, containing all details</param>
        /// <param name="verificationResult">Verification failure reason. Empty string if operations succeeds</param>
        public bool TryVerifySignature(SignatureName signName,
            ValidationOptions options,
            out ValidationResult validationResult,
            out VerificationResult verificationResult)
        {
            return this.TryVerifySignatureInternal(signName, null,
                options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Verify Signature
        /// </summary>
        /// <param name="signName">The name of signature to verify</param>
        /// <param name="publicKeyCertificate">Publick key to use in verification operation</param>
        /// <param name="options">Validation options</param>
        /// <param name="validationResult">Validation report, containing all details</param>
        /// <param name="verificationResult">Verification failure reason. Empty string if operations succeeds</param>
        public bool TryVerifySignature(SignatureName signName,
            X509Certificate2 publicKeyCertificate,
            ValidationOptions options,
            out ValidationResult validationResult,
            out VerificationResult verificationResult)
        {
            return this.TryVerifySignatureInternal(signName, publicKeyCertificate,
                options, out validationResult, out verificationResult);
        }

        /// <summary>
        /// Verify Signature
        /// </summary>
        /// <param name="signName">The name of signature to verify</param>
        /// <param name="publicKeyCertificate">Publick key to use in verification operation</param>
        /// <param name="verificationResult">Verification failure reason. Empty string if operations succeeds</param>
        public bool TryVerifySignature(SignatureName signName,
            X509Certificate2 publicKeyCertificate,
            out VerificationResult verificationResult)
        {
            return this.TryVerifySignatureInternal(signName, publicKeyCertificate,
                new ValidationOptions(), out _, out verificationResult);
        }

        private bool TryVerifySignatureInternal(
            SignatureName signName,
            X509Certificate2 publicKeyCertificate,
            ValidationOptions options,
            out ValidationResult validationResult,
            out VerificationResult verificationResult)
        {
            // An invalid name is reported through verificationResult rather than thrown, with
            // validationResult set to null.
            if (this.TryEnsureSignatureNameIsValid(signName, out var exception) == false)
            {
                validationResult = null;
                verificationResult = VerificationResult.CreateUndefined(string.Empty, exception);
                return false;
            }

            // A supplied certificate is used for verification; otherwise the signature is verified
            // on its own.
            if (publicKeyCertificate != null)
            {
                return signName.GetSignature().TryVerify(publicKeyCertificate, options,
                    out validationResult, out verificationResult);
            }

            return signName.GetSignature().TryVerify(options,
                out validationResult, out verificationResult);
        }

        ///<summary>
        /// Verify Signature
        ///</summary>
        ///<param name="signName">The name of signature to verify</param>
        ///<returns>True when valid ,and False for unvalid signature</returns>
        public bool VerifySignature(
            SignatureName signName,
            ValidationOptions options,
            out ValidationResult validationResult)
        {
            // Unlike TryVerifySignature, an invalid name throws here.
            EnsureSignatureNameIsValid(signName);
            return signName.GetSignature().Verify(options, out validationResult);
        }

        /// <summary>
        /// Verifies signature.
        /// </summary>
        /// <param name="signName">The signature name.</param>
        /// <param name="publicKeyCertificate">Public key certificate.</param>
        /// <param name="validationResult">Results of validation.</param>
        /// <returns>Result of verification..</returns>
        public bool VerifySignature(SignatureName signName,
            X509Certificate2 publicKeyCertificate,
            ValidationOptions options,
            out ValidationResult validationResult)
        {
            EnsureSignatureNameIsValid(signName);
            return signName.GetSignature().Verify(publicKeyCertificate, options, out validationResult);
        }

        /// <summary>
        /// Verifies the signature.
        /// </summary>
        /// <param name="signName">Name of the sign.</param>
        /// <param name="publicKeyCertificate">Public key certificate.</param>
        /// <returns>Result of verification.</returns>
        public bool VerifySignature(
            SignatureName signName,
            X509Certificate2 publicKeyCertificate)
        {
            return this.VerifySignature(signName,
                publicKeyCertificate, new ValidationOptions(), out _);
        }

        /// <summary>
        /// Extract image of signature
        /// </summary>
        /// <param name="signName">The name of signature which the image content in it</param>
        /// <returns>Return the content of a signature image</returns>
        [Obsolete("Use ExtractImage(SignatureName) method instead.")]
        public Stream ExtractImage(string signName)
        {
            AssertDocument();
            SignatureField signField = Document.Form[signName] as SignatureField;
            if (signField != null)
            {
                if (signField.Signature != null)
                    return signField.ExtractImage();
                else
                    throw new ArgumentException(string.Format("The signature '{0}' is not SignatureField.", signName));
            }
            else
                throw new ArgumentException(string.Format("The signature '{0}' not exist.", signName));
        }

        /// <summary>
        /// Extract image of signature
        /// </summary>
        /// <param name="signName">The name of signature which the image content in it</param>
        /// <returns>Return the content of a signature image</returns>
        public Stream ExtractImage(SignatureName signName)
        {
            AssertDocument();
            EnsureSignatureNameIsValid(signName);
            return signName.GetSignatureField().ExtractImage();
        }

        /// <summary>
        /// Extracts the certificate used for signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>Certificate object.</returns>
        [Obsolete("Use ExtractCertificate(SignatureName) method instead.")]
        public Stream ExtractCertificate(string signName)
        {
            AssertDocument();
            SignatureField signField = Document.Form[signName] as SignatureField;
            if (signField != null)
            {
                if (signField.Signature != null)
                    return signField.ExtractCertificate();
                else
                    throw new ArgumentException(string.Format("The signature '{0}' is not SignatureField.", signName));
            }
            else
                throw new ArgumentException(string.Format("The signature '{0}' not exist.", signName));
        }

        /// <summary>
        /// Extracts the certificate used for signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <returns>Certificate stream.</returns>
        public Stream ExtractCertificate(SignatureName signName)
        {
            AssertDocument();
            EnsureSignatureNameIsValid(signName);
            return signName.GetSignatureField().ExtractCertificate();
        }

        /// <summary>
        /// Extracts the certificate used for signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="certificate">Certificate object.</param>
        /// <returns>Certificate object.</returns>
        public bool TryExtractCertificate(SignatureName signName, out X509Certificate2 certificate)
        {
            AssertDocument();
            EnsureSignatureNameIsValid(signName);
            // A missing certificate returns false, but an invalid name still throws.
            certificate = signName.GetSignatureField().ExtractCertificateObject();
            return certificate != null;
        }

        /// <summary>
        /// Extracts the certificate used for signature.
        /// </summary>
        /// <param name="signName">Signature name.</param>
        /// <param name="stream">Certificate stream.</param>
        /// <returns><see langword="true"/> if certificate is found, otherwise - <see langword="false"/>.</returns>
        public bool TryExtractCertificate(SignatureName signName, out Stream stream)
        {
            AssertDocument();
            EnsureSignatureNameIsValid(signName);
            stream = signName.GetSignatureField().ExtractCertificate();
            return stream != null;
        }

        /// <summary>
        /// Save PDF file after signing
        /// </summary>
        [Obsolete("Please, use Save method with parameter.")]
        public void Save()
        {
            // The output path is set only by the obsolete constructors that take one.
            if (this.output == null)
            {
                throw new PdfException("The path to output file is not sets.");
            }
            else
            {
                this.Save(this.output);
            }
        }

        /// <summary>
        /// Initializing object with certificate properties
        /// </summary>
        /// <param name="pfx">Path to certificate</param>
        /// <param name="pass">Password to certificate</param>
        public void SetCertificate(string pfx, string pass)
        {
            this.pfxFile = pfx;
            this.password = pass;
        }

        /// <summary>
        /// Returns stream of the signature appearance image.
        /// </summary>
        public Stream SignatureAppearanceStream
        {
            get
            {
                return this.imgStream;
            }
            set
            {
                // Setting a stream clears any path. Setting null clears neither. The stream is
                // disposed after a signed save.
                this.imgStream = value;
                if (value != null)
                {
                    this.imgPath = null;
                }
            }
        }

        /// <summary>
        /// All signing state is reset, including any pending signature and the recorded file size.
        /// </summary>
        public override void Close()
        {
            base.Close();
            output = null;
            imgPath = null;
            imgStream = null;
            sig = null;
            page = 0;
            sigName = null;
            impl = false;
            annotRect = null;
            pfxFile = null;
            password = null;
            sizeOfOriginalFile = 0;
        }

        private static Rectangle GetRotatedFormSize(Page page, Rectangle formSize)
        {
            Rotation rotation = page.Rotate;
            // A quarter-turned page swaps width and height: a 200 by 100 form becomes a box from
            // (0, 0) to (100, 200).
            if (rotation == Rotation.on90 || rotation == Rotation.on270)
            {
                return new Rectangle(0d, 0d, formSize.Height, formSize.Width, isDenormalized: true);
            }

            return formSize;
        }
    }
}
