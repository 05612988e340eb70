using DraneZo.Facades;
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Operators;
using DraneZo.Signatures;

namespace DraneZo.Security
{
    /// <summary>
    /// Finds content not covered by every signature's range. Each range is four integers read from
    /// the signature dictionary's ByteRange entry.
    /// </summary>
    public sealed class UnsignedContentAbsorber
    {
        /// <summary>
        /// Analysis result.
        /// </summary>
        public sealed class Result
        {
            private bool _Success;
            private UnsignedContent _UnsignedContent;
            private string _Message;
            private SignaturesCoverage _Coverage;

            internal Result()
            {
                // Coverage stays Undefined until an analysis step sets it.
                SetCoverage(SignaturesCoverage.Undefined);
            }

            /// <summary>
            /// Gets the criterion regarding whether the analysis was completed successfully or not.
            /// Does not mean that there is no unsigned content.
            /// </summary>        
            public bool Success
            {
                get { return _Success; }
            }

            internal void SetSuccess(bool success)
            {
                _Success = success;
            }

            /// <summary>
            /// Gets an absorbed unsigned content.
            /// </summary>
            public UnsignedContent UnsignedContent
            {
                get { return _UnsignedContent; }
            }

            internal void SetUnsignedContent(UnsignedContent unsignedContent)
            {
                _UnsignedContent = unsignedContent;
            }

            /// <summary>
            /// Gets an unsigned content message or an errors message.
            /// </summary>
            public string Message
            {
                get { return _Message; }
            }

            internal void SetMessage(string message)
            {
                _Message = message;
            }

            /// <summary>
            /// Gets an information regarding coverage of the document with signatures.
            /// </summary>
            public SignaturesCoverage Coverage
            {
                get { return _Coverage; }
            }

            internal void SetCoverage(SignaturesCoverage coverage)
            {
                _Coverage = coverage;
            }
        }

        /// <summary>
        /// Unsigned content.
        /// </summary>
        public sealed class UnsignedContent
        {
            private List<Page> _Pages;
            private List<WidgetAnnotation> _Forms;
            /// <summary>
            /// Keyed by page number, so a page holds at most one XForm. A later find on the same
            /// page replaces the earlier one.
            /// </summary>
            private Dictionary<int, XForm> _XForms;
            /// <summary>
            /// Keyed by page number like XForms, so only the last unsigned annotation found on a
            /// page is kept.
            /// </summary>
            private Dictionary<int, Annotation> _Annotations;

            /// <summary>
            /// All collections start empty, so a result returned early still exposes non-null,
            /// empty collections.
            /// </summary>
            internal UnsignedContent()
            {
                SetPages(new List<Page>());
                SetForms(new List<WidgetAnnotation>());
                SetXForms(new Dictionary<int, XForm>());
                SetAnnotations(new Dictionary<int, Annotation>());
            }

            /// <summary>
            /// Unsigned pages.
            /// </summary>
            public List<Page> Pages
            {
                get { return _Pages; }
            }

            internal void SetPages(List<Page> pages)
            {
                _Pages = pages;
            }

            /// <summary>
            /// Unsigned forms.
            /// </summary>
            public List<WidgetAnnotation> Forms
            {
                get { return _Forms; }
            }

            internal void SetForms(List<WidgetAnnotation> forms)
            {
                _Forms = forms;
            }

            /// <summary>
            /// Unsigned XForms with their page number.
            /// </summary>
            public Dictionary<int, XForm> XForms
            {
                get { return _XForms; }
            }

            internal void SetXForms(Dictionary<int, XForm> xForms)
            {
                _XForms = xForms;
            }

            /// <summary>
            /// Unsigned annotations with their page number.
            /// </summary>
            public Dictionary<int, Annotation> Annotations
            {
                get { return _Annotations; }
            }

            internal void SetAnnotations(Dictionary<int, Annotation> annotations)
            {
                _Annotations = annotations;
            }
        }

        private UnsignedContent _Content;
        private IList<ValidYandCoordinates> _Coordinates;
        private Document _Document;
        private PdfFileSignature _FileSignature;

        /// <summary>
        /// Ctor.
        /// </summary>
        /// <param name="signature">Signature for analysis.</param>
        public UnsignedContentAbsorber(PdfFileSignature signature)
        {
            var coordinates = new List<PdfDictionary>();
            // _Document is taken from the signature fields and stays null when there are none.
            // That is harmless because TryGetContent returns before using it when no ranges exist.
            foreach (SignatureName signatureName in signature.GetSignatureNames(true))
            {
                _Document = signatureName.GetSignatureField().Document;
                PdfDictionary signatureDictionary = signatureName.GetSignatureDictionary();
                // A signature without a dictionary adds no range and is ignored by every later
                // check.
                if (signatureDictionary != null)
                {
                    coordinates.Add(signatureDictionary);
                }
            }
            // Ranges are read once here, so every TryGetContent call uses the same set.
            _Coordinates = GetCoordinates(coordinates);
            _FileSignature = signature;
        }

        /// <summary>
        /// Tries to absorb unsigned content.
        /// </summary>
        /// <returns>Absorbing result.</returns>
        public Result TryGetContent()
        {
            // Each call builds fresh content, so results from earlier calls are not changed.
            _Content = new UnsignedContent();

            Result result = new Result();
            result.SetUnsignedContent(_Content);
            // This also catches signatures that all lack dictionaries, which are reported as no
            // signatures.
            if (_Coordinates.Count == 0)
            {
                result.SetSuccess(true);
                result.SetCoverage(SignaturesCoverage.Undefined);
                result.SetMessage("Document has no signatures.");
                return result;
            }

            //1. Verify signatures
            foreach (SignatureName name in _FileSignature.GetSignatureNames(true))
            {
                // One signature that fails verification stops the analysis, and no content is
                // collected.
                if (_FileSignature.VerifySignature(name) == false)
                {
                    result.SetSuccess(false);
                    result.SetMessage("There are corrupted signatures.");
                    result.SetCoverage(SignaturesCoverage.Undefined);
                    return result;
                }
            }
            //2. Detect signatures compromising
            SignaturesCompromiseDetector detector = new SignaturesCompromiseDetector(_FileSignature);
            CompromiseCheckResult compromiseResult;
            // Check returns true only for an entirely signed document without compromised
            // signatures, so nothing is searched.
            if (detector.Check(out compromiseResult))
            {
                result.SetSuccess(true);
                result.SetMessage("No unsigned content.");
                result.SetCoverage(SignaturesCoverage.EntirelySigned);
                return result;
            }
            //3. Check for unsigned XForm
            else if (compromiseResult.SignaturesCoverage == SignaturesCoverage.Undefined)
            {
                result.SetSuccess(false);
                result.SetMessage("Unsigned content absorb error.");
                result.SetCoverage(SignaturesCoverage.Undefined);
                return result;
            }

            // Every other outcome is treated as partial coverage and searched.
            result.SetCoverage(SignaturesCoverage.PartiallySigned);

            foreach (Page page in _Document.Pages)
            {
                // Pages without a Contents entry are skipped entirely, including their
                // annotations.
                if (page.EnginePage.GetCanvas().ContainsKey("Contents"))
                {
                    // The page's content XForms are searched only when no unsigned appearance
                    // already listed the page.
                    if (SearchUnsignedAppearances(page, result) == false)
                        SearchUnsignedXForm(page);
                    SearchUnsignedAnnotationXForm(page);
                }
            }

            // Form widgets belong to the document rather than a page, so they are checked once
            // after the page loop.
            SearchUnsignedForms();

            result.SetSuccess(true);
            return result;
        }

        /// <summary>
        /// Searches annotation appearance.
        /// </summary>
        /// <param name="page">Page to search.</param>
        /// <returns>True if found unsigned appearance.</returns>
        private bool SearchUnsignedAppearances(Page page, Result result)
        {
            bool isFounded = false;
            IStyleContext2 found = page.EnginePage.GetCanvas()["Contents"];
            // A focused entry is iterated as a list. The page is added once, at the first element
            // outside the ranges.
            if (found.IsFocused())
            {
                foreach (IStyleContext2 element in (INodeList)found)
                {
                    if (IsContainsRange(element.GetValue()) == false)
                    {
                        result.UnsignedContent.Pages.Add(page);
                        isFounded = true;
                        break;
                    }
                }
            }
            else
            {
                if (IsContainsRange(found.GetValue()) == false)
                {
                    result.UnsignedContent.Pages.Add(page);
                    isFounded = true;
                }
            }
            return isFounded;
        }

        /// <summary>
        /// Searches unsigned form.
        /// </summary>
        private void SearchUnsignedForms()
        {
            foreach (WidgetAnnotation annotation in _Document.Form)
            {
                // Signature fields are skipped, so they never appear among unsigned forms.
                if (annotation is DraneZo.Forms.SignatureField)
                    continue;

                // A widget outside the ranges is listed without checking its appearances. The
                // continue keeps it from being added twice.
                if (IsContainsRange(annotation.GetEngineObject()) == false)
                {
                    _Content.Forms.Add(annotation);
                    continue;
                }

                foreach (var xform in annotation.Appearance.Values)
                {
                    if (xform == null)
                        continue;

                    if (IsSignedXForm(xform) == false)
                    {
                        _Content.Forms.Add(annotation);
                        // The break keeps a widget listed once, however many of its appearances
                        // are unsigned.
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Searches unsigned XForm.
        /// </summary>
        /// <param name="page">Page to search.</param>
        private void SearchUnsignedAnnotationXForm(Page page)
        {
            foreach (Annotation annotation in page.Annotations)
            {
                // Widgets are left to SearchUnsignedForms, so they are not reported twice.
                if (annotation is WidgetAnnotation)
                    continue;

                if (IsContainsRange(annotation.GetEngineObject()) == false)
                {
                    _Content.Annotations[page.Number] = annotation;
                    continue;
                }

                foreach (var xform in annotation.Appearance.Values)
                {
                    if (xform == null)
                        continue;

                    if (IsSignedXForm(xform) == false)
                    {
                        _Content.Annotations[page.Number] = annotation;
                        break;
                    }
                }

                // The sound stream is checked even when the annotation passed. A missing stream
                // counts as covered here, unlike IsContainsRange, which treats null as uncovered.
                SoundAnnotation sa = annotation as SoundAnnotation;
                if (   sa != null 
                    && sa.SoundData != null 
                    && sa.SoundData.GetStream() != null 
                    && IsContainsRange(sa.SoundData.GetStream().GetEngineObject()) == false)
                {
                    _Content.Annotations[page.Number] = annotation;
                }
            }
        }

        /// <summary>
        /// Verifies that coordinates range contains item range of required coordinates.
        /// </summary>
        private bool IsContainsRange(IContentElement range)
        {
            // A null element counts as uncovered, and so does everything when there are no ranges.
            if (range == null || _Coordinates.Count == 0)
                return false;

            // An element must lie inside the range of every signature, not just one. With two
            // signatures, an element inside only the first is reported unsigned.
            foreach (ValidYandCoordinates coordinate in _Coordinates)
            {
                if (coordinate.IsInRange(range) == false)
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Checks that the XForms drawn by a specified set of operators are covered by the signatures.
        /// </summary>
        /// <param name="operators">Operators to check.</param>
        /// <param name="resources">Gets access to the resources available to a page or other.</param>
        /// <returns>False if discrepancy was found, otherwise true.</returns>
        private bool IsSignedOperators(OperatorCollection operators, Resources resources)
        {
            Do currentDo = null;
            string currentDoName = null;
            //Look XForm
            foreach (Operator op in operators)
            {
                // Only Do operators draw XObjects, so every other operator is skipped.
                if ((currentDo = op as Do) == null)
                    continue;
                if ((currentDoName = currentDo.Name) == null)
                    continue;
                // Null resources give a null form, so the operator is skipped.
                XForm xform = resources?.Forms[currentDoName];
                if (xform != null)
                {
                    //if there is nested form and found discrepancy, then return false
                    if (xform.Subtype == "Form")
                    {
                        // The first discrepancy ends the scan.
                        if (IsContainsRange(xform.EngineObject) == false)
                            return false;
                    }
                    else
                    {
                        if (IsSignedXForm(xform) == false)
                            return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Searches unsigned XForm.
        /// </summary>
        /// <param name="page">Page to search.</param>
        private void SearchUnsignedXForm(Page page)
        {
            Do currentDo = null;
            string currentDoName = null;

            //looking form to XForms
            foreach (Operator op in page.Contents)
            {
                if ((currentDo = op as Do) == null)
                    continue;
                if ((currentDoName = currentDo.Name) == null)
                    continue;
                // The rules match IsSignedOperators, but findings are recorded against the page
                // instead of ending the scan.
                XForm xform = page.Resources?.Forms[currentDoName];
                if (xform != null)
                {
                    if (xform.Subtype == "Form")
                    {
                        if (IsContainsRange(xform.EngineObject) == false)
                            _Content.XForms[page.Number] = xform;
                    }
                    else
                    {
                        if (IsSignedXForm(xform) == false)
                            _Content.XForms[page.Number] = xform;
                    }
                }
            }
        }

        /// <summary>
        /// Checks that an XForm area is covered by the signatures.
        /// </summary>
        /// <param name="form">Form to check.</param>
        /// <returns>True if XForm is signed, otherwise false.</returns>
        private bool IsSignedXForm(XForm form)
        {
            // A null form counts as unsigned.
            if (form == null)
                return false;
            if (IsContainsRange(form.EngineObject) == false)
                return false;
            // A form is signed only when its own object and every XForm it draws are inside the
            // ranges.
            return IsSignedOperators(form.Contents, form.Resources);
        }

        /// <summary>
        /// Gets coordinates of signature default covered area.
        /// </summary>
        /// <param name="coordinates">List of signature dictionaries.</param>
        /// <returns>List of valid coordinates.</returns>
        private IList<ValidYandCoordinates> GetCoordinates(List<PdfDictionary> coordinates)
        {
            // Each dictionary must hold a ByteRange array with at least four numbers. They are read
            // in the order x, y, w, h, and the ranges keep signature order.
            int x, y, w, h;
            List<ValidYandCoordinates> yAndCoordinates = new List<ValidYandCoordinates>();
            if (coordinates.Count == 0)
            {
                return yAndCoordinates;
            }

            foreach (PdfDictionary signatureDictionary in coordinates)
            {
                INodeList ta = signatureDictionary["ByteRange"].ToNodeList();
                x = ta[0].ToNumber().GetInt();
                y = ta[1].ToNumber().GetInt();
                w = ta[2].ToNumber().GetInt();
                h = ta[3].ToNumber().GetInt();
                yAndCoordinates.Add(new ValidYandCoordinates(x, y, w, h));
            }
            return yAndCoordinates;
        }
    }
}
