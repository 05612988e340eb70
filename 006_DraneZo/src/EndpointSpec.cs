/// <summary>
/// Carries five values for one endpoint: an enabled flag, a source name, a target provider, an
/// optional index and options. Every setter is private, so the constructors fix these values and
/// everything else only reads them.
/// </summary>
internal sealed class EndpointSpec
{
    private bool enabled;
    private InternedName source;
    private IResourceProvider6 target;
    private ushort? index;
    private TypedKey options;

    internal EndpointSpec()
    {
        SetEnabled(true);
    }

    /// <summary>
    /// Only the parameterless constructor sets enabled to true; this one leaves it at its default
    /// of false. The parameterless one leaves source, target, index and options null.
    /// </summary>
    internal EndpointSpec(InternedName source, IResourceProvider6 target, ushort? index, TypedKey options)
    {
        SetSource(source);
        SetTarget(target);
        SetIndex(index);
        SetOptions(options);
    }

    internal bool GetEnabled()
    {
        return enabled;
    }

    private void SetEnabled(bool value)
    {
        enabled = value;
    }

    internal InternedName GetSource()
    {
        return source;
    }

    private void SetSource(InternedName value)
    {
        source = value;
    }

    internal IResourceProvider6 GetTarget()
    {
        return target;
    }

    private void SetTarget(IResourceProvider6 value)
    {
        target = value;
    }

    internal ushort? GetIndex()
    {
        return index;
    }

    private void SetIndex(ushort? value)
    {
        index = value;
    }

    internal TypedKey GetOptions()
    {
        return options;
    }

    private void SetOptions(TypedKey value)
    {
        options = value;
    }
}
