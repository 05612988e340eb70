using System;
using System.IO;

/// <summary>
/// A node in a tree that records its own depth.
/// </summary>
internal abstract class DocumentNode : IStringSerializable
{
    #region Fields

    internal readonly TreeNode<DocumentNode> treeNode;
    protected PlaceholderValue2 content;
    protected byte depth;
    #endregion

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentNode"/> class.
    /// </summary>
    protected DocumentNode()
    {
        treeNode = TreeNodeHelper.CreateTree<DocumentNode>();
        treeNode.SetValue(this);
        depth = 1;
    }

    /// <summary>
    /// Initializes a new instance of the <see cref="DocumentNode"/> class with the specified parent context.
    /// </summary>
    /// <param name="parentContext">
    /// Specifies the parent context of this context.
    /// </param>
    /// <exception cref="System.ArgumentNullException">
    /// <paramref name="parentContext"/> is <c>null</c>.
    /// </exception>
    internal DocumentNode(TreeNode<DocumentNode> parentContext)
    {
        if (parentContext == null)
            throw new ArgumentNullException("parentContext");

        // This node takes over the given tree node as its own and becomes its stored value.
        treeNode = parentContext;
        // Depth is one more than the value previously stored there, or 1 when none was stored; it
        // is a byte, so a depth past 255 wraps to 0.
        if (treeNode.GetValue() == null)
            depth = 1;
        else
            depth = (byte)(treeNode.GetValue().depth + 1);
        treeNode.SetValue(this);
    }

    /// <summary>
    /// Returns the parent context of this context.
    /// </summary>
    public virtual NotSupportedStyle CastTo()
    {
        var parentStyleValueNode = treeNode.GetParent();
        if (parentStyleValueNode == null)
            return null;
        // Throws an invalid cast exception if the parent's value is not a NotSupportedStyle.
        return (NotSupportedStyle)(object)parentStyleValueNode.GetValue();
    }

    public byte GetDepth()
    {
        return depth;
    }

    public virtual T CastTo<T>() where T : DocumentNode
    {
        // This is an unchecked cast and throws if this node is not of type T.
        return (T)this;
    }

    public virtual bool HasContent()
    {
        return content != null;
    }

    public virtual PlaceholderValue2 GetContent()
    {
        return content;
    }

    public abstract string Serialize(ISerializationOptions options);

    public abstract void SerializeTo(ISerializationOptions options, TextWriter textWriter);
}
