/// <summary>
/// Holds a single ContextEntry that can be set and read.
/// </summary>
internal interface IContextStore
{
    void SetContext(ContextEntry entry);
    ContextEntry GetContext();
}
