/// <summary>
/// Visitor that composes a dbf from a style registry and resolver, with a parent sequence and a
/// replaceable frame list.
/// </summary>
internal interface IFrameSequence : IElementVisitor
{
    dbf Compose(IStyleRegistry registry, IResolver6 resolver);
    IFrameSequence GetParent();
    System.Collections.Generic.List<IResolver6> GetFrames();
    void SetFrames(System.Collections.Generic.List<IResolver6> frames);
}
