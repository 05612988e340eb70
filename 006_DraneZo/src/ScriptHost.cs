/// <summary>
/// The constructor calls an InitializeHost that is empty here. StartRuntime only calls hyu.chyk.
/// </summary>
internal sealed class ScriptHost : RuntimeBase
{
    public ScriptHost()
    {
        InitializeHost(this);
    }

    protected static void InitializeHost(ScriptHost host)
    {
    }

    public static void StartRuntime()
    {
        hyu.chyk();
    }
}
