/// <summary>
/// Abstract filter whose subclasses implement Apply on a bqo input.
/// </summary>
internal abstract class StreamFilterBase
{
    public abstract void Apply(bqo input);
}
