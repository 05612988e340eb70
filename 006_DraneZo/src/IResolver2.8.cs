/// <summary>
/// Resolves a jgd source to a frame sequence through two separate methods.
/// </summary>
internal interface IResolver2
{
    IFrameSequence Resolve(jgd source);
    IFrameSequence Resolve2(jgd source);
}
