/*
 * Element with three optional references (anchor, border and overlay) and a scale factor.
 * LoadFromXml reads these from attributes through the registry's contextHelper, and the Set
 * methods replace them through the same helper under the same attribute names. Emit and Reset
 * visit each held reference before calling the base class, while SetEnabled touches only the
 * overlay. OnChildAdded shares another element's targets, OnChildRemoved takes derived targets
 * from them, and AddChild copies only the scale.
 */
using System.Xml;

internal abstract partial class ScaledElement : ElementWrapper
{
    private NamedHolder<Fraction> overlayReference;
    /// <summary>
    /// Starts at 1. LoadFromXml overwrites it from an attribute and passes 1f to GetFloatAttribute
    /// as the default.
    /// </summary>
    private float scale = 1f;

    internal ScaledElement(ResourceRegistry4 registry, int index = -1, NodeFlags2 flags = default) : base(registry, flags)
    {
        // Must be set here because every load and set method reaches the reference helper through
        // context3.
        context3 = registry;
    }

    internal override void LoadFromXml(XmlElement element)
    {
        base.LoadFromXml(element);
        context3.contextHelper.LoadReference<MatrixWrapper>(this, element, ref anchorReference, StringDecoder2.GetString(1580238741));
        context3.contextHelper.LoadReference<PathElement2>(this, element, ref borderReference, StringDecoder2.GetString(1580238755));
        scale = SvgParser.GetFloatAttribute(element, StringDecoder2.GetString(1581224696), 1f, false);
        context3.contextHelper.LoadReference<Fraction>(this, element, ref overlayReference, StringDecoder2.GetString(1581241685));
    }

    internal override void OnEmit(ContentVisitorBase visitor)
    {
        // Null references are skipped, so an element without any of them emits only through the
        // base class.
        if (anchorReference != null)
        {
            anchorReference.Accept(visitor);
        }
        if (borderReference != null)
        {
            borderReference.Accept(visitor);
        }
        if (overlayReference != null)
        {
            overlayReference.Accept(visitor);
        }
        base.OnEmit(visitor);
    }

    internal override void SetEnabled(bool enabled = true)
    {
        if (overlayReference != null)
        {
            overlayReference.SetEnabled(enabled);
        }
        base.SetEnabled(enabled);
    }

    public void SetAnchor(MatrixWrapper anchor)
    {
        context3.contextHelper.SetReference<MatrixWrapper>(this, ref anchorReference, StringDecoder2.GetString(1580238741), anchor);
    }

    public void SetBorder(PathElement2 border)
    {
        context3.contextHelper.SetReference<PathElement2>(this, ref borderReference, StringDecoder2.GetString(1580238755), border);
    }

    internal string GetDisplayName()
    {
        return borderReference == null || borderReference.GetTarget() == null ? null : borderReference.GetTarget().Name();
    }

    public float GetScale()
    {
        return scale;
    }

    public void SetScale(float value)
    {
        scale = value;
    }

    public void SetOverlay(Fraction overlay)
    {
        context3.contextHelper.SetReference<Fraction>(this, ref overlayReference, StringDecoder2.GetString(1581241685), overlay);
    }

    internal override void OnChildAdded(TreeNode4 node)
    {
        // The cast throws InvalidCastException when node is not a ScaledElement.
        ScaledElement source = (ScaledElement)node;
        // The source's target objects themselves are passed on, and a missing reference on the
        // source becomes a null passed to the setter.
        SetAnchor(source.anchorReference == null ? null : source.anchorReference.GetTarget());
        SetBorder(source.borderReference == null ? null : source.borderReference.GetTarget());
        SetOverlay(source.overlayReference == null ? null : source.overlayReference.GetTarget());
    }

    internal override void OnChildRemoved(TreeNode4 node)
    {
        ScaledElement source = (ScaledElement)node;
        // Each present target is replaced by the result of Duplicate, CloneElement or CreateChild
        // called on it. A missing or empty reference on the source leaves this element's reference
        // as it was, unlike OnChildAdded.
        if (source.anchorReference != null && source.anchorReference.GetTarget() != null)
        {
            SetAnchor(source.anchorReference.GetTarget().Duplicate());
        }
        if (source.borderReference != null && source.borderReference.GetTarget() != null)
        {
            SetBorder(source.borderReference.GetTarget().CloneElement());
        }
        if (source.overlayReference != null && source.overlayReference.GetTarget() != null)
        {
            SetOverlay((Fraction)source.overlayReference.GetTarget().CreateChild(true, context3));
        }
        base.OnChildRemoved(node);
    }

    internal override void AddChild(TreeNode4 node)
    {
        ScaledElement source = (ScaledElement)node;
        // Only the scale is taken here, and the references stay unchanged.
        scale = source.scale;
    }

    internal override void Reset()
    {
        if (anchorReference != null)
        {
            anchorReference.Execute();
        }
        if (borderReference != null)
        {
            borderReference.Execute();
        }
        if (overlayReference != null)
        {
            overlayReference.Execute();
        }
        base.Reset();
    }
}
