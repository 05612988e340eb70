/*
 * Finds the parts of a signed PDF that its signatures leave uncovered. The constructor turns each
 * signature's dictionary entry into an IntegerRange. TryGetContent then returns early if there are
 * no ranges, if any signature fails verification, or if SignaturesCompromiseDetector reports the
 * file entirely signed or compromised. Otherwise it scans each qualifying page's content streams,
 * the XForms those pages draw, their annotations, and finally the form widgets. Anything not
 * inside every range goes into a fresh UnsignedContent, which the returned Result exposes.
 */
using System;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Forms;
using DraneZo.Signatures;

namespace DraneZo.Security
{
    /// <summary>
    /// Provides functionality for detecting elements of a PDF file that are not signed.
    /// </summary>
    public sealed class UnsignedContentAbsorber
    {
        /// <summary>
        /// Recreated on every TryGetContent call and handed to that call's Result, so each result
        /// keeps its own collections and the Absorb methods fill the object created by the latest
        /// call.
        /// </summary>
        private UnsignedContent _content;
        /// <summary>
        /// One range per signature entry found in the constructor; it is empty when no signature
        /// name yields an entry, which makes TryGetContent stop early and IsCovered return false
        /// for everything.
        /// </summary>
        private IList<IntegerRange> _ranges;
        /// <summary>
        /// Taken from the field of the last signature name visited; it is only read after the early
        /// return for empty ranges, and a non-empty range list means at least one name was visited,
        /// so it is set by then.
        /// </summary>
        private Document _document;
        private PdfFileSignature _signature;

        /// <summary>
        /// Creates instance of the <see cref="UnsignedContentAbsorber"/> class.
        /// </summary>
        /// <param name="signature">Signature of PDF file to check.</param>
        public UnsignedContentAbsorber(PdfFileSignature signature)
        {
            // A name whose dictionary entry is null adds no range but still sets _document.
            List<INamedObjectCollection> signatureEntries = new List<INamedObjectCollection>();
            IList<SignatureName> names = signature.GetSignatureNames(true);

            this._signature = signature;
            foreach (SignatureName sn in names)
            {
                this._document = sn.GetSignatureField().Document;
                INamedObjectCollection entry = sn.GetSignatureDictionaryEntry();
                if (entry != null)
                {
                    signatureEntries.Add(entry);
                }
            }
            this._ranges = GetRanges(signatureEntries);
        }

        /// <summary>
        /// Tries to get unsigned content of the PDF file.
        /// </summary>
        public Result TryGetContent()
        {
            // A new content object per call means a result returned earlier is never changed by a
            // later call.
            this._content = new UnsignedContent();
            Result result = new Result();
            result.SetUnsignedContent(this._content);

            // With no ranges there is nothing to compare against, so the call reports success with
            // Undefined coverage and an empty content object.
            if (_ranges.Count == 0)
            {
                result.SetSuccess(true);
                result.SetCoverage(SignaturesCoverage.Undefined);
                result.SetMessage(ResourceStrings.GetString(936945942));

                return result;
            }

            // One signature failing verification ends the call as a failure before any content is
            // examined.
            foreach (SignatureName name in this._signature.GetSignatureNames(true))
            {
                if (!this._signature.VerifySignature(name))
                {
                    result.SetSuccess(false);
                    result.SetMessage(ResourceStrings.GetString(936946393));
                    result.SetCoverage(SignaturesCoverage.Undefined);

                    return result;
                }
            }

            SignaturesCompromiseDetector detector = new SignaturesCompromiseDetector(this._signature);
            CompromiseCheckResult checkResult;

            // A true result from the detector means nothing needs absorbing, so the content object
            // stays empty.
            if (detector.Check(out checkResult))
            {
                result.SetSuccess(true);
                result.SetMessage(ResourceStrings.GetString(936946346));
                result.SetCoverage(SignaturesCoverage.EntirelySigned);
                return result;
            }

            // The detector sets Undefined when it flagged a compromised signature or found no
            // signature names; no partial scan is attempted then.
            if (checkResult.SignaturesCoverage == SignaturesCoverage.Undefined)
            {
                result.SetSuccess(false);
                result.SetMessage(ResourceStrings.GetString(936946246));
                result.SetCoverage(SignaturesCoverage.Undefined);
                return result;
            }

            // Any other coverage reaching this point is reported as PartiallySigned and the
            // content is scanned.
            result.SetCoverage(SignaturesCoverage.PartiallySigned);

            foreach (Page page in _document.Pages)
            {
                // Only pages whose dictionary has this resource-string key are scanned; a page
                // already listed through its own streams skips the separate XForm scan, while its
                // annotations are checked either way.
                if (page.EnginePage.GetDictionary().Contains(ResourceStrings.GetString(936607271)))
                {
                    if (!this.AbsorbPageContents(page, result))
                    {
                        this.AbsorbXForms(page);
                    }
                    this.AbsorbAnnotations(page);
                }
            }

            this.AbsorbForms();
            result.SetSuccess(true);
            return result;
        }

        /// <summary>
        /// Returns true once the page has been added; result.UnsignedContent is the same object as
        /// _content, so the page lands in this call's content. For an array of streams the first
        /// uncovered one adds the page and ends the loop, so a page is added at most once.
        /// </summary>
        private bool AbsorbPageContents(Page page, Result result)
        {
            bool isAbsorbed = false;
            IDocumentObject contents = page.EnginePage.GetDictionary()[ResourceStrings.GetString(936607271)];

            if (contents.IsArray())
            {
                foreach (IDocumentObject item in (IItemList3)contents)
                {
                    if (!this.IsCovered(item.GetDocument()))
                    {
                        result.UnsignedContent.Pages.Add(page);
                        isAbsorbed = true;
                        break;
                    }
                }
            }
            else
            {
                if (!this.IsCovered(contents.GetDocument()))
                {
                    result.UnsignedContent.Pages.Add(page);
                    isAbsorbed = true;
                }
            }

            return isAbsorbed;
        }

        /// <summary>
        /// Signature fields are skipped. A widget is listed when its dictionary is uncovered;
        /// otherwise it is listed when any non-null appearance XForm is uncovered, and the break
        /// keeps it from being added twice.
        /// </summary>
        private void AbsorbForms()
        {
            foreach (WidgetAnnotation widget in _document.Form)
            {
                if (widget is SignatureField)
                {
                    continue;
                }

                if (!this.IsCovered(widget.GetDictionary()))
                {
                    this._content.Forms.Add(widget);
                    continue;
                }

                foreach (XForm appearance in widget.Appearance.Values)
                {
                    if (appearance != null && !this.IsXFormCovered(appearance))
                    {
                        this._content.Forms.Add(widget);
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Widgets are left to AbsorbForms. Results are keyed by page number, so when several
        /// annotations on one page are uncovered only the last one assigned stays in the
        /// dictionary.
        /// </summary>
        private void AbsorbAnnotations(Page page)
        {
            foreach (Annotation annotation in page.Annotations)
            {
                if (annotation is WidgetAnnotation)
                {
                    continue;
                }

                if (!this.IsCovered(annotation.GetDictionary()))
                {
                    this._content.Annotations[page.Number] = annotation;
                    continue;
                }

                foreach (XForm appearance in annotation.Appearance.Values)
                {
                    if (appearance != null && !this.IsXFormCovered(appearance))
                    {
                        this._content.Annotations[page.Number] = annotation;
                    }
                }

                // A sound annotation whose own dictionary and appearances are covered is still
                // listed when its sound stream's dictionary is uncovered.
                SoundAnnotation sound = annotation as SoundAnnotation;
                if (sound != null && sound.SoundData != null && sound.SoundData.GetStream() != null && 
                    !this.IsCovered(sound.SoundData.GetStream().GetDictionary()))
                {
                    this._content.Annotations[page.Number] = annotation;
                }
            }
        }

        /// <summary>
        /// A stream counts as covered only when every signature range reports it covered; a null
        /// stream or an empty range list gives false. Example: with two signatures, a stream inside
        /// the first range but not the second is uncovered.
        /// </summary>
        private bool IsCovered(IContentStream2 stream)
        {
            if (stream == null || this._ranges.Count == 0)
            {
                return false;
            }

            foreach (IntegerRange range in this._ranges)
            {
                if (!range.IsCovered(stream))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false at the first Do operator whose XForm is uncovered and true when none is,
        /// including when there are no Do operators.
        /// </summary>
        private bool AreOperatorsCovered(OperatorCollection operators, Resources resources)
        {
            Operators.Do doOperator = null;
            string name = null;

            foreach (Operator op in operators)
            {
                doOperator = op as Operators.Do;
                if (doOperator == null)
                {
                    continue;
                }

                name = doOperator.Name;
                if (name == null)
                {
                    continue;
                }

                // A null Resources or a name that resolves to no XForm is skipped rather than
                // counted as uncovered.
                XForm xform = resources?.Forms[name];
                if (xform != null)
                {
                    // For this subtype only the XForm's own dictionary is checked; other XForms go
                    // through IsXFormCovered, which also walks their content operators, so nested
                    // XForms are followed recursively.
                    if (xform.Subtype == ResourceStrings.GetString(936391999))
                    {
                        if (this.IsCovered(xform.EngineDict))
                        {
                            continue;
                        }

                        return false;
                    }

                    if (!this.IsXFormCovered(xform))
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Applies the same tests as AreOperatorsCovered to the page's top-level Do operators but
        /// records instead of returning; XForms is keyed by page number, so only the last uncovered
        /// XForm found on a page remains.
        /// </summary>
        private void AbsorbXForms(Page page)
        {
            Operators.Do doOperator = null;
            string name = null;

            foreach (Operator op in page.Contents)
            {
                doOperator = op as Operators.Do;
                if (doOperator == null)
                {
                    continue;
                }

                name = doOperator.Name;
                if (name == null)
                {
                    continue;
                }

                XForm xform = page.Resources?.Forms[name];
                if (xform != null)
                {
                    if (xform.Subtype == ResourceStrings.GetString(936391999))
                    {
                        if (!this.IsCovered(xform.EngineDict))
                        {
                            this._content.XForms[page.Number] = xform;
                        }
                    }
                    else if (!this.IsXFormCovered(xform))
                    {
                        this._content.XForms[page.Number] = xform;
                    }
                }
            }
        }

        private bool IsXFormCovered(XForm xform)
        {
            // A null XForm counts as uncovered; its operators are examined only after its own
            // dictionary is found covered.
            return xform == null ? false : this.IsCovered(xform.EngineDict) ? this.AreOperatorsCovered(xform.Contents, xform.Resources) : false;
        }

        /// <summary>
        /// Each entry is expected to hold four integers under this resource-string key, which are
        /// passed to IntegerRange in their stored order; an empty input gives an empty list.
        /// </summary>
        private IList<IntegerRange> GetRanges(List<INamedObjectCollection> signatureEntries)
        {
            int start;
            int firstLength;
            int secondStart;
            List<IntegerRange> ranges = new List<IntegerRange>();

            if (signatureEntries.Count == 0)
            {
                return ranges;
            }
            
            foreach (INamedObjectCollection sig in signatureEntries)
            {
                IItemList3 byteRange = sig[ResourceStrings.GetString(937287336)].GetLayout();
                start = byteRange[0].GetSource().IntegerValue();
                firstLength = byteRange[1].GetSource().IntegerValue();
                secondStart = byteRange[2].GetSource().IntegerValue();
                ranges.Add(new IntegerRange(start, firstLength, secondStart, byteRange[3].GetSource().IntegerValue()));
            }

            return ranges;
        }

        /// <summary>
        /// Represents result of the <see cref="UnsignedContentAbsorber"/> class execution.
        /// </summary>
        public sealed class Result
        {
            private bool _success;
            private UnsignedContent _content;
            private string _message;
            private SignaturesCoverage _entirelySignedState;

            /// <summary>
            /// Coverage starts as Undefined, Success as false and Message as null until
            /// TryGetContent sets them.
            /// </summary>
            internal Result()
            {
                this.SetCoverage(SignaturesCoverage.Undefined);
            }

            /// <summary>
            /// Gets the result of absorber execution.
            /// </summary>
            public bool Success
            {
                get
                {
                    return this._success;
                }
            }

            internal void SetSuccess(bool value)
            {
                this._success = value;
            }

            /// <summary>
            /// Gets object that contains found unsigned content
            /// in case of execution success.
            /// </summary>
            /// <seealso cref="Success"/>
            public UnsignedContent UnsignedContent
            {
                get
                {
                    return this._content;
                }
            }

            internal void SetUnsignedContent(UnsignedContent value)
            {
                this._content = value;
            }

            /// <summary>
            /// Gets the message describes incorrect execution.
            /// </summary>
            public string Message
            {
                get
                {
                    return this._message;
                }
            }

            internal void SetMessage(string value)
            {
                this._message = value;
            }

            /// <summary>
            /// Gets the <see cref="SignaturesCoverage"/> value.
            /// </summary>
            public SignaturesCoverage Coverage
            {
                get
                {
                    return this._entirelySignedState;
                }
            }

            internal void SetCoverage(SignaturesCoverage value)
            {
                this._entirelySignedState = value;
            }
        }

        /// <summary>
        /// Represents the content that is not covered with signature.
        /// </summary>
        public sealed class UnsignedContent
        {
            private List<Page> _pages;
            private List<WidgetAnnotation> _forms;
            private Dictionary<int, XForm> _xforms;
            private Dictionary<int, Annotation> _annotations;

            /// <summary>
            /// All four collections are created empty, so a result that returns before any scan
            /// still exposes non-null, empty collections.
            /// </summary>
            internal UnsignedContent()
            { 
                this.SetPageList(new List<Page>());
                this.SetForms(new List<WidgetAnnotation>());
                this.SetXForms(new Dictionary<int, XForm>());
                this.SetAnnotations(new Dictionary<int, Annotation>());
            }

            /// <summary>
            /// Gets the pages that have uncovered content.
            /// </summary>
            public List<Page> Pages
            {
                get
                {
                    return _pages;
                }
            }


            internal void SetPageList(List<Page> value)
            {
                _pages = value;
            }

            /// <summary>
            /// Gets the form fields that have uncovered widget annotations.
            /// </summary>
            public List<WidgetAnnotation> Forms
            {
                get
                {
                    return this._forms;
                }
            }

            internal void SetForms(List<WidgetAnnotation> value)
            {
                this._forms = value;
            }

            /// <summary>
            /// Gets the uncovered XForms.
            /// </summary>
            public Dictionary<int, XForm> XForms
            {
                get
                {
                    return this._xforms;
                }
            }

            /// <summary>
            /// Gets the uncovered annotations.
            /// </summary>
            public Dictionary<int, Annotation> Annotations
            {
                get
                {
                    return this._annotations;
                }
            }

            internal void SetAnnotations(Dictionary<int, Annotation> value)
            {
                this._annotations = value;
            }

            internal void SetXForms(Dictionary<int, XForm> dictionary)
            {
                this._xforms = dictionary;
            }
        }
    }
}
