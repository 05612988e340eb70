/// <summary>
/// Extends IState with a count, a reset and a flush.
/// </summary>
internal interface ICanvas : IState {
    int GetCount();
    void Reset();
    void Flush();
}
