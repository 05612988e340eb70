/// <summary>
/// Exposes processing state, a name and indexed items, sets a graphics target, and applies or
/// queries style providers.
/// </summary>
interface IProcessingContext
{
    ProcessingState GetState();
    void SetTarget(IGraphicsTarget target);
    string GetName();
    StyleResult GetResult(IStyleProvider2 provider);
    void ApplyStyle(IStyleProvider2 provider);
    int GetItemCount();
    ProcessingItem GetItem(int index);
}
