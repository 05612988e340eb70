/// <summary>
/// Resource item whose subclasses evaluate it against a FrameInfo.
/// </summary>
internal abstract class ResourceBase : ResourceItem
{
    internal abstract void Evaluate(FrameInfo frame);
}
