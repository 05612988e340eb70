/// <summary>
/// A ResourceKeyList subclass that adds only a public parameterless constructor.
/// </summary>
internal sealed class DefaultDescriptor : ResourceKeyList
{
    public DefaultDescriptor()
    {
    }
}
