/// <summary>
/// Defines a descriptor that makes fresh instances of its own type, reports two names and gets its
/// title from a string table, plus a handler that only keeps its name and context.
/// </summary>
internal sealed class ResourceDescriptor2 : BaseDescriptor
{
    internal override ObjectBase CreateInstance()
    {
        return new ResourceDescriptor2();
    }

    internal override string[] GetDescriptorNames()
    {
        return new string[] { NameCatalog.ewmy(), ResourceNames.awll() };
    }

    internal static string GetTitle()
    {
        return StringTable2.ezih(936714697);
    }

    internal override string __neaf7294caf4d07d07f3aabac()
    {
        return GetTitle();
    }
}

internal sealed class ResourceHandler : BaseHandler
{
    public ResourceHandler(string name, ConfigContext context)
    {
        this.bssi = name;
        this.bssg = context;
    }

    /// <summary>
    /// Attach and Detach do nothing, so the context passed to Attach is ignored and the
    /// constructor's context is the one kept.
    /// </summary>
    public override void Attach(ConfigContext context)
    {
    }

    public override void Detach()
    {
    }
}
