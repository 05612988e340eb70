/// <summary>
/// Emitter variant whose repeat count is fixed at one.
/// </summary>
internal sealed class DefaultPriority : NodeEmitterBase
{
    protected override int GetRepeatCount()
    {
        return 1;
    }
}
