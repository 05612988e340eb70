/*
 * Stores an optional MatrixWrapper under the name "EventActions" and carries it through XML
 * loading, emitting, child add and remove, and reset. Each override deals with that reference
 * first and then hands off to the base class.
 */
using System.Xml;

internal abstract partial class BoundElement2 : Fraction, PaintedNode
{
    internal override void LoadFromXml(XmlElement xmlElement)
    {
        context3.contextHelper.LoadReference<MatrixWrapper>(this, xmlElement, ref eventActions, "EventActions");
        base.LoadFromXml(xmlElement);
    }

    internal override void OnEmit(ContentVisitorBase visitor)
    {
        bool flag = eventActions != null;
        if (flag)
        {
            eventActions.Emit(visitor);
        }
        base.OnEmit(visitor);
    }

    public void ApplyValue(MatrixWrapper value)
    {
        context3.contextHelper.SetReference<MatrixWrapper>(this, ref eventActions, "EventActions", value);
    }

    internal override void OnChildAdded(TreeNode4 refOriginalObj)
    {
        // The original's object is passed on as is, even when it is null. OnChildRemoved instead
        // skips a null and passes a Duplicate of the original's value.
        ApplyValue(((BoundElement2)refOriginalObj).GetEventActions());
    }

    internal override void OnChildRemoved(TreeNode4 refOriginalObj)
    {
        BoundElement2 original = (BoundElement2)refOriginalObj;
        bool flag = original.GetEventActions() != null;
        if (flag)
        {
            ApplyValue(original.GetEventActions().Duplicate());
        }
    }

    internal override void Reset()
    {
        bool flag = eventActions != null;
        if (flag)
        {
            eventActions.Reset();
        }
        base.Reset();
    }
}
