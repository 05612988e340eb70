/*
 * Implements IResolver by passing each lookup, whether by wrapper, identifier or name, unchanged
 * to the shared FormatRegistry.Instance. It holds no state of its own.
 */
#pragma warning disable CS1591


internal sealed class ThemeResolver : IResolver
{
    public ThemeResolver()
    {
    }

    public FunctionWrapper Resolve(FunctionWrapper wrapper)
    {
        return FormatRegistry.Instance.Resolve(wrapper);
    }

    public FunctionWrapper Resolve(ObjectIdentifier identifier)
    {
        return FormatRegistry.Instance.Resolve(identifier);
    }

    public FunctionWrapper Resolve(string name)
    {
        return FormatRegistry.Instance.Resolve(name);
    }
}
