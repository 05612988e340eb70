/// <summary>
/// Handler that starts active with a default target taken from the string table. ResolveTarget
/// first resets Target to that default. It may then replace Source with an address resolved against
/// the configuration's base address, and it sets Target to a specific table string when Source
/// equals that string. Finish does nothing.
/// </summary>
internal sealed class ScriptUrlResolver : BaseHandler
{
    public ScriptUrlResolver(string source, ConfigContext configuration)
    {
        Source = source;
        Configuration = configuration;
        IsActive = true;
        DefaultTarget = StringTable2.Get(936703654);
    }

    public override void ResolveTarget()
    {
        Target = DefaultTarget;
        if (Source.Equals(StringTable2.Get(936656248)))
        {
            Source = Validation.Resolve(Configuration.BaseAddress, StringTable2.Get(936649313));
        }
        if (Source.Equals(StringTable2.Get(936703572)))
        {
            Target = StringTable2.Get(936703572);
        }
    }

    public override void Finish(ConfigContext context)
    {
    }
}
