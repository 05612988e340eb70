#pragma warning disable
internal sealed class DefaultSettings
{
    public DefaultSettings()
    {
    }
}
