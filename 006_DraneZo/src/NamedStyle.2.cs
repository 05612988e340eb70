/// <summary>
/// Keeps a name and registers a noe under that name in dawj(). The noe's callback, ResolveEntry,
/// returns dawk() whatever entry name or arguments it receives.
/// </summary>
internal sealed class NamedStyle : loi
{
    private readonly string name;

    public NamedStyle(string name)
    {
        this.name = name;
    }

    public override void RegisterEntries()
    {
        dawj()[Name()] = new noe(dawj(), Name(), dawj().__n1dc6632b90b984ea06a24f32().axkm(), new hih(ResolveEntry));
    }

    protected ScriptValue ResolveEntry(string entryName, ScriptValue thisValue, ScriptValue[] arguments)
    {
        return dawk();
    }

    public override string Name()
    {
        return name;
    }
}
