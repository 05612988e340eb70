/*
 * Graphics object that holds the binding for comment data and serializes it. ApplyAttribute keeps
 * only a binding linked to PclParameter.CommentData. Write emits that binding followed by byte 71,
 * the value GetKey returns in hex form. CollectObjects returns null, not an empty list.
 */
using System.Collections.Generic;

sealed class CommentRenderer : GraphicsObjectBase
{
    private NodeBinding2 commentNode;

    public override IList<IBinaryData> CollectObjects()
    {
        return null;
    }

    public override string GetKey()
    {
        return GraphicsObjectBase.ToHexString(71);
    }

    public override void Write(CompactBinaryWriter writer)
    {
        GraphicsObjectBase.WriteAttribute(commentNode, writer);
        writer.WriteByte(71);
    }

    protected internal override void ApplyAttribute(NodeBinding2 binding)
    {
        if (binding.GetLink() == PclParameter.CommentData)
        {
            commentNode = binding;
        }
    }

    public NodeBinding2 GetCommentNode()
    {
        return commentNode;
    }

    public void SetCommentNode(NodeBinding2 newValue)
    {
        commentNode = newValue;
    }
}
