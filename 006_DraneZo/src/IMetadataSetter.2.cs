/// <summary>
/// Write-only metadata contract that sets the author and subject strings.
/// </summary>
internal interface IMetadataSetter
{
    void SetAuthor(string value);
    void SetSubject(string value);
}
