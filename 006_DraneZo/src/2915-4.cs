/*
 * Builds a render-tree node for a document element and computes its bounding box from its children
 * and from an element it references through a "span" property value. The file also holds small
 * helper types: a query selector that passes straight to its base, a provider whose default name
 * is fixed, and a holder that creates a style sheet lazily. Each ElementNode2 casts the renderer
 * it is given to Document3, registers itself there and becomes the active node, so the renderer
 * passed in must be a Document3.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

class ElementNode2 : NodeBase
{
    public readonly Document3 Document;

    public ElementNode2(ElementNode element, IPageRenderer2 renderer)
        : base(element)
    {
        // The cast throws InvalidCastException if the renderer is not a Document3, before any
        // registration happens.
        this.Document = (Document3)renderer;
        this.Document.RegisterNode(this);
        this.Document.SetActiveNode(this);
    }

    public ElementNode GetElement()
    {
        return (ElementNode)base.GetSourceElement();
    }

    public RectangleF GetBounds()
    {
        return base.GetSubtreeBounds();
    }

    /// <summary>
    /// GetBounds returns only the base subtree bounds, while this override also unions in the
    /// node's own bounds.
    /// </summary>
    public override RectangleF GetSubtreeBounds()
    {
        return RectangleF.Union(this.GetOwnBounds(), base.GetSubtreeBounds());
    }

    public override RectangleF CalculateBounds(
      IGraphicsContext3 context,
      Transform2 transform,
      Func<RectangleF, Node, RectangleF> boundsSelector,
      Func<Transform2, Node, Transform2> transformSelector)
    {
        Transform2 nodeTransform = transformSelector(this.GetTransform(), (Node)this);
        RectangleF bounds = RectangleF.Empty;
        foreach (Node child in this)
        {
            // When a child comes from this node's own element, the node transform becomes the
            // identity matrix. It stays identity for every later child and for the referenced
            // bounds below.
            if (this.GetElement() == child.GetSourceElement())
                nodeTransform = TransformFactory.Create(1f, 0.0f, 0.0f, 1f, 0.0f, 0.0f);
            RectangleF childBounds = child.CalculateBounds(context, transform.Multiply(nodeTransform), boundsSelector, transformSelector);
            // Zero-size children are skipped, and the first non-empty one seeds the result, so the
            // empty rectangle at the origin never stretches the union.
            if ((double)childBounds.Width != 0.0 || (double)childBounds.Height != 0.0)
                bounds = !bounds.IsEmpty ? RectangleF.Union(bounds, childBounds) : childBounds;
        }
        ReferencedElement referenced = this.GetReferencedElement();
        if (referenced != null)
        {
            // The referenced element's integer rectangle goes through the same combined transform
            // as the children, together with the document's range.
            Rectangle rectangle = BoundsCalculator.GetReferenceBounds(referenced, this.Document, bounds);
            bounds = RectangleF.Union(bounds, Node.TransformBounds(new RectangleF((float)rectangle.Left, (float)rectangle.Top, (float)rectangle.Width, (float)rectangle.Height), transform.Multiply(nodeTransform), this.Document.GetRange()));
        }
        return boundsSelector(bounds, (Node)this);
    }

    public override Node Clone()
    {
        return (Node)new ElementNode2(this.GetElement(), this.Document);
    }

    public override string ToString()
    {
        RectangleF rectangleF = new RectangleF();
        string str = this.GetElement().TagName + "\t";
        rectangleF = this.GetOwnBounds();
        return str + rectangleF.ToString();
    }

    private ReferencedElement GetReferencedElement()
    {
        AttributeValue attribute = (AttributeValue)this.Document.GetPalette().GetPropertyValue("span");
        // Only primitive type 22 counts as a reference. Its first character is dropped before the
        // id lookup, and a match that is not a ReferencedElement gives null.
        if (attribute.PrimitiveType == 22)
        {
            string reference = attribute.GetStringValue();
            return this.Document.GetOwnerDocument().GetElementById(reference.Substring(1)) as ReferencedElement;
        }
        return (ReferencedElement)null;
    }

    [System.Diagnostics.DebuggerHidden]
    private void InvokeBaseProcess(IResourceScope scope, System.Threading.CancellationToken token)
    {
        base.Process(scope, token);
    }

    /// <summary>
    /// Holds the owner, scope and token so that Run can call the base Process with them later.
    /// </summary>
    private sealed class InvokeState
    {
        public ElementNode2 Owner;
        public IResourceScope Scope;
        public System.Threading.CancellationToken Token;

        internal void Run()
        {
            Owner.InvokeBaseProcess(Scope, Token);
        }
    }
}

sealed class ChildSelector : QueryBase
{
    internal override IEnumerable<Match> Select(string query)
    {
        return base.Select(query);
    }
}

sealed class TagNameProvider : ProviderSet
{
    public override string GetDefaultName() => "Rectangle";
}

sealed class StyleSheetHolder
{
    private StyleSheet styleSheet;

    public StyleSheet GetStyleSheet()
    {
        // The style sheet is created on the first call and the same instance is returned
        // afterwards.
        if (this.styleSheet == null)
        {
            this.styleSheet = new StyleSheet();
        }
        return this.styleSheet;
    }
}
