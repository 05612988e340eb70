/*
 * Exposes the SVG animation element interface to scripts. The three conditional-processing lists
 * are created on first access and reused after that. Each list is bound to this element and an
 * attribute name, and the language list is split on commas. The target element comes from a link
 * attribute when one is present, and otherwise from the parent node.
 */
using System.Runtime.InteropServices;

[ComVisible(true), Scriptable, DomName("SVGAnimationElement"), Priority(PriorityLevel.High)]
class ElementKind30 : SvgElement, ISvgConditional
{
    SvgRequired requiredFeatures;
    SvgRequired requiredExtensions;
    SvgRequired systemLanguage;

    public DOMStringList RequiredFeatures { get { if (requiredFeatures == null) requiredFeatures = new SvgRequired(this, StringTable5.Lookup(-844927872)); return requiredFeatures.GetList(); } }
    public DOMStringList RequiredExtensions { get { if (requiredExtensions == null) requiredExtensions = new SvgRequired(this, StringTable5.Lookup(-844927847)); return requiredExtensions.GetList(); } }
    public DOMStringList SystemLanguage { get { if (systemLanguage == null) systemLanguage = new SvgRequired(this, StringTable5.Lookup(-844927824), SvgRequired.ListMode.CommaSeparated); return systemLanguage.GetList(); } }

    [DomName("beginElement")]
    internal void BeginElement() { BeginElementAt(0f); }
    [DomName("beginElementAt")]
    internal void BeginElementAt(float offset) { }
    [DomName("endElement")]
    internal void EndElement() { EndElementAt(0f); }
    [DomName("endElementAt")]
    internal void EndElementAt(float offset) { }

    [DomName("targetElement")]
    public SvgElement TargetElement
    {
        get
        {
            string href;
            // The first attribute is tried, then the second. When neither is present the parent is
            // the target, or null when the parent is not an SVG element.
            if ((href = this.GetAttributeValue(StringTable5.Lookup(-844710528))) == null) { if ((href = this.GetAttributeValue(StringTable5.Lookup(-844916108))) == null) return ParentNode as SvgElement; }
            Hyperlink2 url = new Hyperlink2(href, OwnerDocument.BaseURI);
            // A link without a fragment names no element, so there is nothing to target.
            if (url.Hash == string.Empty) return null;
            if (Hyperlink2.UrlValidator.IsSameDocument(DocumentContext.DocumentKeys.GetKey(OwnerDocument), url, true))
                return OwnerDocument.GetElementById(url.Hash.Substring(1)) as SvgElement;
            return null;
        }
    }

    [DomName("getStartTime")]
    internal float GetStartTime() { return 0f; }
    [DomName("getCurrentTime")]
    internal float GetCurrentTime() { return 0f; }
    [DomName("getSimpleDuration")]
    internal float GetSimpleDuration() { return 0f; }
}
