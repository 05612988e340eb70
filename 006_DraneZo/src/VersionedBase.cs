/// <summary>
/// Gives NodeEmitterBase a fixed repeat count of six.
/// </summary>
internal sealed class VersionedBase : NodeEmitterBase
{
    [System.Runtime.CompilerServices.SpecialName]
    protected override int GetRepeatCount()
    {
        return 6;
    }
}
