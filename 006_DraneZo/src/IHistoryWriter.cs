/// <summary>
/// Pushes a single string entry onto a history.
/// </summary>
internal interface IHistoryWriter {
    void Push(string entry);
}
