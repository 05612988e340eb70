/// <summary>
/// Base element bound to the second protocol version
/// </summary>
internal abstract class VersionedProtocolBase : BaseElement2
{
    protected override ProtocolVersion GetProtocolVersion()
    {
        // Every derived element reports the second protocol version unless it overrides this.
        return ProtocolVersion.Version2;
    }
}
