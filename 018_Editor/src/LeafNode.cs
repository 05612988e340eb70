/*
 * Abstract base for elements with no category that refuse text and comments. Its PrependText
 * admits only a ContainerNode or a type derived directly from TimestampedElement.
 */
using System;

/// <summary>
/// Element that accepts no text or comment content.
/// </summary>
internal abstract class LeafNode : Element3
{
    protected LeafNode()
    {
    }

    public override ElementCategory Category
    {
        get { return ElementCategory.None; }
    }

    public override bool AllowsChildren
    {
        get { return false; }
    }

    /// <summary>
    /// Both append methods throw, and the message names this element's tag.
    /// </summary>
    public override Element3 AppendComment(string comment)
    {
        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069094333), TagName));
    }

    public override Element3 Append(string text)
    {
        throw new InvalidOperationException(string.Format(StringResolver.Resolve(-1069094360), TagName));
    }

    protected internal override void PrependText<T>(T child)
    {
        if (ValueValidator2.IsNull(child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069093386));
        }
        // BaseType checks only the immediate parent type, so a class two levels below
        // TimestampedElement is refused; ContainerNode must match exactly.
        if (child.GetType() != typeof(ContainerNode) && child.GetType().BaseType != typeof(TimestampedElement))
        {
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069093501), TagName, ((HtmlNode)child).TagName),
                StringResolver.Resolve(-1069093532));
        }
    }

    protected internal override void BeforeSerialize(ISerializationOptions options)
    {
    }
}
