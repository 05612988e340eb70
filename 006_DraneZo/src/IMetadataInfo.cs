/// <summary>
/// Exposes name, title and description strings, plus an IElementInfo that holds properties.
/// </summary>
internal interface IMetadataInfo
{
    string GetName();

    string GetTitle();

    string GetDescription();

    IElementInfo GetProperties();
}
