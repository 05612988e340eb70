/// <summary>
/// Get and set pair for a DocumentOptions instance.
/// </summary>
internal interface IRecordSource
{
    void SetOptions(DocumentOptions options);

    DocumentOptions GetOptions();
}
