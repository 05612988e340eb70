/// <summary>
/// Transforms a resource session and canvas into a ChannelBase.
/// </summary>
internal interface ITransformer
{
ChannelBase Transform(IResourceSession session, Canvas canvas);
}
