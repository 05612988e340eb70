/*
 * Finds the parts of a signed PDF that lie outside the signed byte ranges: page content streams,
 * XForms drawn by Do operators, annotations and form widgets. The constructor reads the /ByteRange
 * of each signature dictionary it finds. TryGetContent then verifies each signature and runs
 * SignaturesCompromiseDetector, and only when coverage is partial does it walk pages, annotations
 * and form fields. Every membership test goes through IsInByteRange, which requires an object to
 * lie inside each signed range. XForm checks recurse through IsUnsignedContent and
 * CheckObjectOperands to reach forms drawn inside forms. Findings go into one UnsignedContent
 * instance that the absorber and the returned Result share.
 */
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Forms;
using DraneZo.Operators;
using DraneZo.Signatures;

namespace DraneZo.Security
{
    /// <summary>
    /// Allows retrieving unencrypted data in a signed document.
    /// </summary>
    public sealed class UnsignedContentAbsorber
    {
        /// <summary>
        /// Replaced on each TryGetContent call. The helper methods write into it directly, and the
        /// Result returned by that call points to the same instance.
        /// </summary>
        private UnsignedContent unsignedContent;
        /// <summary>
        /// Holds one entry per non-null signature dictionary found at construction. It is empty
        /// when there are no signatures, and then IsInByteRange returns false for every object.
        /// </summary>
        private readonly IList<ByteRange> signedRanges;
        /// <summary>
        /// Taken from the signature fields, and stays null when GetSignatureNames returns no names.
        /// </summary>
        private Document document;
        private readonly PdfFileSignature pdfFileSignature;

        /// <summary>
        /// Initializes a new instance of the <see cref="UnsignedContentAbsorber"/> class, containing data about the
        /// unencrypted content in a signed document, by the specified object of the <see cref="PdfFileSignature"/> class.
        /// </summary>
        /// <param name="signature">The object of the <see cref="PdfFileSignature"/> class.</param>
        public UnsignedContentAbsorber(PdfFileSignature signature)
        {
            List<INameValueMap> signatureDictionaries = new List<INameValueMap>();

            IList<SignatureName> signatureNames = signature.GetSignatureNames(true);
            for (int i = 0; i < signatureNames.Count; i++)
            {
                SignatureName signatureName = signatureNames[i];
                // Overwritten on every iteration, so the document of the last signature field is
                // the one kept.
                document = signatureName.GetSignatureField().Document;
                INameValueMap sigDict = signatureName.GetSignatureDictionary();
                // A name without a signature dictionary contributes no byte range.
                if (sigDict != null)
                {
                    signatureDictionaries.Add(sigDict);
                }
            }

            pdfFileSignature = signature;
            signedRanges = GetByteRanges(signatureDictionaries);
        }

        /// <summary>
        /// Tries to retrieve the unencrypted content from the signed document.
        /// </summary>
        /// <returns>The result of the operation, with the <see cref="UnsignedContentAbsorber.Result.Success"/>
        /// property set to <see langword="true"/> if the operation was successful,
        /// <see langword="false"/> otherwise.
        /// </returns>
        public Result TryGetContent()
        {
            // A fresh container per call, so findings from an earlier call are not mixed into this
            // one.
            unsignedContent = new UnsignedContent();
            Result result = new Result();
            result.SetUnsignedContent(unsignedContent);

            // With no signed ranges there is nothing to compare against. This path still reports
            // Success true, with coverage Undefined.
            if (signedRanges.Count == 0)
            {
                result.SetSuccess(true);
                result.SetCoverage(SignaturesCoverage.Undefined);
                result.SetMessage(MessagesConstants.CANNOT_GET_SIGNED_RANGES);
                return result;
            }

            // One signature that fails verification ends the whole operation with Success false,
            // and no content is collected.
            foreach (SignatureName signName in pdfFileSignature.GetSignatureNames(true))
            {
                if (!pdfFileSignature.VerifySignature(signName))
                {
                    result.SetSuccess(false);
                    result.SetMessage(MessagesConstants.INVALID_SIGNATURE);
                    result.SetCoverage(SignaturesCoverage.Undefined);
                    return result;
                }
            }

            SignaturesCompromiseDetector compromiseDetector = new SignaturesCompromiseDetector(pdfFileSignature);
            // Check returning true is taken to mean the whole file is signed, so there is nothing
            // unsigned to collect.
            bool containsOnlySignedPart = compromiseDetector.Check(out CompromiseCheckResult compromiseCheckResult);
            if (containsOnlySignedPart)
            {
                result.SetSuccess(true);
                result.SetMessage(MessagesConstants.DOCUMENT_ENTIRELY_COVERED_BY_SIGNATURE);
                result.SetCoverage(SignaturesCoverage.EntirelySigned);
                return result;
            }

            // Undefined coverage here is reported as DIGITALLY_COMPROMISED. Any other coverage
            // goes on to the partial-signature scan.
            if (compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.Undefined)
            {
                result.SetSuccess(false);
                result.SetMessage(MessagesConstants.DIGITALLY_COMPROMISED);
                result.SetCoverage(SignaturesCoverage.Undefined);
                return result;
            }

            // From here on, Success is true even when nothing unsigned is found, and the
            // UnsignedContent collections may stay empty.
            result.SetCoverage(SignaturesCoverage.PartiallySigned);
            foreach (Page page in document.Pages)
            {
                // A page whose content dictionary has no Contents entry is skipped entirely, its
                // annotations included.
                if (page.Dict.GetPageContents().ContainsKey("Contents"))
                {
                    // XForms are scanned only when all of the page's own content streams are
                    // signed. A page already added to Pages is not searched for XForms.
                    if (!TryGetPageContent(page, result))
                    {
                        GetXFormsFromPageContents(page);
                    }

                    GetAnnotationsFromPages(page);
                }
            }

            // Form fields are scanned once for the whole document, after all pages.
            GetFormsFromDocument();
            result.SetSuccess(true);
            return result;
        }

        /// <summary>
        /// Returns true and adds the page to Pages when any of its content streams is not inside
        /// every signed range. A page with an array of streams is added at most once, because the
        /// loop stops at the first such stream.
        /// </summary>
        private bool TryGetPageContent(Page page, Result result)
        {
            bool isPageUnsignedContent = false;
            INode2 contentObject = page.Dict.GetPageContents()["Contents"];
            
            // Contents may be a single stream reference or an array of them, so both shapes are
            // tested.
            if (contentObject.IsArray())
            {
                foreach (INode2 obj in (IItemCollection2)contentObject)
                {
                    if (!IsInByteRange(obj.GetObjectReference()))
                    {
                        result.UnsignedContent.Pages.Add(page);
                        isPageUnsignedContent = true;
                        break;
                    }
                }
            }
            else if (!IsInByteRange(contentObject.GetObjectReference()))
            {
                result.UnsignedContent.Pages.Add(page);
                isPageUnsignedContent = true;
            }

            return isPageUnsignedContent;
        }
        
        private void GetFormsFromDocument()
        {
            // Signature fields are skipped. A widget outside the ranges is added once. Otherwise
            // it is added once if any appearance fails IsUnsignedContent.
            foreach (WidgetAnnotation form in document.Form)
            {
                if (form is SignatureField)
                {
                    continue;
                }
                
                if (!IsInByteRange(form.GetObjectReference()))
                {
                    unsignedContent.Forms.Add(form);
                    continue;
                }
                
                // Each non-null appearance XForm is checked. IsUnsignedContent returns false when
                // the XForm lies outside the ranges or when a form it draws fails, so one such
                // appearance is enough to add the widget.
                foreach (XForm xForm in form.Appearance.Values)
                {
                    if (xForm != null && !IsUnsignedContent(xForm))
                    {
                        unsignedContent.Forms.Add(form);
                        break;
                    }
                }
            }
        }
        
        /// <summary>
        /// Collects the non-widget annotations of one page that lie outside the signed ranges, have
        /// an appearance XForm failing IsUnsignedContent, or are sound annotations whose sound
        /// stream lies outside the ranges. Entries are keyed by page number, so each assignment
        /// replaces the earlier annotation for that page and at most one annotation per page
        /// remains.
        /// </summary>
        private void GetAnnotationsFromPages(Page page)
        {
            foreach (Annotation annotation in page.Annotations)
            {
                // If there was a signature field, it was already taken in GetFormsFromDocument().
                if (annotation is WidgetAnnotation)
                {
                    continue;
                }
                
                if (!IsInByteRange(annotation.GetObjectReference()))
                {
                    unsignedContent.Annotations[page.Number] = annotation;
                    continue;
                }

                // Unlike GetFormsFromDocument, this loop does not stop at the first match, so the
                // same annotation may be assigned more than once with the same result.
                foreach (XForm xForm in annotation.Appearance.Values)
                {
                    if (xForm != null && !IsUnsignedContent(xForm))
                    {
                        // It means that there is unsigned content, which we should add to the Annotations dictionary.
                        unsignedContent.Annotations[page.Number] = annotation;
                    }
                }
                
                // A sound annotation can lie inside the ranges and still point to a sound stream
                // outside them, so that stream is tested separately.
                if (annotation is SoundAnnotation annot 
                    && annot.SoundData != null 
                    && annot.SoundData.GetStream() != null
                    && !IsInByteRange(annot.SoundData.GetStream().GetObjectReference()))
                {
                    unsignedContent.Annotations[page.Number] = annotation;
                }
            }
        }

        /// <summary>
        /// Returns true only when obj lies in every signed range. Example: with two signatures, an
        /// object inside the first range but not the second returns false. A null reference or an
        /// empty range list returns false.
        /// </summary>
        private bool IsInByteRange(IFontInfo2 obj)
        {
            if (obj == null || signedRanges.Count == 0)
            {
                return false;
            }

            foreach (ByteRange byteRange in signedRanges)
            {
                if (!byteRange.ContainsObject(obj))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Scans the operators for Do and looks up each named XForm in resources. It returns false
        /// at the first XForm that fails, and true when all pass or none are found. An XForm of
        /// subtype Form is checked by its own reference only, while any other subtype goes through
        /// IsUnsignedContent, which recurses into its content.
        /// </summary>
        private bool CheckObjectOperands(OperatorCollection operators, Resources resources)
        {
            Do current = null;
            string xFormName = null;
            foreach (Operator obj in operators)
            {
                current = obj as Do;

                if (current == null)
                {
                    continue;
                }

                xFormName = current.Name;
                if (xFormName == null)
                {
                    continue;
                }

                // Null resources give a null xForm, so that Do is skipped rather than failing the
                // check.
                XForm xForm = resources?.Forms[xFormName];
                
                if (xForm != null)
                {
                    if (xForm.Subtype == "Form")
                    {
                        if (!IsInByteRange(xForm.ObjectReference))
                        {
                            return false;
                        }
                    }
                    else
                    {
                        if (!IsUnsignedContent(xForm))
                        {
                            return false;
                        }
                    }
                }
            }
            
            return true;
        }

        /// <summary>
        /// Runs the same Do scan as CheckObjectOperands, but over the page content, and records
        /// each XForm that fails instead of stopping. XForms is keyed by page number, so only the
        /// last such XForm per page is kept.
        /// </summary>
        private void GetXFormsFromPageContents(Page page)
        {
            Do current = null;
            string xFormName = null;
            foreach (Operator obj in page.Contents)
            {
                current = obj as Do;

                if (current == null)
                {
                    continue;
                }

                xFormName = current.Name;
                if (xFormName == null)
                {
                    continue;
                }

                XForm xForm = page.Resources?.Forms[xFormName];
                if (xForm != null)
                {
                    if (xForm.Subtype == "Form")
                    {
                        if (!IsInByteRange(xForm.ObjectReference))
                        {
                            unsignedContent.XForms[page.Number] = xForm;
                        }
                    }
                    else if (!IsUnsignedContent(xForm))
                    {
                        unsignedContent.XForms[page.Number] = xForm;
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the XForm lies inside every signed range and every form it draws
        /// passes CheckObjectOperands; callers treat false as unsigned. This method and
        /// CheckObjectOperands call each other, so the recursion goes as deep as the forms are
        /// nested.
        /// </summary>
        private bool IsUnsignedContent(XForm xForm)
        {
            if (xForm == null || !IsInByteRange(xForm.ObjectReference))
            {
                return false;
            }

            return CheckObjectOperands(xForm.Contents, xForm.Resources);
        }
        
        /// <summary>
        /// Reads the first four entries of each /ByteRange array and passes them to ByteRange in
        /// that order. In PDF these are the offset and length of the part before the signature
        /// value, then the offset and length of the part after it. Each array is assumed to have at
        /// least four entries.
        /// </summary>
        private IList<ByteRange> GetByteRanges(List<INameValueMap> signatureDictionaries)
        {
            List<ByteRange> result = new List<ByteRange>();
            if (signatureDictionaries.Count == 0)
            {
                return result;
            }

            foreach (INameValueMap signatureDictionary in signatureDictionaries)
            {
                IItemCollection2 array = signatureDictionary[PdfName.ByteRange].GetArray();

                int start = array[0].GetInt32();
                int firstRangeEnd = array[1].GetInt32();
                int secondRangeStart = array[2].GetInt32();
                int secondRangeEnd = array[3].GetInt32();
                
                result.Add(new ByteRange(start, firstRangeEnd, secondRangeStart, secondRangeEnd));
            }

            return result;
        }

        /// <summary>
        /// Represents the result of the unencrypted content absorbing operation.
        /// </summary>
        public sealed class Result
        {
            /// <summary>
            /// success stays false until a path in TryGetContent sets it, and message stays null
            /// until SetMessage is called. The successful partial-coverage path sets no message.
            /// </summary>
            private bool success;
            private UnsignedContent unsignedContent;
            private string message;
            private SignaturesCoverage coverage;

            internal Result()
            {
                SetCoverage(SignaturesCoverage.Undefined);
            }
        
            /// <summary>
            /// Gets a value indicating whether unencrypted content has been recovered successfully.
            /// </summary>
            public bool Success => success;

            internal void SetSuccess(bool success)
            {
                this.success = success;
            }

            /// <summary>
            /// Gets an instance of the <see cref="UnsignedContent"/> class which contains data about the
            /// unencrypted content in a signed document.
            /// </summary>
            public UnsignedContent UnsignedContent => unsignedContent;

            internal void SetUnsignedContent(UnsignedContent unsignedContent)
            {
                this.unsignedContent = unsignedContent;
            }

            /// <summary>
            /// Gets a message.
            /// </summary>
            public string Message => message;

            internal void SetMessage(string message)
            {
                this.message = message;
            }
            
            /// <summary>
            /// Gets the coverage.
            /// </summary>
            public SignaturesCoverage Coverage => coverage;

            internal void SetCoverage(SignaturesCoverage coverage)
            {
                this.coverage = coverage;
            }
        }

        /// <summary>
        /// Holds the findings of one TryGetContent call. The constructor creates all four
        /// collections empty, so none of them is null. XForms and Annotations are keyed by page
        /// number and keep one value per page.
        /// </summary>
        public sealed class UnsignedContent
        {
            private List<Page> pagesContents;
            private List<WidgetAnnotation> forms;
            private Dictionary<int, XForm> pageXForms;
            private Dictionary<int, Annotation> pageAnnotations;
            
            internal UnsignedContent()
            {
                SetPages(new List<Page>());
                SetForms(new List<WidgetAnnotation>());
                SetXForms(new Dictionary<int, XForm>());
                SetAnnotations(new Dictionary<int, Annotation>());
            }
            
            /// <summary>
            /// Gets a list of a <see cref="Page"/> objects.
            /// </summary>
            public List<Page> Pages => pagesContents;

            internal void SetPages(List<Page> pages)
            {
                pagesContents = pages;
            }
            
            /// <summary>
            /// Gets widget annotations related to form fields. Forms with this widget should be
            /// examined for XForm objects.
            /// </summary>
            public List<WidgetAnnotation> Forms => forms;

            internal void SetForms(List<WidgetAnnotation> fieldsWidgets)
            {
                this.forms = fieldsWidgets;
            }

            /// <summary>
            /// Gets a dictionary of XForms by the page number.
            /// </summary>
            public Dictionary<int, XForm> XForms => pageXForms;

            internal void SetXForms(Dictionary<int, XForm> pageXForms)
            {
                this.pageXForms = pageXForms;
            }

            /// <summary>
            /// Gets a dictionary of <see cref="Annotation"/> objects.
            /// </summary>
            public Dictionary<int, Annotation> Annotations => pageAnnotations;

            internal void SetAnnotations(Dictionary<int, Annotation> pageAnnotations)
            {
                this.pageAnnotations = pageAnnotations;
            }
        }
    }
}
