/*
 * A layout element that holds one ScaledElement target inside a linked WrapperNode3 record. The
 * target is loaded from XML or set directly, and it is emitted between text-object enter and leave
 * calls on a visitor. Every path that sets the target rejects null first, and GetTarget yields
 * null only while no record exists. Copies go through CreateChild, which either shares the
 * source's target or instantiates a fresh one, and then runs AddChild for the base state.
 */
using System;
using System.Drawing;
using System.Xml;

internal sealed partial class EmbeddedImage : LayoutElement2
{
    internal EmbeddedImage(ResourceRegistry4 drawingInternal, ScaledElement rectangleAnnotation,
        RectangleF boundingBox, RectangleF visibleSize)
        : base(drawingInternal, boundingBox, visibleSize)
    {
        // Validation runs before SetTargetInternal, so a null target throws ArgumentException
        // before any record is created.
        ValidateTarget(rectangleAnnotation);
        SetTargetInternal(rectangleAnnotation);
    }

    internal override void LoadFromXml(XmlElement contentElement)
    {
        context3.contextHelper.LoadLinked<WrapperNode3>(this, contentElement, ref linkedRecord,
            StringDecoder2.GetString(1581240819));
        base.LoadFromXml(contentElement);
    }

    internal override void AcceptVisitor(ContentVisitorBase visitor)
    {
        visitor.OnEnterTextObject(this);
        OnEmit(visitor);
        visitor.OnLeaveTextObject(this);
    }

    internal override void OnEmit(ContentVisitorBase visitor)
    {
        // The target record emits before the base content, so its output comes first.
        linkedRecord.Emit(visitor);
        base.OnEmit(visitor);
    }

    private void SetLinkedRecord(WrapperNode3 value)
    {
        ValidateTarget(value.GetChild());
        context3.contextHelper.SetLinked<WrapperNode3>(this, ref linkedRecord, StringDecoder2.GetString(1581240819),
            value);
    }

    public ScaledElement GetTarget()
    {
        var result = GetLinkedRecord() == null ? null : GetLinkedRecord().GetChild();
        return result;
    }

    private void SetTargetInternal(ScaledElement value)
    {
        ValidateTarget(value);
        // The first assignment creates and links a wrapper; later assignments swap the child
        // inside the existing wrapper instead of relinking.
        if (GetLinkedRecord() == null)
        {
            SetLinkedRecord(new WrapperNode3(value, context3));
        }
        else
        {
            GetLinkedRecord().SetChild(value);
        }
    }

    public void AssignTarget(ScaledElement value)
    {
        SetTargetInternal(value);
    }

    internal override void Revalidate()
    {
        ValidateTarget(GetLinkedRecord().GetChild());
        base.Revalidate();
    }

    private void ValidateTarget(ScaledElement value)
    {
        if (value == null)
        {
            throw new ArgumentException(string.Format(StringDecoder2.GetString(1581227450),
                StringDecoder2.GetString(1581240819), StringDecoder2.GetString(1580238383)));
        }
    }

    internal override void Rebind(bool rebind = true)
    {
        // Without a linked record there is nothing to rebind, so the call does nothing.
        if (GetLinkedRecord() != null)
        {
            GetLinkedRecord().Rebind(rebind);
        }
    }

    internal override void Accept(ContextBase value)
    {
        FlagHolder4 holder = default;
        // When value is not a FlagHolder4, holder stays null, and base.Accept receives null rather
        // than the original value.
        if (value is FlagHolder4 flagHolder)
        {
            holder = flagHolder;
        }

        if (holder != null)
        {
            holder.ClearFlags((ElementKind5)4);
        }

        base.Accept(holder);
    }

    public EmbeddedImage Duplicate()
    {
        var result = (EmbeddedImage)CreateChild(true, context3);
        return result;
    }

    internal override TreeNode4 CreateChild(bool explicitCallFlag, ResourceRegistry4 drawingInternal)
    {
        EnsureValid();
        var result = new EmbeddedImage(drawingInternal);
        // A true flag, which Duplicate passes, takes OnChildRemoved, and that instantiates a
        // separate copy of the target. A false flag takes OnChildAdded, which shares the same
        // target object.
        if (explicitCallFlag)
        {
            result.OnChildRemoved(this);
        }
        else
        {
            result.OnChildAdded(this);
        }

        result.AddChild(this);
        return result;
    }

    internal override void OnChildAdded(TreeNode4 value)
    {
        EmbeddedImage type = (EmbeddedImage)value;
        SetTargetInternal(type.GetTarget());
        base.OnChildAdded(value);
    }

    internal override void OnChildRemoved(TreeNode4 value)
    {
        EmbeddedImage type = (EmbeddedImage)value;
        if (type.GetTarget() != null)
        {
            SetTargetInternal((ScaledElement)type.GetTarget()
                .Instantiate(true, context3, null, -1));
        }

        base.OnChildRemoved(type);
    }

    internal override void Reset()
    {
        linkedRecord.Release();
        base.Reset();
    }
}
