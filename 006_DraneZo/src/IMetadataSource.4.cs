/// <summary>
/// Read-only metadata that supplies a title, an author and a converted info value.
/// </summary>
internal interface IMetadataSource
{
    string GetTitle();
    string GetAuthor();
    ConvertedValue GetInfo();
}
