/// <summary>
/// Receives header and footer strings through two setters.
/// </summary>
internal interface INameRegistry
{
    void SetHeader(string header);
    void SetFooter(string footer);
}
