/// <summary>
/// Named registry entry whose constructor sets coxn to just ConfigSection and whose Execute calls a
/// stack method, ignores its result and returns true.
/// </summary>
[System.Serializable]
internal sealed class SerializableMatcher : ProviderRegistry
{
    private bool initialized;

    public SerializableMatcher()
    {
        if (!initialized)
        {
            Initialize();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-844234622);
    }

    private void Initialize()
    {
        coxn = new System.Type[1] { typeof(ConfigSection) };
    }

    public override bool Execute(EvalStack stack)
    {
        _ = stack.__n6759cbaf1b2fc70a34d41d40();
        return true;
    }
}
