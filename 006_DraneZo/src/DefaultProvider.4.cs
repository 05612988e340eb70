/// <summary>
/// Configuration item whose Create returns a new instance, whose name is a resource string, and
/// whose dependencies are the strings from dzx.bprv() and jle.cwcd().
/// </summary>
internal sealed class DefaultProvider : ElementNode2
{
    internal override ConfigurationItem Create()
    {
        return new DefaultProvider();
    }

    internal static string GetDisplayName()
    {
        return ResourceStrings.GetText(-924761291);
    }

    internal override string Name()
    {
        return DefaultProvider.GetDisplayName();
    }

    internal override string[] Dependencies()
    {
        return new string[] { dzx.bprv(), jle.cwcd() };
    }
}
