/// <summary>
/// Supplies fixed answers to FixedKindBase: a new ExportDescriptor on each call as the parent node,
/// a one-element array with TemplateSource's default name as the child names, and a decoded string
/// as the display name.
/// </summary>
internal sealed class DefaultProviderFactory : FixedKindBase
{
internal override ConfigNode ParentNode()
{
return new ExportDescriptor();
}

internal override string[] GetChildNames()
{
return new string[1] { TemplateSource.GetDefaultName() };
}

internal static string GetDisplayName()
{
return StringDecoder2.GetString(1579563498);
}

internal override string __nb54bbfe4de0a2a37b40b0702()
{
return GetDisplayName();
}
}
