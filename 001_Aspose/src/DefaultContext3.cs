/// <summary>
/// Sealed bhg subclass whose constructor passes ConfigSource.thz() to the base.
/// </summary>
internal sealed class DefaultContext3 : bhg
{
    public DefaultContext3() : base(ConfigSource.thz())
    {
    }
}
