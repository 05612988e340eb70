internal sealed class DefaultFontProvider : ContainerNode2
{
    /// <inheritdoc />
    internal override ConfigNode ParentNode()
    {
        // This returns a new instance of the same type, not an actual parent.
        return new DefaultFontProvider();
    }

    internal static string GetCodeName()
    {
        return "SourceSansPro-Bold";
    }

    /// <inheritdoc />
    internal override string GetName()
    {
        return GetCodeName();
    }

    /// <inheritdoc />
    internal override string[] GetChildNames()
    {
        // Only one child name is listed, taken from CloneableName.
        return new[] {CloneableName.LookupName()};
    }
}
