using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Numerics;
using System.Security;
using System.Security.Cryptography.X509Certificates;
using DraneZo;
using DraneZo.Security;
using DraneZo.Text;
using DraneZo.Annotations;
using DraneZo.Forms;
using SignatureField = DraneZo.Forms.SignatureField;

namespace DraneZo.Facades
{
    /// <summary>
    /// Class allows operations on PDF signatures
    /// </summary>
    public sealed partial class PdfFileSignature : SaveableFacade
    {
        private string outputFileName;
        private string appearanceFile;
        private Stream appearanceStream;
        private Signature pendingSignature;
        private int pageNumber;
        private string signatureFieldName;
        private bool isVisible;
        private Rectangle signatureRect;
        private string certificateFile;
        private string certificatePassword;
        private int documentLength;

        /// <summary>
        /// Creates an instance of empty PdfFileSignature instance.
        /// </summary>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(string inputFile, string outputFile)
        {
            // This virtual call goes to the BindPdf override, which also records documentLength.
            BindPdf(inputFile);
            this.outputFileName = outputFile;
        }

        /// <summary>
        /// Creates an instance of empty PdfFileSignature instance for document in memory.
        /// </summary>
        public PdfFileSignature(Document document) : base(document)
        {
            // documentLength is recorded only when the document's input stream exists and is
            // readable. Otherwise it stays 0.
            if (document.InnerDocument != null)
            {
                if (document.InnerDocument.GetInputStream() != null)
                {
                    if (document.InnerDocument.GetInputStream().CanRead)
                    {
                        documentLength = (int) document.InnerDocument.GetInputStream().Length;
                    }
                }
            }
        }

        /// <summary>
        /// Creates an instance of empty PdfFileSignature instance.
        /// </summary>
        [Obsolete("Use another constructor for instance initialization.")]
        public PdfFileSignature(Document document, string outputFile) : this(document)
        {
            outputFileName = outputFile;
        }

        /// <summary>
        /// Gets or sets signature interactive form image - image file name. CAN NOT BE USED WITH SIGNATURE APPEARANCE STREAM
        /// </summary>
        public string SignatureAppearance
        {
            get { return appearanceFile; }
            set
            {
                // The image file and the appearance stream exclude each other. Setting one to a
                // non-null value clears the other, while setting null leaves the other in place.
                appearanceFile = value;
                if (value != null)
                    appearanceStream = null;
            }
        }

        /// <summary>
        /// Sets pkcs12 certificate file path and password.
        /// </summary>
        /// <param name="pfx">Path to pkcs12 certificate file (.pfx).</param>
        /// <param name="pass">Certificate password.</param>
        public void SetCertificate(string pfx, string pass)
        {
            certificateFile = pfx;
            certificatePassword = pass;
        }

        /// <summary>
        /// Sets signature interactive form image - the stream object contains the image
        /// </summary>
        public Stream SignatureAppearanceStream
        {
            get { return appearanceStream; }
            set
            {
                // Assigning a stream clears any image file name. This stream is rewound and
                // disposed by the next signed save.
                appearanceStream = value;
                if (value != null)
                    appearanceFile = null;
            }
        }

        /// <summary>
        /// Gets status of long term signatures for current signed PDF.
        /// </summary>
        public bool IsLtvEnabled
        {
            get
            {
                PdfObject cos = null;
                // LTV counts as enabled only when the catalog entry exists and holds at least one
                // item. A missing entry gives false.
                PdfObject elem = Document.GetCatalogValue(StringTable.GetString(-292568479)) as PdfObject;
                cos = elem;
                if (cos != null)
                    return cos.GetItems().Count > 0;
                return false;
            }
        }

        public override void BindPdf(string inputFile)
        {
            // The file length is recorded before binding, so CoversWholeDocument can compare byte
            // ranges against it.
            documentLength = (int) new FileInfo(inputFile).Length;
            base.BindPdf(inputFile);
        }

        /// <summary>
        /// Open an PDF document from stream object
        /// </summary>
        /// <param name="inputStream">The input stream contains the PDF</param>
        public override void BindPdf(Stream inputStream)
        {
            // The stream's full length is recorded, regardless of its current position.
            documentLength = (int) inputStream.Length;
            base.BindPdf(inputStream);
        }

        /// <summary>
        /// Both the field and its signature must be present. RemoveSignatureField detaches the
        /// field from a SignatureName, so a name that has been removed fails this check afterwards.
        /// </summary>
        private void CheckSignature(SignatureName signName)
        {
            AssertDocument();
            if (signName.GetSignatureField() == null)
                throw new ArgumentException(string.Format(StringTable.GetString(-292604580), signName.FullName));
            if (signName.GetSignature() == null)
                throw new ArgumentException(string.Format(StringTable.GetString(-292604542), signName));
        }

        /// <summary>
        /// The name must resolve to a signature field that carries a signature. Callers rely on
        /// this before they cast or use 'as' on Document.Form[signName].
        /// </summary>
        private void CheckSignature(string signName)
        {
            AssertDocument();
            if (!(Document.Form[signName] is SignatureField) ||
                ((SignatureField) Document.Form[signName]).Signature == null)
                throw new ArgumentException(string.Format(StringTable.GetString(-292604488), signName));
        }

        /// <summary>
        /// The name must resolve to a signature field that is still unsigned. A second Sign on the
        /// same field is rejected here.
        /// </summary>
        private void CheckBlankSignature(string signName)
        {
            AssertDocument();
            if (!(Document.Form[signName] is SignatureField) ||
                ((SignatureField) Document.Form[signName]).Signature != null)
                throw new ArgumentException(string.Format(StringTable.GetString(-292604414), signName));
        }

        /// <summary>
        /// Only one signature may wait for the next save, and a certified document cannot be signed
        /// again. Under a PDF version of exactly 2.0, PKCS1 and PKCS7 signature types are rejected.
        /// Callers run this before changing any state, so a rejected call leaves the facade as it
        /// was.
        /// </summary>
        private void CheckCanSign(Signature signature)
        {
            // pendingSignature is cleared only by SaveSigned or Close.
            if (pendingSignature != null)
                throw new PdfException(StringTable.GetString(-292604320));

            if (Document.HasCertification())
                throw new PdfException(StringTable.GetString(-292568182));

            if (Document.InnerDocument.GetVersion() == 2.0d &&
                (signature is PKCS1 || signature is PKCS7))
                throw new DeprecatedFeatureException(StringTable.GetString(-292604209));
        }

        /// <summary>
        /// The signature flags are reset to 0 only when no signed signature remains. The field
        /// cleaner runs inside the upgrade lock, and the lock is released in finally even if
        /// cleaning throws.
        /// </summary>
        private void CleanupAfterRemoval()
        {
            if (GetSignatureNames(true).Count == 0)
                Document.Form.SetSignatureFlags(0);
            DraneZo.Document.BeginUpgradeLock();
            try
            {
                new DocumentFieldCleaner().Clean(Document);
            }
            finally
            {
                DraneZo.Document.EndUpgradeLock();
            }
        }

        /// <summary>
        /// Saves PdfDocument to the file specified.
        /// </summary>
        /// <param name="outputFile">The place to save  PDF document. CAN NOT BE empty (null)</param>
        public override void Save(string outputFile)
        {
            AssertDocument();
            // FileMode.Create overwrites an existing file at outputFile.
            using (FileStream outputStream = new FileStream(outputFile, FileMode.Create))
                Save(outputStream);
        }

        /// <summary>
        /// Saves PdfDocument to the Stream.
        /// </summary>
        /// <param name="outputStream">The place to save  PDF document.</param>
        public override void Save(System.IO.Stream outputStream)
        {
            AssertDocument();
            // The password the bound document was opened with is reused to reopen the copies. An
            // empty password is treated the same as none.
            string passwordToOpen = null;
            if (Document.InnerDocument.GetParser() != null)
            {
                if (Document.InnerDocument.GetParser().GetReader() != null)
                {
                    if (!string.IsNullOrEmpty(Document.InnerDocument.GetParser().GetReader()
                        .GetPassword()))
                    {
                        passwordToOpen = Document.InnerDocument.GetParser().GetReader()
                            .GetPassword();
                    }
                }
            }
            // The bytes the document was bound from are re-read here. Without a pending signature,
            // the in-memory document is saved instead.
            SaveSigned(Document.InnerDocument.GetInputStream(), outputStream, passwordToOpen);
        }

        private Stream PrepareSourceStream(Stream inputStream, string passwordToOpen, ComparisonContext externalCache)
        {
            Document document;
            if (passwordToOpen != null)
                document = new Document(inputStream, passwordToOpen, false);
            else
                document = new Document(inputStream);

            if (externalCache != null)
                ((IStyleContext) document).SetComparisonContext(externalCache);

            ObjectCollection objects = document.InnerDocument.GetParser().GetReader()
                .GetRegistry().GetObjects();

            // A consistent cross-reference table, or one where every registered object was
            // actually read, keeps the original bytes untouched. Bytes already covered by earlier
            // signatures then stay the same in the copy that gets signed.
            if (document.IsXrefConsistent() || objects.Count == objects.GetReadCount())
                return inputStream;

            // Otherwise the file is rewritten in memory with cross-reference gaps disallowed.
            // Signing then continues from this rewritten copy instead of the caller's bytes.
            Stream interStream = new MemoryStream();
            document.IsXrefGapsAllowed = false;
            document.Save(interStream);
            return interStream;
        }

        private void SaveSigned(Stream sourceStream, Stream outputStream, string passwordToOpen)
        {
            try
            {
            if (pendingSignature != null)
            {
                ComparisonContext externalCache = ((IStyleContext) Document).GetComparisonContext();
                sourceStream = PrepareSourceStream(sourceStream, passwordToOpen, externalCache);

                // copying PDF
                StreamUtility.Copy(sourceStream, outputStream);
                if (outputStream.CanSeek)
                    outputStream.Seek(0, SeekOrigin.Begin);
                Document toSignDoc;
                if (passwordToOpen != null)
                    toSignDoc = new Document(outputStream, passwordToOpen, false);
                else
                    toSignDoc = new Document(outputStream);
                // The copy gets the bound document's signing context, so settings made on the
                // facade's document apply to the signature actually written.
                toSignDoc.SetSigningContext(Document.GetSigningContext());

                if (externalCache != null)
                    ((IStyleContext) toSignDoc).SetComparisonContext(externalCache);

                // Every registered element of the freshly opened copy is reset before the
                // signature is added. The registry is fetched again on each pass.
                for (int i = 0; i < toSignDoc.InnerDocument.GetCatalog().GetRegistry()
                    .GetRoles().Length; i++)
                {
                    IElementList elementList = toSignDoc.InnerDocument.GetCatalog().GetRegistry();
                    ContentRole role = elementList.GetRoles()[i];
                    IContentElement element = elementList.GetElement(role);
                    elementList.ResetElement(element, false);
                }

                // Adding signature
                if (appearanceFile != null)
                {
                    // The appearance file is opened read-only with shared read access. It is
                    // disposed after signing.
                    pendingSignature.AppearanceImageStream = new FileStream(appearanceFile, FileMode.Open, FileAccess.Read, FileShare.Read);
                }
                else if (appearanceStream != null)
                {
                    // The caller's stream is rewound so a stream already read, or used in an
                    // earlier save, is read from its start.
                    if (appearanceStream.CanSeek)
                        appearanceStream.Seek(0, SeekOrigin.Begin);
                    pendingSignature.AppearanceImageStream = appearanceStream;
                }

                try
                {
                    // A field name set by either named Sign overload selects an existing field in the
                    // copy. If the name does not resolve to a signature field there, a new field of
                    // that name is added as below.
                    SignatureField sf = signatureFieldName != null ? toSignDoc.Form[signatureFieldName] as SignatureField : null;
                    if (sf != null)
                    {
                        // A hidden signature gets Rectangle.Trivial. A visible one keeps the
                        // field's own rectangle unless Sign supplied a rectangle.
                        if (!isVisible)
                        {
                            sf.Rect = Rectangle.Trivial;
                        }
                        else if (signatureRect != null)
                        {
                            sf.Rect = signatureRect;
                        }
                        sf.Sign(pendingSignature);
                    }
                    else
                    {
                        // A new field is given the field name, or else the first generated name still
                        // free in the bound document. The copy is saved before signing, and the field
                        // is then looked up again by that name so the signature is applied to the
                        // field as stored.
                        SignatureField signature = CreateSignatureField(toSignDoc.Pages[pageNumber], isVisible, signatureRect);
                        string fieldName = signatureFieldName ?? GenerateSignatureName();
                        signature.PartialName = fieldName;
                        toSignDoc.Form.Add(signature, pageNumber);
                        toSignDoc.InnerDocument.SetOptimizeFlag(false);
                        toSignDoc.Save();
                        signature = toSignDoc.Form[fieldName] as SignatureField;
                        signature.Sign(pendingSignature);
                    }
                }
                finally
                {
                    // The appearance file opened above is closed even when signing throws.
                    if (appearanceFile != null && pendingSignature.AppearanceImageStream != null)
                        pendingSignature.AppearanceImageStream.Dispose();
                }
            }
            else
            {
                Document.Save(outputStream);
            }
            }
            finally
            {
            // This runs whether or not signing throws. It disposes whatever stream was
            // attached above, which can be the caller's SignatureAppearanceStream. Clearing
            // pendingSignature lets the next Sign call pass CheckCanSign, so each Sign backs
            // exactly one save.
            if (pendingSignature != null && pendingSignature.AppearanceImageStream != null)
                pendingSignature.AppearanceImageStream.Dispose();
            pendingSignature = null;
            }
        }

        /// <summary>
        /// Tries counter values 1, 2, 3, and so on in the name pattern, and returns the first that
        /// no field of the bound document uses. For example, if the names for 1 and 2 exist, the
        /// name for 3 is returned. Note that num is already incremented when the name is returned.
        /// </summary>
        private string GenerateSignatureName()
        {
            int num = 1;
            for (;;)
            {
                var result = string.Format(StringTable.GetString(-292604137), num);
                num++;
                if (Document.Form.FindField(result) == null)
                    return result;
            }
        }

        /// <summary>
        /// Same naming rule as the instance method, checked against the given document's form.
        /// </summary>
        internal static string GenerateSignatureName(Document document)
        {
            int num = 1;
            for (;;) {
                var result = string.Format (StringTable.GetString(-292604137), num);
                num++;
                if (document.Form.FindField(result) == null) {
                    return result;
                }
            }
        }

        /// <summary>
        /// Hidden fields get Rectangle.Trivial. A visible field with no rectangle defaults to (10,
        /// 10)–(110, 110), a 100×100 box. The page-based Sign overloads always supply a rectangle.
        /// </summary>
        internal static SignatureField CreateSignatureField(Page page, bool visualizable, Rectangle rect)
        {
            Rectangle rectangle;
            if (!visualizable)
                rectangle = Rectangle.Trivial;
            else if (rect == null)
                rectangle = new Rectangle(10, 10, 110, 110, true);
            else
                rectangle = rect;

            return new SignatureField(page, rectangle);
        }

        /// <summary>
        /// For pages rotated 90 or 270 degrees, width and height are swapped and the rectangle is
        /// placed at the origin, so its position is dropped. For example, 200×50 becomes 50×200 at
        /// (0, 0).
        /// </summary>
        private static Rectangle GetRotatedRect(Page page, Rectangle rect)
        {
            Rotation pageRotation = page.Rotate;
            if (pageRotation == Rotation.on90 || pageRotation == Rotation.on270)
            {
                return new Rectangle(0, 0, rect.Height, rect.Width, true);
            }
            return rect;
        }

        #region signature extensions

        /// <summary>
        /// Sign file, now we support only PKCS#1 signature
        /// </summary>
        /// <param name="page">Number of the page were signature field will be added</param>
        /// <param name="SigReason">Signature reason field (for PKCS#1 signature)</param>
        /// <param name="SigContact">Signature contact info field (for PKCS#1 signature)</param>
        /// <param name="SigLocation">Signature  location field (for PKCS#1 signature)</param>
        /// <param name="visible">Should signature be visible?</param>
        /// <param name="annotRect">Position of signature on the page.</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible,
            System.Drawing.Rectangle annotRect)
        {
            // SetCertificate must be called first. The certificate is wrapped as a PKCS1
            // signature.
            if (certificateFile == null)
                throw new PdfException(StringTable.GetString(-292604126));
            Sign(page, SigReason, SigContact, SigLocation, visible, annotRect, new PKCS1(certificateFile, certificatePassword));
        }

        /// <summary>
        /// Sign file
        /// </summary>
        /// <param name="page">Number of the page were signature field will be added</param>
        /// <param name="SigReason">Signature reason field </param>
        /// <param name="SigContact">Signature contact info field </param>
        /// <param name="SigLocation">Signature  location field </param>
        /// <param name="visible">Should signature be visible?</param>
        /// <param name="annotRect">Position of signature on the page.</param>
        public void Sign(int page, string SigReason, string SigContact, string SigLocation, bool visible,
            System.Drawing.Rectangle annotRect, Signature sig)
        {
            CheckCanSign(sig);
            pageNumber = page;
            signatureFieldName = null;
            pendingSignature = sig;
            pendingSignature.Reason = SigReason;
            pendingSignature.ContactInfo = SigContact;
            pendingSignature.Location = SigLocation;

            isVisible = visible;
            // System.Drawing.Rectangle has Bottom = Y + Height, so the fourth argument works out
            // to Y. For example, X=100, Y=50, W=200, H=80 gives (100, 130, 300, 50).
            signatureRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width,
                annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Sign file
        /// </summary>
        /// <param name="page">Number of the page were signature field will be added</param>
        /// <param name="visible">Should signature be visible?</param>
        /// <param name="annotRect">Position of signature on the page.</param>
        /// <param name="sig">Instance of the Signature</param>
        public void Sign(int page, bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            // Passes the signature's own reason, contact and location, so those values stay
            // unchanged.
            Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        /// <summary>
        /// Signing file with existing signature field
        /// </summary>
        /// <param name="SigName">Signature field name</param>
        /// <param name="SigReason">Signature reason</param>
        /// <param name="SigContact">Signature contact info field</param>
        /// <param name="SigLocation">Signature location</param>
        public void Sign(string SigName, string SigReason, string SigContact, string SigLocation, Signature sig)
        {
            // Signing into a named field requires the field to exist and to be unsigned. isVisible
            // is forced true so the field keeps its own rectangle.
            CheckCanSign(sig);
            CheckBlankSignature(SigName);
            signatureFieldName = SigName;
            pendingSignature = sig;
            pendingSignature.Reason = SigReason;
            pendingSignature.ContactInfo = SigContact;
            pendingSignature.Location = SigLocation;
            isVisible = true;
            signatureRect = null;
        }

        /// <summary>
        /// Sign file
        /// </summary>
        /// <param name="page">Number of the page were signature field will be added</param>
        /// <param name="SigName">Name of field (must be unique)</param>
        /// <param name="SigReason">Signature reason</param>
        /// <param name="SigContact">Signature contact info</param>
        /// <param name="SigLocation">Signature location</param>
        /// <param name="visible">Visible in document</param>
        /// <param name="annotRect">Field position</param>
        public void Sign(int page, string SigName, string SigReason, string SigContact, string SigLocation,
            bool visible, System.Drawing.Rectangle annotRect, Signature sig)
        {
            CheckCanSign(sig);
            pageNumber = page;
            pendingSignature = sig;
            signatureFieldName = SigName;
            pendingSignature.Reason = SigReason;
            pendingSignature.ContactInfo = SigContact;
            pendingSignature.Location = SigLocation;

            isVisible = visible;
            // Same conversion as the other page-based overload: (Left, Y + Height, Left + Width,
            // Y).
            signatureRect = new Rectangle(annotRect.Left, annotRect.Bottom, annotRect.Left + annotRect.Width,
                annotRect.Bottom - annotRect.Height, true);
        }

        /// <summary>
        /// Sign file with existing signature field
        /// </summary>
        /// <param name="SigName">Signature field name</param>
        /// <param name="sig">Instance of the Signature</param>
        public void Sign(string SigName, Signature sig)
        {
            Sign(SigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// Determines if the document is certified.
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
        /// Gets the access permissions.
        /// </summary>
        /// <returns>The access permissions.</returns>
        public DocMDPAccessPermissions GetAccessPermissions()
        {
            // Returns the access level of the first DocMDP transform found in any signed field. It
            // throws when no signed field carries one.
            SignatureField sf = null;
            AssertDocument();

            foreach (WidgetAnnotation annot in this.Document.Form)
            {
                sf = annot as SignatureField;

                // Fields that are not signature fields, are unsigned, or have no references are
                // skipped.
                if (sf == null || sf.Signature == null || sf.Signature.GetCertificates() == null)
                    continue;

                foreach (SignatureEntry reference in sf.Signature.GetCertificates())
                {
                    if (reference.GetTransformMethod().ToString() != StringConstants.DocMdp) continue;

                    DocMdpDictionary transformInfo = reference.GetTransformParams() as DocMdpDictionary;

                    if (transformInfo != null)
                        return (DocMDPAccessPermissions) transformInfo.GetAccessLevel().GetValue();
                }
            }

            throw new PdfException(StringTable.GetString(-292604041));
        }

        /// <summary>
        /// Certifies the specified page.
        /// </summary>
        /// <param name="page">The page.</param>
        /// <param name="SigReason">The sig reason.</param>
        /// <param name="SigContact">The sig contact.</param>
        /// <param name="SigLocation">The sig location.</param>
        /// <param name="visible">The visible.</param>
        /// <param name="annotRect">The annot rect.</param>
        public void Certify(int page, string SigReason, string SigContact, string SigLocation, bool visible,
            System.Drawing.Rectangle annotRect, DocMDPSignature docMdpSignature)
        {
            // A certification is queued through the ordinary Sign path, using the signature held
            // by the DocMDP wrapper.
            Signature sig = docMdpSignature.GetSignature();

            sig.Reason = SigReason;
            sig.ContactInfo = SigContact;
            sig.Location = SigLocation;

            Sign(page, sig.Reason, sig.ContactInfo, sig.Location, visible, annotRect, sig);
        }

        /// <summary>
        /// Certifies the specified SigName.
        /// </summary>
        /// <param name="sigName">Name of the sig.</param>
        public void Certify(string sigName, DocMDPSignature docMdpSignature)
        {
            Signature sig = docMdpSignature.GetSignature();

            // Uses the signature's own reason, contact and location.
            Sign(sigName, sig.Reason, sig.ContactInfo, sig.Location, sig);
        }

        /// <summary>
        /// Method to return a list of signed signatures (default condition) or blank signatures from PDF file
        /// </summary>
        /// <param name="OnlyActive">This means to return signed signatures and false means blank signatures</param>
        /// <returns>List of signature names</returns>
        [Obsolete("The method can produce the same signature names, which cannot be distinguished during verification. Use GetSignatureNames(bool onlyActive) instead.")]
        public IList<string> GetSignNames(bool onlyActive = true)
        {
            AssertDocument();

            var result = new List<string>();
            // Only the short names are kept, so two fields can yield the same string.
            foreach (var signatureName in GetSignatureNames(onlyActive))
            {
                result.Add(signatureName.Name);
            }

            return result;
        }

        /// <summary>
        /// Method to return a list of blank signatures from PDF file
        /// </summary>
        /// <returns>List of signature names</returns>
        [Obsolete("Use GetBlankSignatureNames() instead.")]
        public IList<string> GetBlankSignNames()
        {
            var result = new List<string>();
            foreach (var signatureName in GetBlankSignatureNames())
            {
                result.Add(signatureName.Name);
            }

            return result;
        }

        /// <summary>
        /// Method to return whether the PDF file contains a signed signature or not
        /// </summary>
        /// <returns>True if yes, false otherwise</returns>
        [Obsolete("ContainsSignature should be used instead of IsContainSignature.")]
        public bool IsContainSignature()
        {
            return ContainsSignature();
        }

        /// <summary>
        /// Method to return whether the PDF file contains a signed signature or not
        /// </summary>
        /// <returns>True if yes, false otherwise</returns>
        public bool ContainsSignature()
        {
            // True when at least one signed signature exists; blank fields are not counted.
            return GetSignNames(true).Count > 0;
        }

        /// <summary>
        /// Method to return whether the PDF file contains a UsageRights signature or not
        /// </summary>
        /// <returns>True if yes, false otherwise</returns>
        public bool ContainsUsageRights()
        {
            // Usage rights are found in two ways: through a signature reference with the matching
            // transform method, or through the same key in the catalog's permissions dictionary.
            foreach (WidgetAnnotation annot in this.Document.Form)
            {
                SignatureField sf = annot as SignatureField;

                if (sf == null || sf.Signature == null || sf.Signature.GetCertificates() == null)
                    continue;

                foreach (SignatureEntry reference in sf.Signature.GetCertificates())
                {
                    if (reference.GetTransformMethod().ToString() == StringTable.GetString(-292561673))
                        return true;
                }
            }

            if (this.Document.InnerDocument.GetCatalog().GetPermissions() != null)
            {
                foreach (KeyValuePair<string, IStyleContext2> kvp in this.Document.InnerDocument.GetCatalog()
                    .GetPermissions())
                {
                    if (kvp.Key == StringTable.GetString(-292561673))
                        return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Method to return whether signed signature signed the whole document or not
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>True if yes, false otherwise</returns>
        [Obsolete("CoversWholeDocument should be used instead of IsCoversWholeDocument.")]
        public bool IsCoversWholeDocument(string signName)
        {
            return CoversWholeDocument(signName);
        }

        /// <summary>
        /// Method to return whether signed signature signed the whole document or not
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>True if yes, false otherwise</returns>
        [Obsolete("CoversWholeDocument(SignatureName) should be used instead.")]
        public bool CoversWholeDocument(string signName)
        {
            SignatureField sf = null;

            AssertDocument();
            // CheckSignature has already ensured that the field is a signed signature field.
            CheckSignature(signName);
            SignatureField signatureField = Document.Form[signName] as SignatureField;
            if (signatureField != null)
                sf = signatureField;

            return CoversWholeDocument(new SignatureName(sf));
        }

        /// <summary>
        /// Method to return whether signed signature signed the whole document or not
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>True if yes, false otherwise</returns>
        public bool CoversWholeDocument(SignatureName signName)
        {
            AssertDocument();
            CheckSignature(signName);

            // ByteRange holds two (offset, length) pairs around the signature contents. The
            // signature covers the whole file only when the first part starts at byte 0 and the
            // second part ends exactly at the bound file's length. For example, {0, 840, 960,
            // 1240} on a 2200-byte file gives 960 + 1240 = 2200, so the result is true. If
            // documentLength stayed 0 (an unreadable stream in the Document constructor), the
            // result is false.
            int[] byteRange = signName.GetSignatureField().Signature.ByteRange;
            int a = byteRange[0];
            int b = byteRange[2];
            int c = byteRange[3];
            if (a != 0)
                return false;
            return b + c == documentLength;
        }

        /// <summary>
        /// Method to return the ordinal number of the revision which signed the document
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>PDF file revision ordinal number</returns>
        [Obsolete("GetRevision(SignatureName) should be used instead of GetRevision(string).")]
        public int GetRevision(string signName)
        {
            AssertDocument();
            CheckSignature(signName);
            // The cast cannot fail here, because CheckSignature has already proved the field is a
            // SignatureField.
            return GetRevision(new SignatureName((SignatureField) Document.Form[signName]));
        }

        /// <summary>
        /// Method to return the ordinal number of the revision which signed the document
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>PDF file revision ordinal number</returns>
        public int GetRevision(SignatureName signName)
        {
            AssertDocument();
            CheckSignature(signName);
            // Each signed signature is ranked by where its signed bytes end, that is, by offset
            // plus length of its second range. The array holds one slot per active signature name.
            int[] signatureIndices = new int[GetTotalRevision()];

            int i = 0;
            foreach (SignatureName sign in GetSignatureNames(true))
            {
                if (sign.HasSignature)
                    signatureIndices[i++] = sign.GetSignature().ByteRange[2] + sign.GetSignature().ByteRange[3];
            }

            // After sorting, the 1-based position of this signature's end offset is its revision.
            // For example, ends {5000, 12000, 8000} sort to {5000, 8000, 12000}, and a signature
            // ending at 8000 is found at index 1, so it is revision 2.
            Array.Sort(signatureIndices);

            int signatureIndex = signName.GetSignature().ByteRange[2] + signName.GetSignature().ByteRange[3];
            return Array.BinarySearch(signatureIndices, signatureIndex) + 1;
        }

        /// <summary>
        /// Method to return the total number of revisions in PDF document
        /// </summary>
        /// <returns>PDF file total number of revisions</returns>
        public int GetTotalRevision()
        {
            AssertDocument();
            return GetSignatureNames(true).Count;
        }

        private void RemoveSignatureField(SignatureName signName)
        {
            CheckSignature(signName);
            // The field is deleted by its full name. It is then detached from signName, so any
            // later CheckSignature on the same object throws.
            Document.Form.Delete(signName.FullName);
            signName.SetSignatureField(null);
        }

        /// <summary>
        /// Removes the given signature from the document signature fields list, removing the appearance means removing the signature from the signature fields array.
        /// </summary>
        /// <param name="signName">Name of the signature to be removed</param>
        [Obsolete("Use RemoveSignature(SignatureName) instead.")]
        public void RemoveSignature(string signName)
        {
            SignatureField sf = null;

            AssertDocument();
            SignatureField signatureField = Document.Form[signName] as SignatureField;

            if (signatureField != null)
                sf = signatureField;

            RemoveSignature(new SignatureName(sf));
        }

        /// <summary>
        /// Removes the given signature from the document signature fields list, removing the appearance means removing the signature from the signature fields array.
        /// </summary>
        /// <param name="signName">Name of the signature to be removed</param>
        public void RemoveSignature(SignatureName signName)
        {
            AssertDocument();

            // A certified document may not lose signatures through this path. The keep-field
            // overload clears the signature without this check.
            if (Document.HasCertification())
                throw new PdfException(StringTable.GetString(-292568182));

            RemoveSignatureField(signName);
            CleanupAfterRemoval();
        }

        /// <summary>
        /// Removes the given signature from the document signature fields list or removes the signature with dedicated field on both cases
        /// </summary>
        /// <param name="signName">Name of the signature to be removed</param>
        /// <param name="removeField">true mean appearance field will be remove from signature field</param>
        [Obsolete("Use RemoveSignature(SignatureName, bool) instead.")]
        public void RemoveSignature(string signName, bool removeField)
        {
            SignatureField sf = null;
            SignatureField signatureField = Document.Form[signName] as SignatureField;

            if (signatureField != null)
                sf = signatureField;

            RemoveSignature(new SignatureName(sf), removeField);
        }

        /// <summary>
        /// Removes the given signature from the document signature fields list or removes the signature with dedicated field on both cases
        /// </summary>
        /// <param name="signName">Name of the signature to be removed</param>
        /// <param name="removeField">true mean appearance field will be remove from signature field</param>
        public void RemoveSignature(SignatureName signName, bool removeField)
        {
            if (removeField)
            {
                RemoveSignature(signName);
                return;
            }

            CheckSignature(signName);
            // The field and its widget stay in the form; only its signature is cleared.
            signName.GetSignatureField().ClearSignature();
            CleanupAfterRemoval();
        }

        /// <summary>
        /// Removes the all signature from field
        /// </summary> 
        public void RemoveSignatures()
        {
            AssertDocument();
            // The signed names are gathered once before anything is deleted. With none, the method
            // returns before cleanup, so the form flags stay as they are.
            var activeSignatureNames = GetSignatureNames(true);
            if (activeSignatureNames.Count == 0)
                return;

            foreach (var item in activeSignatureNames)
            {
                RemoveSignatureField(item);
            }
            CleanupAfterRemoval();
        }

        /// <summary>
        /// The method checks that signature is valid
        /// </summary>
        /// <param name="signName">Signature name</param>
        /// <returns>True if yes, false othervise</returns>
        [Obsolete("The method is deprecated and will be deleted in 25.1 version. Use VerifySignature method instead.")]
        public bool VerifySigned(string signName)
        {
            return VerifySignature(signName);
        }

        /// <summary>
        /// Method to get the signer name
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>The signer name</returns>
        [Obsolete("Use GetSignerName(SignatureName) instead.")]
        public string GetSignerName(string signName)
        {
            CheckSignature(signName);
            // CheckSignature has already ensured that the 'as' cast succeeds and that Signature is
            // set.
            return (Document.Form[signName] as SignatureField).Signature.Authority;
        }

        /// <summary>
        /// Method to get the signer name
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>The signer name</returns>
        public string GetSignerName(SignatureName signName)
        {
            CheckSignature(signName);
            return signName.GetSignature().Authority;
        }

        /// <summary>
        /// Method to get the signing time
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>The signing time in time</returns>
        [Obsolete("Use GetDateTime(SignatureName) instead.")]
        public DateTime GetDateTime(string signName)
        {
            CheckSignature(signName);
            return (Document.Form[signName] as SignatureField).Signature.Date;
        }

        /// <summary>
        /// Method to get the signing time
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>The signing time in time</returns>
        public DateTime GetDateTime(SignatureName signName)
        {
            CheckSignature(signName);
            return signName.GetSignature().Date;
        }

        /// <summary>
        /// Method to return the reason field of signature
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Reason of the signature</returns>
        [Obsolete("Use GetReason(SignatureName) instead.")]
        public string GetReason(string signName)
        {
            CheckSignature(signName);
            return (Document.Form[signName] as SignatureField).Signature.Reason;
        }

        /// <summary>
        /// Method to return the reason field of signature
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Reason of the signature</returns>
        public string GetReason(SignatureName signName)
        {
            CheckSignature(signName);
            return signName.GetSignature().Reason;
        }

        /// <summary>
        /// Method to return contact information field of signature
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Location of the signature</returns>
        [Obsolete("Use GetLocation(SignatureName) instead.")]
        public string GetLocation(string signName)
        {
            CheckSignature(signName);
            return (Document.Form[signName] as SignatureField).Signature.Location;
        }

        /// <summary>
        /// Method to return contact information field of signature
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Location of the signature</returns>
        public string GetLocation(SignatureName signName)
        {
            CheckSignature(signName);
            return signName.GetSignature().Location;
        }

        /// <summary>
        /// Method to return contact information field of signature
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Contact informaion from the signature</returns>
        [Obsolete("Use GetContactInfo(SignatureName) instead.")]
        public string GetContactInfo(string signName)
        {
            CheckSignature(signName);
            return (Document.Form[signName] as SignatureField).Signature.ContactInfo;
        }

        /// <summary>
        /// Method to return contact information field of signature
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Contact informaion from the signature</returns>
        public string GetContactInfo(SignatureName signName)
        {
            CheckSignature(signName);
            return signName.GetSignature().ContactInfo;
        }

        /// <summary>
        /// Method to check that signature is valid data was un-changed and actual certificate signed signature has
        /// been not expired and not revoked. Also checks modifications of PDF document.
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Result of validation</returns>
        [Obsolete("Use VerifySignature(SignatureName) method instead.")]
        public bool VerifySignature(string signName)
        {
            // Default validation options are used and the detailed result is discarded.
            return VerifySignature(signName, new ValidationOptions(), out var result);
        }

        /// <summary>
        /// Method to check that signature is valid data was un-changed and actual certificate signed signature has
        /// been not expired and not revoked. Also checks modifications of PDF document.
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Result of validation</returns>
        public bool VerifySignature(SignatureName signName)
        {
            return VerifySignature(signName, new ValidationOptions(), out var result);
        }

        /// <summary>
        /// Method to check that signature is valid data was un-changed and actual certificate signed signature has
        /// been not expired and not revoked. Also checks modifications of PDF document.
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <param name="options">Validation options</param>
        /// <param name="validationResult">Validation result</param>
        /// <returns>Result of validation</returns>
        public bool VerifySignature(SignatureName signName, ValidationOptions options,
            out ValidationResult validationResult)
        {
            CheckSignature(signName);
            return signName.GetSignature().Verify(options, out validationResult);
        }

        /// <summary>
        /// Method to check that signature is valid. Data was un-changed and actual certificate signed signature has
        /// been not expired and not revoked. Also checks modifications of PDF document.
        /// Use X509Certificate2 public key certificate and doesn't use public key inside the signature.
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <param name="publicKeyCertificate">Public key certificate</param>
        /// <param name="options">Validation options</param>
        /// <param name="validationResult">Validation result</param>
        /// <returns>Result of validation</returns>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate,
            ValidationOptions options, out ValidationResult validationResult)
        {
            CheckSignature(signName);
            // The supplied certificate's public key is used in place of the one embedded in the
            // signature.
            return signName.GetSignature().Verify(publicKeyCertificate, options, out validationResult);
        }

        /// <summary>
        /// Method to check that signature is valid data was un-changed and actual certificate signed
        /// signature has been not expired and not revoked.Also checks modifications of PDF document.
        /// Use X509Certificate2 public key certificate and doesn't use public key inside the signature.
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <param name="publicKeyCertificate">Public key certificate</param>
        /// <returns>Result of validation</returns>
        public bool VerifySignature(SignatureName signName, X509Certificate2 publicKeyCertificate)
        {
            return VerifySignature(signName, publicKeyCertificate, new ValidationOptions(), out var result);
        }

        /// <summary>
        /// Method to extract the signature drawing as a stream
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Stream of the signature drawing</returns>
        [Obsolete("Use ExtractImage(SignatureName) method instead.")]
        public Stream ExtractImage(string signName)
        {
            SignatureField sf = null;

            AssertDocument();
            SignatureField signatureField = Document.Form[signName] as SignatureField;

            if (signatureField != null)
                sf = signatureField;

            // These are the same two checks and messages as CheckSignature(SignatureName), applied
            // to a name looked up in the form.
            if (sf == null)
                throw new ArgumentException(string.Format(StringTable.GetString(-292604580), signName));

            if (sf.Signature == null)
                throw new ArgumentException(string.Format(StringTable.GetString(-292604542), signName));

            return sf.ExtractImage();
        }

        /// <summary>
        /// Method to extract the signature drawing as a stream
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Stream of the signature drawing</returns>
        public Stream ExtractImage(SignatureName signName)
        {
            AssertDocument();
            CheckSignature(signName);
            return signName.GetSignatureField().ExtractImage();
        }

        /// <summary>
        /// Method to extract the signature's certificate as a stream
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Stream of the signature certificate</returns>
        [Obsolete("Use ExtractCertificate(SignatureName) method instead.")]
        public Stream ExtractCertificate(string signName)
        {
            SignatureField sf = null;

            AssertDocument();
            SignatureField signatureField = Document.Form[signName] as SignatureField;

            if (signatureField != null)
                sf = signatureField;

            if (sf == null)
                throw new ArgumentException(string.Format(StringTable.GetString(-292604580), signName));

            if (sf.Signature == null)
                throw new ArgumentException(string.Format(StringTable.GetString(-292604542), signName));

            return sf.ExtractCertificate();
        }

        /// <summary>
        /// Method to extract the signature's certificate as a stream
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <returns>Stream of the signature certificate</returns>
        public Stream ExtractCertificate(SignatureName signName)
        {
            AssertDocument();
            CheckSignature(signName);
            return signName.GetSignatureField().ExtractCertificate();
        }

        /// <summary>
        /// Extract X509Certificate2 from signature
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <param name="certificate">name of a variable where will be saved certificate</param>
        /// <returns>true, if success</returns>
        public bool TryExtractCertificate(SignatureName signName, out X509Certificate2 certificate)
        {
            AssertDocument();
            // An unsigned or missing field still throws here. False is returned only when
            // extraction yields null.
            CheckSignature(signName);
            certificate = signName.GetSignatureField().ExtractCertificateObject();
            return certificate != null;
        }

        /// <summary>
        /// Extract signature certificate as a stream
        /// </summary>
        /// <param name="signName">Name of the signature</param>
        /// <param name="stream">Certificate stream</param>
        /// <returns>true, if success</returns>
        public bool TryExtractCertificate(SignatureName signName, out Stream stream)
        {
            AssertDocument();
            CheckSignature(signName);
            // Same rule as the certificate overload: it throws for an unsigned field and returns
            // false only for a null stream.
            stream = signName.GetSignatureField().ExtractCertificate();
            return stream != null;
        }

        /// <summary>
        /// Saves PdfDocument to the file specified.
        /// </summary>
        [Obsolete("Please, use Save method with parameter.")]
        public void Save()
        {
            // Only the obsolete constructors set outputFileName. After Close it is null and this
            // throws.
            if (this.outputFileName == null)
            {
                throw new PdfException(StringTable.GetString(-292603988));
            }
            Save(this.outputFileName);
        }

        public override void Close()
        {
            // Every setting and the recorded length are reset so the facade can be bound again.
            // The appearance stream reference is dropped without being disposed.
            base.Close();
            outputFileName = null;
            appearanceFile = null;
            appearanceStream = null;
            pendingSignature = null;
            pageNumber = 0;
            signatureFieldName = null;
            isVisible = false;
            signatureRect = null;
            certificateFile = null;
            certificatePassword = null;
            documentLength = 0;
        }
        #endregion
    }
}
