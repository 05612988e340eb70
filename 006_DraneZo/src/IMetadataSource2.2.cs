/// <summary>
/// Metadata source that exposes its schema, readiness, name, options, path, description and
/// version.
/// </summary>
internal interface IMetadataSource2
{
    SchemaInfo GetSchema();
    bool IsReady();
    string GetName();
    MetadataOptions GetOptions();
    string GetPath();
    string GetDescription();
    string GetVersion();
}
