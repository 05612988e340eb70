/// <summary>
/// Emitter rule with a fixed repeat count.
/// </summary>
internal sealed class PriorityRule : NodeEmitterBase
{
    /// <summary>
    /// Returns the repeat count.
    /// </summary>
    /// <returns>4.</returns>
    protected override int GetRepeatCount()
    {
        // Fixed at 4 for every instance.
        return 4;
    }
}
