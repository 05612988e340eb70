/// <summary>
/// Config node whose name is a fixed table string; cloning returns a fresh instance with no state
/// copied.
/// </summary>
internal sealed class DefaultFormatter : ConfigNode2
{
    internal override ConfigNode2 CloneTyped()
    {
        return new DefaultFormatter();
    }

    internal static string GetDefaultName()
    {
        return StringTable5.Lookup(-844423272);
    }

    internal override string GetName()
    {
        return GetDefaultName();
    }
}
