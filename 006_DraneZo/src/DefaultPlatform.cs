/// <summary>
/// Overrides GetRepeatCount so that this NodeEmitterBase subclass always reports a repeat count of
/// 5.
/// </summary>
internal sealed class DefaultPlatform : NodeEmitterBase
{
    protected override int GetRepeatCount()
    {
        return 5;
    }
}
