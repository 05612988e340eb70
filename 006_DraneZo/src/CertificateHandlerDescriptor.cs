/// <summary>
/// Describes a configuration element: CreateNew returns a fresh instance, the name member returns a
/// string-table entry through GetHandlerName, and GetAliases returns a single alias taken from
/// ScriptSettings.
/// </summary>
internal sealed class CertificateHandlerDescriptor : BaseElement2
{
    internal override ConfigNode2 CreateNew()
    {
        return new CertificateHandlerDescriptor();
    }

    internal static string GetHandlerName()
    {
        return StringTable5.Lookup(-844423176);
    }

    internal override string __n16eab3381e3b27ffdec9deab()
    {
        return GetHandlerName();
    }

    internal override string[] GetAliases()
    {
        return new string[] { ScriptSettings.GetDefaultName() };
    }
}
