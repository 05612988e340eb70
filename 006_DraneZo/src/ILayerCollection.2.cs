/// <summary>
/// Indexed state giving counter sets by index, a layout, and range strings between positions or
/// between counter sets.
/// </summary>
internal interface ILayerCollection : IIndexedState {
    ICounterSet GetCounterSet(int index);
    ICounterSet GetCounterSetAt(int index);
    xgb GetLayout();
    string GetRange(int start, int end);
    string GetRange(ICounterSet start, ICounterSet end);
}
