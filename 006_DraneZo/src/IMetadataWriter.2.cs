/// <summary>
/// Setters for subject and title strings.
/// </summary>
internal interface IMetadataWriter
{
    void SetSubject(string value);
    void SetTitle(string value);
}
