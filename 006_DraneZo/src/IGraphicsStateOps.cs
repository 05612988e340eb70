/// <summary>
/// Paired save and restore state calls, paired begin and end layer calls, and ClearLayer.
/// </summary>
internal interface IGraphicsStateOps
{
    void SaveState();
    void RestoreState();
    void BeginLayer();
    void EndLayer();
    void ClearLayer();
}
