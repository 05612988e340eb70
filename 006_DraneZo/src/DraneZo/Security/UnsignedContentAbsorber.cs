/*
 * Finds the parts of a signed PDF that lie outside its signatures' byte ranges. The constructor
 * turns the ByteRange of each signature field that has a value into an OffsetRange list, and it
 * keeps the signature's document. TryGetContent verifies every signature and asks
 * SignaturesCompromiseDetector whether coverage is complete. Only when coverage is partial does it
 * walk each page's content streams, Do-referenced XObjects and annotations, and then the form's
 * widgets. Each candidate goes through an IsSignedXForm overload, and the items judged unsigned
 * are stored in the UnsignedContent shared with the returned Result.
 */
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Forms;
using DraneZo.Operators;
using DraneZo.Signatures;

// ReSharper disable once CheckNamespace
namespace DraneZo.Security;

/// <summary>
/// Absorbs unsigned content from PDF document.
/// </summary>
public sealed class UnsignedContentAbsorber
{
    /// <summary>
    /// Created afresh by each TryGetContent call and handed to its Result, so the helpers that add
    /// to this instance fill the returned result.
    /// </summary>
    private UnsignedContent _unsignedContent;
    
    /// <summary>
    /// Built once in the constructor. An empty list makes TryGetContent return early and makes
    /// every IsSignedXForm range check answer false.
    /// </summary>
    private IList<OffsetRange> _signedByteRanges;

    /// <summary>
    /// Taken from the signature fields in the constructor, and the last one read wins. It is always
    /// set when the range list is non-empty, because a range can only come from a loop pass that
    /// also sets this field.
    /// </summary>
    private Document  _document;

    /// <summary>
    /// Kept so TryGetContent can re-read the signature names, verify each one and build the
    /// compromise detector.
    /// </summary>
    private PdfFileSignature _pdfFileSignature;
    
    /// <summary>
    /// Create a new instance of <see cref="UnsignedContentAbsorber"/>.
    /// And initializes byte ranges of signed areas.
    /// </summary>
    /// <param name="signature">PDF Signature.</param>
    public UnsignedContentAbsorber(PdfFileSignature signature)
    {
        // Collects the field value dictionaries. Names whose value is null add no range.
        var signedByteRanges = new List<INamedValueMap>();

        var signatureNames = signature.GetSignatureNames(true);
        _pdfFileSignature = signature;
        foreach (var signatureName in signatureNames)
        {
            _document = signatureName.GetSignatureField().DocumentSource2;
            var singedByteRange =  signatureName.GetFieldValue();
            if (singedByteRange != null)
            {
                signedByteRanges.Add(singedByteRange);
            }
        }
        
        this._signedByteRanges = CalculateSignedByteRanges(signedByteRanges);
    }
        
    /// <summary>
    /// Try to get unsigned content.
    /// </summary>
    /// <returns>The result of absorbing the unsigned content.</returns>
    public Result TryGetContent()
    {
        SignatureName signatureName = default;
        
        _unsignedContent = new UnsignedContent();

        var result = new Result();
        result.SetUnsignedContent(_unsignedContent);
        
        // No ranges means no signature values were found. The call then counts as a success with
        // Undefined coverage and empty content.
        if (_signedByteRanges.Count == 0)
        {
            result.SetSuccess(true);
            result.SetCoverage(SignaturesCoverage.Undefined);
            result.SetMessage("No signatures.");
            return result;
        }
                
        // The first signature that fails VerifySignature ends the call with failure. Later
        // signatures are not checked and no content is collected.
        foreach (var signatureName1 in _pdfFileSignature.GetSignatureNames(true))
        {
            signatureName = signatureName1;
            if (_pdfFileSignature.VerifySignature(signatureName))
            {
                continue;
            }
            result.SetSuccess(false);
            result.SetMessage("Invalid digital signature.");
            result.SetCoverage(SignaturesCoverage.Undefined);
            return result;
        }
            
        var signaturesCompromiseDetector = new SignaturesCompromiseDetector(_pdfFileSignature);
        // Check returns true for complete coverage with no compromised signature. Nothing can then
        // be unsigned, so the content lists stay empty.
        if (signaturesCompromiseDetector.Check(out var compromiseCheckResult))
        {
            result.SetSuccess(true);
            result.SetMessage("The document is unsigned. It contains no unsigned content.");
            result.SetCoverage(SignaturesCoverage.EntirelySigned);
            return result;
        }

        // Undefined coverage here arises, for example, when the detector found a compromised
        // signature. In that case content is not searched and the call fails.
        if (compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.Undefined)
        {
            result.SetSuccess(false);
            result.SetMessage("Unsigned content could not be retrieved.");
            result.SetCoverage(SignaturesCoverage.Undefined);
            return result;
        }

        result.SetCoverage(SignaturesCoverage.PartiallySigned);
        
        foreach (var page in _document.Pages)
        {
            // Only pages whose dictionary holds "Contents" are examined. Other pages are never
            // listed and their images and annotations are not searched.
            if (page.EnginePage.GetDictionary().ContainsKey("Contents"))
            {
                // A page whose own content stream is unsigned is listed as a whole. Its
                // Do-referenced images and forms are searched only when the page was not listed.
                if (!TryAddUnsignedXForms(page, result))
                {
                    TryAddUnsignedImages(page);
                }
                
                // Annotations are searched whether or not the page was listed.
                TryAddUnsignedAnnotation(page);
            }
        }
            
        // Widgets are searched once for the whole document, after all pages.
        TryAddUnsignedWidgetAnnotation();

        result.SetSuccess(true);

        return result;
    }
    
    private bool TryAddUnsignedXForms(Page page, Result result)
    {
        var got = false;
        IStreamObject resources = page.EnginePage.GetDictionary()["Contents"];

        // HasSdl is true for a Contents array. There, the first element whose GetWav value is not
        // judged signed lists the page once and ends the loop. A single stream is tested directly.
        if (resources.HasSdl())
        {
            foreach (IStreamObject key in (IMutableNodeList)resources)
            {
                if (!IsSignedXForm(key.GetWav()))
                {
                    result.UnsignedContent.Pages.Add(page);
                    got = true;
                    break;
                }
            }
        }
        else if (!IsSignedXForm(resources.GetWav()))
        {
            result.UnsignedContent.Pages.Add(page);
            got = true;
        }

        return got;
    }

    private void TryAddUnsignedWidgetAnnotation()
    {
        WidgetAnnotation unsignedField = default;
        // Signature fields are skipped. A field outside the signed ranges is added once. A field
        // inside them is added once when any of its appearances lies outside them.
        foreach (WidgetAnnotation field in _document.Form)
        {
            unsignedField = field;

            if (unsignedField is SignatureField)
            {
                continue;
            }

            if (!IsSignedXForm(unsignedField.GetRange()))
            {
                _unsignedContent.Forms.Add(unsignedField);
                continue;
            }

            // Added widget annotation appearances (hidden form field appearance).
            foreach (var form in unsignedField.Appearance.Values)
            {
                // Null appearance entries are skipped rather than treated as unsigned.
                if (form != null && !IsSignedXForm(form))
                {
                    _unsignedContent.Forms.Add(unsignedField);
                    break;
                }
            }
        }
    }

    private void TryAddUnsignedAnnotation(Page page)
    {
        Annotation unsignedAnnotation = default;
        foreach (var annotation in page.Annotations)
        {
            unsignedAnnotation = annotation;
            // Widgets are handled by TryAddUnsignedWidgetAnnotation, which walks the form instead
            // of the page.
            if (unsignedAnnotation is WidgetAnnotation)
            {
                continue;
            }

            if (!IsSignedXForm(unsignedAnnotation.GetRange()))
            {
                // Annotations are keyed by page number, so each page holds at most one. A later
                // unsigned annotation on the same page replaces an earlier one.
                _unsignedContent.Annotations[page.Number] = unsignedAnnotation;
                continue;
            }

            // An annotation whose own range is signed is still stored when any non-null appearance
            // is not signed.
            foreach (var form in unsignedAnnotation.Appearance.Values)
            {
                if (form != null && !IsSignedXForm(form))
                {
                    _unsignedContent.Annotations[page.Number] = unsignedAnnotation;
                }
            }
            
            // Added the private stream annotation.
            if (unsignedAnnotation is SoundAnnotation soundAnnotation &&
                soundAnnotation.SoundData != null &&
                soundAnnotation.SoundData.GetStream() != null &&
                !IsSignedXForm(soundAnnotation.SoundData.GetStream().GetRange()))
            {
                _unsignedContent.Annotations[page.Number] = unsignedAnnotation;
            }
        }
    }

    /// <summary>
    /// A range counts as signed only when it is non-null, at least one signed range exists, and
    /// every signed range reports that it contains it. With two signatures, a range inside the
    /// first but not the second is unsigned.
    /// </summary>
    private bool IsSignedXForm(IChannelState r)
    {
        if (r == null || _signedByteRanges.Count == 0)
        {
            return false;
        }

        foreach (var byteRange in _signedByteRanges)
        {
            if (!byteRange.Contains(r))
            {
                return false;
            }
        }

        return true;
    }
    
    /// <summary>
    /// Returns false at the first Do whose named XObject is unsigned. Do operators with no name, or
    /// whose name finds nothing in the resources (or where there are no resources), are skipped.
    /// Form subtypes are judged by their own range only, while other XObjects go through the XForm
    /// overload, which also walks their contents. A list with no failing Do yields true.
    /// </summary>
    private bool IterateSignedXForms(OperatorCollection operators, Resources resources)
    {
        Do doOperator = default;
        string xFormName = default;
        
        foreach (var op in operators)
        {
            if (op is not Do dos)
            {
                continue;
            }
            doOperator = dos;
            
            var name = doOperator.Name;
            xFormName = name;
            if (xFormName == null) continue;

            var xForm = resources?.Forms[xFormName];

            if (xForm == null) continue;
            
            if (xForm.Subtype == "Form")  // IsForm
            {
                if (IsSignedXForm(xForm.Range))
                {
                    continue;
                }
            }
            else if (IsSignedXForm(xForm)) // IsImage
            {
                continue;
            }

            return false;
        }

        return true;
    }

    /// <summary>
    /// Unlike IterateSignedXForms, this walk does not stop. Every unsigned Do target is stored
    /// under the page number, so a later one replaces an earlier one on the same page.
    /// </summary>
    private void TryAddUnsignedImages(Page page)
    {
        Do doOperator = default;
        string xFormName = default;
        
        foreach (var op in page.Contents)
        {
            if (op is not Do dos)
            {
                continue;
            }
            doOperator = dos;
            
            var name = doOperator.Name;
            xFormName = name;
            if (xFormName == null) continue;
            
            var xForm = page.Resources?.Forms[xFormName];
            if (xForm == null) continue;

            if (xForm.Subtype == "Form")  // IsForm
            {
                IChannelState bbox = xForm.Range;
                if (!IsSignedXForm(bbox))
                {
                    // Because XObject ImageForm in PDF is still xform.
                    _unsignedContent.XForms[page.Number] = xForm;
                }
            }
            else if (!IsSignedXForm(xForm)) // IsImage
            {
                _unsignedContent.XForms[page.Number] = xForm;
            }
        }
    }

    /// <summary>
    /// A null XForm, or one whose own range is not signed, counts as unsigned. Otherwise it is
    /// signed only if everything its contents draw through Do is signed too.
    /// </summary>
    private bool IsSignedXForm(XForm xform)
    {
        if (xform == null || !IsSignedXForm(xform.Range))
        {
            return false; // The XForm is unsigned.
        }

        var operators = xform.Contents;
        var resource = xform.Resources;

        return IterateSignedXForms(operators, resource);
    }
    
    /// <summary>
    /// Each PDF ByteRange array holds start and length of the bytes before the signature value,
    /// then start and length of the bytes after it. For example, [0, 100, 200, 50] becomes
    /// OffsetRange(0, 100, 200, 50). Empty input gives an empty list.
    /// </summary>
    private IList<OffsetRange> CalculateSignedByteRanges(List<INamedValueMap> singedByteRangeArrays)
    {
        if (singedByteRangeArrays.Count == 0)
        {
            return new List<OffsetRange>();
        }
        
        var signedByteRanges = new List<OffsetRange>();
        int startA, sizeA, startB, sizeB;
        foreach(var sbra in singedByteRangeArrays)
        {
            var sbr = sbra["ByteRange"].GetSdl();
            startA = sbr[0].GetSm().GetInteger();
            sizeA = sbr[1].GetSm().GetInteger(); 
            startB = sbr[2].GetSm().GetInteger();
            sizeB = sbr[3].GetSm().GetInteger();
            signedByteRanges.Add(new OffsetRange(startA, sizeA, startB, sizeB));
        }
        
        return signedByteRanges;
    }
    
    /// <summary>
    /// Result of the TryGetContent method.
    /// </summary>
    public sealed class Result
    {
        private bool _success;
        
        private UnsignedContent _unsignedContent;

        private string _message;
        
        private SignaturesCoverage _signaturesCoverage;
        
        /// <summary>
        /// Coverage starts as Undefined and Success as false until TryGetContent sets them.
        /// </summary>
        internal Result()
        {
            SetCoverage(SignaturesCoverage.Undefined);
        }

        /// <summary>
        /// Returns true if can successfully absorb unsigned content, otherwise false.
        /// </summary>
        public bool Success => _success;

        internal void SetSuccess(bool success)
        {
            _success = success;
        }

        /// <summary>
        /// Contents that do not intersect with signed byte ranges.
        /// </summary>
        public UnsignedContent UnsignedContent => _unsignedContent;

        internal void SetUnsignedContent(UnsignedContent unsignedContent)
        {
            _unsignedContent = unsignedContent;
        }

        /// <summary>
        /// Message.
        /// </summary>
        public string Message => _message;

        internal void SetMessage(string message)
        {
            _message = message;
        }

        /// <summary>
        /// Returns the signatures coverage.
        /// </summary>
        public SignaturesCoverage Coverage => _signaturesCoverage;

        internal void SetCoverage(SignaturesCoverage signaturesCoverage)
        {
            _signaturesCoverage = signaturesCoverage;
        }
    }

    /// <summary>
    /// Result of all unsigned content.
    /// </summary>
    public sealed class UnsignedContent
    {
        /// <summary>
        /// Unsigned pages.
        /// </summary>
        private List<Page> _pages;
        
        /// <summary>
        /// Unsigned form fields.
        /// </summary>
        private List<WidgetAnnotation> _forms;

        /// <summary>
        /// Unsigned XForms (like images).
        /// </summary>
        private Dictionary<int, XForm> _xForms;
        
        /// <summary>
        /// Unsigned annotations.
        /// </summary>
        private Dictionary<int, Annotation> _annotations;
        
        /// <summary>
        /// All four collections start empty, so an early return from TryGetContent still hands out
        /// non-null lists and dictionaries.
        /// </summary>
        internal UnsignedContent()
        {
            SetPages(new List<Page>());
            SetForms(new List<WidgetAnnotation>());
            SetXForms(new Dictionary<int, XForm>());
            SetAnnotations(new Dictionary<int, Annotation>());
        }

        /// <summary>
        ///  Get unsigned pages.
        /// </summary>
        public List<Page> Pages => _pages;

        internal void SetPages(List<Page> pages)
        {
            _pages = pages;
        }
        
        /// <summary>
        /// Get unsigned form fields.
        /// </summary>
        public List<WidgetAnnotation> Forms => _forms;

        internal void SetForms(List<WidgetAnnotation> forms)
        {
            _forms = forms;
        }
        
        /// <summary>
        /// Get unsigned XForms (like images).
        /// </summary>
        public Dictionary<int, XForm> XForms => _xForms;

        internal void SetXForms(Dictionary<int, XForm> xForms)
        {
            _xForms = xForms;
        }
        
        /// <summary>
        /// Get unsigned annotations.
        /// </summary>
        public Dictionary<int, Annotation> Annotations => _annotations;

        internal void SetAnnotations(Dictionary<int, Annotation> annotations)
        {
            _annotations = annotations;
        }
    }
}
