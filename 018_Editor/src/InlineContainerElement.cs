/*
 * Defines an inline container in the flow and phrasing categories that writes no attributes of its
 * own. Text and comment nodes pass without a category check, and every other child must be
 * phrasing content.
 */
using System;

internal sealed class InlineContainerElement : Element3
{
    public InlineContainerElement()
    {
    }

    public override string GetTagName()
    {
        return StringResolver.bsm(-1069091050);
    }

    public override ElementCategory GetCategory()
    {
        return ElementCategory.Flow | ElementCategory.Phrasing;
    }

    protected internal override void PrependText<T>(T child)
    {
        // Null is rejected before any type test.
        if (child == null)
            throw new ArgumentNullException(StringResolver.bsm(-1069091037));

        // The exact-type comparison means only TextNode and CommentNode themselves skip
        // validation; subclasses of either still go through the phrasing check.
        if (child.GetType() == typeof(TextNode) || child.GetType() == typeof(CommentNode))
            return;

        HtmlNode.ValidateCategory<T>(StringResolver.bsm(-1069091050), child, ElementCategory.Phrasing);
    }

    protected internal override void WriteAttributes(ISerializationOptions options)
    {
    }

    public override HtmlNode Clone()
    {
        var copy = new InlineContainerElement();
        AttributeCollection.CopyAttributesExcept(GetAttributes(), copy.GetAttributes(), null);
        return copy;
    }
}
