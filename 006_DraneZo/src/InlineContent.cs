/*
 * Wraps one string as a feature-flag object whose flags are constants: it reports enabled, and
 * never supported, read-only or default.
 */
using System.IO;
using System.Runtime.CompilerServices;

internal sealed class InlineContent : IFeatureFlags
{
    private string value;

    internal InlineContent(string value)
    {
        this.value = value;
    }

    [SpecialName]
    public bool IsEnabled()
    {
        return true;
    }

    [SpecialName]
    public bool IsSupported()
    {
        return false;
    }

    [SpecialName]
    public bool IsReadOnly()
    {
        return false;
    }

    [SpecialName]
    public bool IsDefault()
    {
        return false;
    }

    [SpecialName]
    public object GetValue()
    {
        object result = value;
        return result;
    }

    public string GetName()
    {
        // IsEnabled always returns true, so this returns the stored string, or null when the
        // stored value is null.
        string result = IsEnabled() ? GetValue() as string : null;
        return result;
    }

    public Stream OpenStream()
    {
        Stream result = GetValue() as Stream;
        return result;
    }
}
