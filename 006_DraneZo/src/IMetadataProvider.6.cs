/// <summary>
/// Getter-only title, author and subject strings plus an IRecordList of info.
/// </summary>
internal interface IMetadataProvider
{
    string GetTitle();

    string GetAuthor();

    string GetSubject();

    IRecordList GetInfo();
}
