/*
 * Exposes an SVG graphics element to script: viewport lookups, current transformation matrices,
 * the transform attribute and three conditional-processing string lists. The matrix methods climb
 * parent links to the nearest SvgGraphicsElement ancestor and either recurse into its
 * GetCTM/GetScreenCTM or, for GetCTM, start from identity with that ancestor's own transforms when
 * its context value matches ActionKey119. This element's animated transforms are then multiplied
 * on in list order. Attribute-backed properties build their handler on first read and keep it in a
 * field for later reads.
 */
using System.Linq;
using System.Runtime.InteropServices;
[ComVisible(true)]
[Scriptable]
[Tag("SVGGraphicsElement")]
[Scope(ElementKind.Graphics)]
internal partial class SvgGraphicsElement : SvgElement, ISvgConditional {
    /// <summary>
    /// Handlers for the four attribute-backed properties; each stays null until its property is
    /// first read.
    /// </summary>
    private TransformAttribute transform;
    private StringListHandler requiredFeatures;
    private StringListHandler requiredExtensions;
    private StringListHandler systemLanguage;
    [Tag("nearestViewportElement")]
    public SvgElement NearestViewportElement {
        get {
            return ViewportElement;
        }
    }
    [Tag("farthestViewportElement")]
    public SvgElement FarthestViewportElement {
        get {
            Element6 farthest = null;
            // Walks every ancestor up to the root without stopping, so the match kept is the one
            // closest to the root; null when none matches.
            for (var element = ParentElement; element != null; element = element.ParentElement) {
                if (element.TagName == StringDecoder2.GetString(1580724941))
                    farthest = element;
            }
            return (SvgElement)farthest;
        }
    }
    [Tag("getCTM")]
    public SvgMatrix GetCTM() {
        if (OwnerDocument == null)
            return null;
        SvgMatrix matrix;
        Element6 ancestor;
        SvgGraphicsElement graphicsParent;
        // An element in the ActionKey119 context with no owning SVG element is treated as the
        // document root, so the root matrix is returned directly.
        if (Config2.ActionKeys.ActionKey119.Equals(Accessors.GetContextValue(this).Value)) {
            if (OwnerSVGElement == null)
                return ((Document7)(object)this).GetRootMatrix();
        }
        ancestor = ParentElement;
        // Empty-bodied loop that stops at the first ancestor that is an SvgGraphicsElement.
        for (; ancestor is not SvgGraphicsElement; ancestor = ancestor.ParentElement)
            ;
        graphicsParent = (SvgGraphicsElement)ancestor;
        // For an ancestor in the ActionKey119 context, the chain stops there: identity times that
        // ancestor's transforms, with no further recursion. Example: ancestor translate(10,0) and
        // own scale(2) give identity·T·S.
        if (Config2.ActionKeys.ActionKey119.Equals(Accessors.GetContextValue(graphicsParent).Value)) {
            matrix = new(1f, 0f, 0f, 1f, 0f, 0f);
            foreach (SvgTransform parentTransform in graphicsParent.Transform.AnimVal)
                matrix = matrix.Multiply(parentTransform.Matrix);
        } else {
            matrix = graphicsParent.GetCTM();
        }
        // Own transforms are multiplied on the right in list order, after the ancestor's matrix.
        foreach (SvgTransform ownTransform in Transform.AnimVal)
            matrix = matrix.Multiply(ownTransform.Matrix);
        return matrix;
    }
    [Tag("getScreenCTM")]
    public SvgMatrix GetScreenCTM() {
        if (OwnerDocument == null)
            return null;
        SvgMatrix matrix;
        if (Config2.ActionKeys.ActionKey119.Equals(Accessors.GetContextValue(this).Value)) {
            if (OwnerSVGElement == null)
                return ((Document7)(object)this).GetRootMatrix();
        }
        var ancestor = ParentElement;
        for (; ancestor is not SvgGraphicsElement; ancestor = ancestor.ParentElement)
            ;
        // Unlike GetCTM, there is no identity-start case, so the recursion continues until some
        // element returns the root matrix.
        matrix = ((SvgGraphicsElement)ancestor).GetScreenCTM();
        foreach (SvgTransform ownTransform in Transform.AnimVal)
            matrix = matrix.Multiply(ownTransform.Matrix);
        return matrix;
    }
    [Tag("transform")]
    public CombinedMap Transform {
        get {
            if (transform == null)
                transform = new(this, StringDecoder2.GetString(1580706934), AttributeKind.Transform);
            return transform.GetValue();
        }
    }

    public SvgStringList RequiredFeatures {
        get {
            if (requiredFeatures == null) {
                requiredFeatures = new(this, StringDecoder2.GetString(1580386483));
            }
            return requiredFeatures.GetValue();
        }
    }

    public SvgStringList RequiredExtensions {
        get {
            if (requiredExtensions == null) {
                requiredExtensions = new(this, StringDecoder2.GetString(1580387160));
            }
            return requiredExtensions.GetValue();
        }
    }

    public SvgStringList SystemLanguage {
        get {
            if (systemLanguage == null) {
                // Only systemLanguage is split on commas; the other two lists use the handler's
                // default delimiter.
                systemLanguage = new(this, StringDecoder2.GetString(1580387171), StringListHandler.ListDelimiter.Comma);
            }
            return systemLanguage.GetValue();
        }
    }

    /// <summary>
    /// Unions transformed bounding boxes into bounds over the nodes passed to Recompute; nodes that
    /// are not SvgGraphicsElement leave bounds unchanged.
    /// </summary>
    private sealed class CtmAccumulator {
        public SvgRectangle bounds;
        internal void Recompute(Node4 node) {
            if (node is SvgGraphicsElement element) {
                var transforms = element.Transform.AnimVal;
                var identity = new SvgMatrix();
                // Folds the element's animated transforms into one matrix, starting from a new
                // SvgMatrix, then uses it to transform the element's bounding box.
                IPathBuilder4 path = SvgMatrix.MatrixAccessor.GetMatrix(transforms.Aggregate<SvgTransform, SvgMatrix>(identity, MultiplyTransform));
                bounds = GeometryHelpers.UnionRect(bounds, new SvgRectangle(path.TransformBounds(element.GetBBox().ToRectangleF())));
            }
        }
        private static SvgMatrix MultiplyTransform(SvgMatrix matrix, SvgTransform item) {
            return matrix.Multiply(item.Matrix);
        }
    }
}
