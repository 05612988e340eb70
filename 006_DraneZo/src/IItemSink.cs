/// <summary>
/// Declares a sink that handles lines and keeps a list of operator writers that can be set,
/// appended, counted and truncated.
/// </summary>
internal interface IItemSink {
    void Handle(LineSpec line);

    void SetItems(System.Collections.Generic.List<IOperatorWriter> items);

    void AddItems(System.Collections.Generic.List<IOperatorWriter> items);

    int GetCount();

    void Truncate(int count);
}
