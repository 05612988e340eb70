/*
 * Reports which parts of a signed file lie outside its signatures' byte ranges. The constructor
 * reads each signature's range array once into byteRanges and remembers the owning document.
 * TryGetContent then runs its checks in order: no ranges, per-signature verification, then the
 * compromise detector. Only when coverage is partial does it walk the pages, their content-stream
 * XForms and annotations, and finally the form fields. Everything reduces to IsSigned, where an
 * element counts as signed only when every byte range contains it, and IsXFormSigned and
 * AreOperatorsSigned recurse into nested XForms. Findings accumulate in one UnsignedContent
 * instance shared by the collectors and handed out through Result.
 */
using System.Collections.Generic;
using DraneZo.Annotations;
using DraneZo.Facades;
using DraneZo.Forms;
using DraneZo.Operators;
using DraneZo.Signatures;

namespace DraneZo.Security;

/// <summary>
/// Represents analyser that looks for unsigned content in a file.
/// </summary>
public sealed class UnsignedContentAbsorber
{
    /// <summary>
    /// Represents result of analysing the file for unsigned content.
    /// </summary>
    public sealed class Result
    {
        /// <summary>
        /// Stays false until TryGetContent sets it; false marks a failed verification or an
        /// unclassified signature layout, not the presence of unsigned content.
        /// </summary>
        private bool success;

        private UnsignedContent unsignedContent;

        private string message;

        private SignaturesCoverage coverage;

        internal Result()
        {
            // Coverage starts as Undefined, and TryGetContent raises it to PartiallySigned or
            // EntirelySigned only on the paths that establish it.
            SetCoverage(SignaturesCoverage.Undefined);
        }

        /// <summary>
        /// Gets a value indicating whether OCSP check has succeeded.
        /// </summary>
        public bool Success => success;

        internal void SetSuccess(bool value)
        {
            success = value;
        }

        /// <summary>
        /// Gets a <see cref="T:DraneZo.Security.UnsignedContentAbsorber.UnsignedContent" /> instance.
        /// </summary>
        public UnsignedContent UnsignedContent => unsignedContent;

        internal void SetUnsignedContent(UnsignedContent value)
        {
            unsignedContent = value;
        }

        /// <summary>
        /// Gets result message.
        /// </summary>
        public string Message => message;

        internal void SetMessage(string value)
        {
            message = value;
        }

        /// <summary>
        /// Gets signatures coverage.
        /// </summary>
        public SignaturesCoverage Coverage => coverage;

        internal void SetCoverage(SignaturesCoverage value)
        {
            coverage = value;
        }
    }

    /// <summary>
    /// Represents an unsigned content that is contained in the file.
    /// </summary>
    public sealed class UnsignedContent
    {
        /// <summary>
        /// A page is added at most once per analysis, because each page is visited once and
        /// AddIfPageUnsigned stops at the first unsigned box.
        /// </summary>
        private List<Page> pages;

        private List<WidgetAnnotation> forms;

        /// <summary>
        /// Keyed by page number, so only one XForm per page is kept; a later unsigned XForm on the
        /// same page replaces an earlier one.
        /// </summary>
        private Dictionary<int, XForm> xForms;

        /// <summary>
        /// Keyed by page number like XForms, so a later unsigned annotation on the same page
        /// replaces an earlier one.
        /// </summary>
        private Dictionary<int, Annotation> annotations;

        internal UnsignedContent()
        {
            // All four collections start empty, so the getters never return null and a file with
            // no unsigned content yields empty collections.
            SetPages(new List<Page>());
            SetForms(new List<WidgetAnnotation>());
            SetXForms(new Dictionary<int, XForm>());
            SetAnnotations(new Dictionary<int, Annotation>());
        }

        /// <summary>
        /// Gets a <see cref="T:System.Collections.Generic.List`1" /> of <see cref="T:DraneZo.Page" />s that are
        /// unsigned.
        /// If the page refers to the unsigned form or annotation, it is also returned.
        /// </summary>
        public List<Page> Pages => pages;

        internal void SetPages(List<Page> value)
        {
            pages = value;
        }

        /// <summary>
        /// Gets a <see cref="T:System.Collections.Generic.List`1" /> of
        /// <see cref="T:DraneZo.Annotations.WidgetAnnotation" />s that are unsigned forms.
        /// </summary>
        public List<WidgetAnnotation> Forms => forms;

        internal void SetForms(List<WidgetAnnotation> value)
        {
            forms = value;
        }

        /// <summary>
        /// Gets a <see cref="T:System.Collections.Generic.Dictionary`2" /> of XFroms that are unsigned.
        /// The key is a page number containing the XForm.
        /// </summary>
        public Dictionary<int, XForm> XForms => xForms;

        internal void SetXForms(Dictionary<int, XForm> value)
        {
            xForms = value;
        }

        /// <summary>
        /// Gets a <see cref="T:System.Collections.Generic.Dictionary`2" /> of annotations that are unsigned.
        /// The key is a page number containing the annotation.
        /// </summary>
        public Dictionary<int, Annotation> Annotations => annotations;

        internal void SetAnnotations(Dictionary<int, Annotation> value)
        {
            annotations = value;
        }
    }

    /// <summary>
    /// Recreated on every TryGetContent call, so a Result from an earlier call keeps its own
    /// collections.
    /// </summary>
    private UnsignedContent unsignedContent;

    /// <summary>
    /// Built once in the constructor; an empty list means no signature carried data, and IsSigned
    /// then reports everything as unsigned.
    /// </summary>
    private IList<ByteRange> byteRanges;

    /// <summary>
    /// Set from the owner document of each signature field in turn, so the last one wins; it stays
    /// null when there are no signature names, and TryGetContent returns before the page walk in
    /// that case because byteRanges is then empty.
    /// </summary>
    private Document document;

    private PdfFileSignature fileSignature;

    /// <summary>
    /// Initializes a new instance of the <see cref="T:DraneZo.Security.UnsignedContentAbsorber" /> class.
    /// </summary>
    /// <param name="signature">
    /// <see cref="T:DraneZo.Facades.PdfFileSignature" /> object that represents the file for analysis.
    /// </param>
    public UnsignedContentAbsorber(PdfFileSignature signature)
    {
        List<IPropertyMap> list = new List<IPropertyMap>();
        foreach (SignatureName signatureName in (IEnumerable<SignatureName>)(fileSignature = signature).GetSignatureNames(true))
        {
            document = signatureName.GetSignatureField().OwnerDocument;
            IPropertyMap signatureData = signatureName.GetSignatureData();
            // Signatures without data still set document but add no byte range.
            if (signatureData != null)
            {
                list.Add(signatureData);
            }
        }
        byteRanges = GetByteRanges(list);
    }

    /// <summary>
    /// Attempts to absorb unsigned content from the file.
    /// </summary>
    /// <returns>
    /// A <see cref="T:DraneZo.Security.UnsignedContentAbsorber.Result" /> object that represents the result of
    /// the file analysis.
    /// </returns>
    public Result TryGetContent()
    {
        unsignedContent = new UnsignedContent();
        Result result = new Result();
        result.SetUnsignedContent(unsignedContent);
        // No byte ranges means nothing is covered; this counts as a successful analysis with
        // Undefined coverage and empty collections.
        if (byteRanges.Count == 0)
        {
            result.SetSuccess(value: true);
            result.SetCoverage(SignaturesCoverage.Undefined);
            result.SetMessage("File is entirely unsigned.");
            return result;
        }
        // Any signature that fails VerifySignature ends the analysis as a failure before coverage
        // or content is examined.
        foreach (SignatureName signatureName in fileSignature.GetSignatureNames(true))
        {
            if (!fileSignature.VerifySignature(signatureName))
            {
                result.SetSuccess(value: false);
                result.SetMessage("At least one of the signatures is corrupted.");
                result.SetCoverage(SignaturesCoverage.Undefined);
                return result;
            }
        }
        // Check returning true here means every signature verified and the ranges together cover
        // the whole file, so there is nothing to collect.
        if (new SignaturesCompromiseDetector(fileSignature).Check(out var compromiseCheckResult))
        {
            result.SetSuccess(value: true);
            result.SetMessage("There are no unsigned content as the file is signed and all signatures are valid.");
            result.SetCoverage(SignaturesCoverage.EntirelySigned);
            return result;
        }
        // After a failed Check, Undefined comes from the detector rejecting at least one
        // signature; only PartiallySigned lets the content walk proceed.
        if (compromiseCheckResult.SignaturesCoverage == SignaturesCoverage.Undefined)
        {
            result.SetSuccess(value: false);
            result.SetMessage("Cannot validate OCSP as the file was signed using different tool that is not compatible with Aspose logic. Please ensure that the file is validated with Adobe Acrobat.");
            result.SetCoverage(SignaturesCoverage.Undefined);
            return result;
        }
        result.SetCoverage(SignaturesCoverage.PartiallySigned);
        foreach (Page page in document.Pages)
        {
            // Pages whose resources lack this entry are skipped entirely, including their
            // annotations.
            if (!page.ResourcesObject.ToPropertyMap().ContainsKey(ResourceStrings.GetString(9389127)))
            {
                continue;
            }
            // XForms are checked only when the page itself was not already reported, while
            // annotations are checked on every page that reaches this point.
            if (!AddIfPageUnsigned(page, result))
            {
                CollectUnsignedXForms(page);
            }
            CollectUnsignedAnnotations(page);
        }
        // Form fields are collected once from the document's form after the page walk, not per
        // page.
        CollectUnsignedForms();
        result.SetSuccess(value: true);
        return result;
    }

    /// <summary>
    /// Reads the same resource entry the caller tested, which may be a single object or an array,
    /// and returns true when it added the page.
    /// </summary>
    private bool AddIfPageUnsigned(Page page, Result result)
    {
        bool flag = false;
        PdfObject pdfObject = page.ResourcesObject.ToPropertyMap()[ResourceStrings.GetString(9389127)];
        if (pdfObject.IsArray())
        {
            foreach (PdfObject item in (INodeList2)pdfObject)
            {
                IVisualElement box = item.ToVisualElement();
                if (!IsSigned(box))
                {
                    result.UnsignedContent.Pages.Add(page);
                    flag = true;
                    // One unsigned element is enough; break keeps the page from being added twice.
                    break;
                }
            }
        }
        else
        {
            IVisualElement box2 = pdfObject.ToVisualElement();
            if (!IsSigned(box2))
            {
                result.UnsignedContent.Pages.Add(page);
                flag = true;
            }
        }
        return flag;
    }

    private void CollectUnsignedForms()
    {
        foreach (WidgetAnnotation field in (IEnumerable<WidgetAnnotation>)document.Form)
        {
            // Signature fields are never reported as unsigned forms.
            if (field is SignatureField)
            {
                continue;
            }
            // A field whose rectangle is signed is still reported once when any non-null
            // appearance is not signed.
            if (IsSigned(field.GetRectElement()))
            {
                foreach (XForm current in field.Appearance.Values)
                {
                    if (current != null && !IsXFormSigned(current))
                    {
                        unsignedContent.Forms.Add(field);
                        break;
                    }
                }
            }
            else
            {
                // An unsigned rectangle reports the field without looking at its appearances.
                unsignedContent.Forms.Add(field);
            }
        }
    }

    private void CollectUnsignedAnnotations(Page page)
    {
        foreach (Annotation annotation in page.Annotations)
        {
            // Widget annotations are skipped here; form fields are reported by
            // CollectUnsignedForms.
            if (annotation is WidgetAnnotation)
            {
                continue;
            }
            // With a signed rectangle, the annotation is still reported when any non-null
            // appearance is unsigned, or when it is a sound annotation whose sound stream exists
            // and is not signed; the continue below skips the final assignment in every other
            // case.
            if (IsSigned(annotation.GetRectElement()))
            {
                foreach (XForm value in annotation.Appearance.Values)
                {
                    if (value != null && !IsXFormSigned(value))
                    {
                        // Each unsigned appearance writes the same key, so the loop needs no
                        // break.
                        unsignedContent.Annotations[page.Number] = annotation;
                    }
                }
                if (!(annotation is SoundAnnotation soundAnnotation) || soundAnnotation.SoundData == null || soundAnnotation.SoundData.GetStream() == null || IsSigned(soundAnnotation.SoundData.GetStream().ToVisualElement()))
                {
                    continue;
                }
            }
            // Reached when the rectangle is unsigned or when a sound annotation's stream fails the
            // signed test.
            unsignedContent.Annotations[page.Number] = annotation;
        }
    }

    /// <summary>
    /// Signed means contained in every byte range, not just one: with ranges A and B, a box inside
    /// A but outside B returns false. A null box or an empty range list counts as unsigned.
    /// </summary>
    private bool IsSigned(IVisualElement box)
    {
        if (box == null || byteRanges.Count == 0)
        {
            return false;
        }
        foreach (ByteRange byteRange in byteRanges)
        {
            if (!byteRange.Contains(box))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Walks Do operators only, ignoring names that resolve to no XForm or that cannot be resolved
    /// because resources is null. An XForm of the subtype named by the resource string is judged by
    /// its bounding box alone, while any other XForm recurses through IsXFormSigned, so nested
    /// forms must be signed at every level. A content stream with no Do operators returns true.
    /// </summary>
    private bool AreOperatorsSigned(OperatorCollection operators, Resources resources)
    {
        Do @do = null;
        string text = null;
        foreach (Operator @operator in operators)
        {
            @do = @operator as Do;
            if (@do == null)
            {
                continue;
            }
            text = @do.Name;
            if (text == null)
            {
                continue;
            }
            XForm xForm = resources?.Forms[text];
            if (xForm == null)
            {
                continue;
            }
            if (xForm.Subtype == ResourceStrings.GetString(9176794))
            {
                if (IsSigned(xForm.BBoxElement))
                {
                    continue;
                }
                return false;
            }
            if (!IsXFormSigned(xForm))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Same walk as AreOperatorsSigned over the page's own content, but it records each unsigned
    /// XForm instead of stopping at the first.
    /// </summary>
    private void CollectUnsignedXForms(Page page)
    {
        Do @do = null;
        string text = null;
        foreach (Operator contents in page.Contents)
        {
            @do = contents as Do;
            if (@do == null)
            {
                continue;
            }
            text = @do.Name;
            if (text == null)
            {
                continue;
            }
            XForm xForm = page.Resources?.Forms[text];
            if (xForm == null)
            {
                continue;
            }
            if (xForm.Subtype == ResourceStrings.GetString(9176794))
            {
                if (!IsSigned(xForm.BBoxElement))
                {
                    unsignedContent.XForms[page.Number] = xForm;
                }
            }
            else if (!IsXFormSigned(xForm))
            {
                unsignedContent.XForms[page.Number] = xForm;
            }
        }
    }

    /// <summary>
    /// Both the bounding box and every XForm the form's content draws must be signed; an unsigned
    /// box returns false without scanning operators.
    /// </summary>
    private bool IsXFormSigned(XForm form)
    {
        if (form == null)
        {
            return false;
        }
        if (IsSigned(form.BBoxElement))
        {
            return AreOperatorsSigned(form.Contents, form.Resources);
        }
        return false;
    }

    /// <summary>
    /// Each signature contributes one ByteRange built from the first four numbers of its range
    /// array; an empty input gives an empty list.
    /// </summary>
    private IList<ByteRange> GetByteRanges(List<IPropertyMap> signatures)
    {
        if (signatures.Count == 0)
        {
            return new List<ByteRange>();
        }
        List<ByteRange> list = new List<ByteRange>();
        foreach (IPropertyMap signature in signatures)
        {
            INodeList2 range = signature[ResourceStrings.GetString(8487736)].ToArray();
            int num = range[0].ToNumber().ToInt32();
            int num2 = range[1].ToNumber().ToInt32();
            int num3 = range[2].ToNumber().ToInt32();
            int num4 = range[3].ToNumber().ToInt32();
            list.Add(new ByteRange(num, num2, num3, num4));
        }
        return list;
    }
}
