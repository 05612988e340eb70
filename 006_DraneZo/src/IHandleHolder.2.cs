/// <summary>
/// Holds primary and secondary DocumentSettings, each of which can be read and replaced.
/// </summary>
internal interface IHandleHolder
{
    DocumentSettings GetPrimary();
    void SetPrimary(DocumentSettings settings);
    DocumentSettings GetSecondary();
    void SetSecondary(DocumentSettings settings);
}
