/// <summary>
/// Named entry whose constructor sets coxn to just ConfigSection. ThrowUnsupported looks up a
/// ConfigSection by a looked-up name on the binding peeked from the stack, clears it when present
/// and returns true either way.
/// </summary>
[System.Serializable]
internal sealed class SerializableTypeFilter : FontEmbedder
{
    private bool initialized;

    public SerializableTypeFilter()
    {
        if (!initialized)
        {
            Initialize();
            initialized = true;
        }
    }

    private void Initialize()
    {
        coxn = new System.Type[1] { typeof(ConfigSection) };
    }

    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844233701);
    }

    public override bool ThrowUnsupported(EvalStack stack)
    {
        ConfigSection section = stack.PeekAsBinding().GetNode(StringTable5.Lookup(-845036422));
        if (section != null)
        {
            section.Clear();
        }
        return true;
    }
}
