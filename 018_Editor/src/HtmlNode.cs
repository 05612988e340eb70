/*
 * Base for element nodes. Each node owns an attribute collection created in its constructor and
 * inserts nodes next to itself once its parent has validated them. Both serialize paths run the
 * BeforeSerialize hook first, which MetadataNode uses to write its fields into attributes.
 * ValidateCategory is the shared child check used by subclasses' PrependText.
 */
using System;
using System.IO;

/// <summary>
/// Base of all HTML element nodes.
/// </summary>
internal abstract partial class HtmlNode : NodeWrapper, ICloneable
{
    protected HtmlNode()
    {
        Attributes = new AttributeCollection();
    }

    public AttributeCollection GetAttributes()
    {
        return Attributes;
    }

    /// <summary>
    /// The parent's PrependText validates the node first, so a refused node throws before TreeLink
    /// changes; with no parent, nothing is validated. UpdateSubtree then gives the node this node's
    /// Context and Depth minus one.
    /// </summary>
    public virtual T InsertBefore<T>(T node) where T : HtmlNode
    {
        if (ParentElement != null)
        {
            ParentElement.PrependText<T>(node);
        }
        TreeNode<NodeWrapper> link = node.TreeLink;
        TreeLink.InsertBefore(link);
        UpdateSubtree(node, Context, (byte)(Depth - 1));
        return node;
    }

    public virtual T InsertChild<T>(T node) where T : HtmlNode
    {
        if (ParentElement != null)
        {
            ParentElement.PrependText<T>(node);
        }
        TreeNode<NodeWrapper> link = node.TreeLink;
        TreeLink.InsertAfter(link);
        UpdateSubtree(node, Context, (byte)(Depth - 1));
        return node;
    }

    public override string Serialize(ISerializationOptions options)
    {
        BeforeSerialize(options);
        return MarkupWriter.SerializeElement(this, options).ToString();
    }

    public override void SerializeTo(ISerializationOptions options, TextWriter writer)
    {
        BeforeSerialize(options);
        MarkupWriter.WriteElement(this, options, writer);
    }

    public override string As()
    {
        return TagName;
    }

    object ICloneable.Clone()
    {
        return CloneNode();
    }

    public override string ToString()
    {
        return TagName;
    }

    /// <summary>
    /// Every bit of required must be set on the child. With required Flow (2), a Flow|Phrasing
    /// child (18) passes because 18 &amp; 2 is 2, while a Metadata child (1) throws. None lets any
    /// non-null child pass.
    /// </summary>
    public static void ValidateCategory<T>(string parentTagName, T child, ElementCategory required) where T : HtmlNode
    {
        if (ValueValidator2.IsNull(child))
        {
            throw new ArgumentNullException(StringResolver.Resolve(-1069104730));
        }
        if ((child.Category & required) != required)
        {
            throw new ArgumentException(
                string.Format(StringResolver.Resolve(-1069104717), required.ToString(), parentTagName.ToUpperInvariant(), child.TagName.ToUpperInvariant(), child.Category),
                StringResolver.Resolve(-1069104859));
        }
    }
}
