/// <summary>
/// Applies its resource, renders its children in order, then calls Flip, so each ApplyStyle is
/// paired with a Flip.
/// </summary>
internal sealed class GroupElement3 : SceneNode
{
    internal override void Render(IGraphicsOps sink)
    {
        sink.ApplyStyle(GetResource());
        foreach (SceneNode child in this)
        {
            child.Render(sink);
        }

        sink.Flip();
    }

    internal override void Layout(ref ElementKey curr, ref ObjectMap bbox)
    {
        foreach (SceneNode child in this)
        {
            child.Layout(ref curr, ref bbox);
        }
    }
}
