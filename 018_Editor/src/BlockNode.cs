/*
 * Defines an element that accepts flow content but refuses sectioning and heading children and two
 * specific container types. HtmlNode's insert methods call the parent's PrependText with each new
 * node, so these checks run before the node is linked into the tree.
 */
using System;

/// <summary>
/// Block element that accepts flow content except sectioning and heading content.
/// </summary>
internal sealed class BlockNode : Element3
{
    public BlockNode()
    {
    }

    public override string TagName
    {
        get { return StringResolver.Resolve(-1069090461); }
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.None; }
    }

    /// <summary>
    /// ValidateCategory runs first, so a null child throws there and the later casts never see
    /// null. Each category test needs its whole bit set. The type tests compare exact runtime
    /// types, so subclasses of the two container types pass.
    /// </summary>
    protected internal override void PrependText<T>(T child)
    {
        HtmlNode.ValidateCategory<T>(StringResolver.Resolve(-1069090461), child, ElementCategory.Flow);
        if ((((HtmlNode)child).Category & ElementCategory.Sectioning) == ElementCategory.Sectioning)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069090438), ((HtmlNode)child).TagName), StringResolver.Resolve(-1069090598));
        }
        if ((((HtmlNode)child).Category & ElementCategory.Heading) == ElementCategory.Heading)
        {
            throw new ArgumentException(string.Format(StringResolver.Resolve(-1069090601), ((HtmlNode)child).TagName), StringResolver.Resolve(-1069090638));
        }
        if (child.GetType() == typeof(ContainerElement2))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069090737), StringResolver.Resolve(-1069090813));
        }
        if (child.GetType() == typeof(FlowContainer))
        {
            throw new ArgumentException(StringResolver.Resolve(-1069090792), StringResolver.Resolve(-1069089828));
        }
    }

    protected internal override void BeforeSerialize(ISerializationOptions options)
    {
    }

    public override HtmlNode CloneNode()
    {
        BlockNode copy = new BlockNode();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), null);
        return copy;
    }
}
