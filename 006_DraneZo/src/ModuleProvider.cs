/// <summary>
/// Configuration node whose factory creates a new ModuleProvider, whose name comes from a table
/// lookup, and which lists two required names taken from pvy and ShapeRenderer2.
/// </summary>
internal sealed class ModuleProvider : BaseElement2
{
    internal override ConfigNode2 CreateInstance()
    {
        return new ModuleProvider();
    }

    internal static string DefaultName()
    {
        return StringTable5.Lookup(-844668178);
    }

    internal override string __n16eab3381e3b27ffdec9deab()
    {
        return ModuleProvider.DefaultName();
    }

    internal override string[] GetRequiredNames()
    {
        return new string[]
        {
            pvy.edau(),
            ShapeRenderer2.SectionName()
        };
    }
}
