/// <summary>
/// Dynamic property bag with an integer indexer named Value, plus row and column positioning,
/// formatting, a description, a label and flush.
/// </summary>
internal interface IPropertyBag2 : IDynamicInvoker, IMarker
{
    object GetObject<T>();
    string Format(string format);
    void Flush();
    void SetPosition(int row, int column);
    string GetDescription();
    string GetLabel();
    void SetIndex(int index);
    [System.Runtime.CompilerServices.IndexerName("Value")]
    object this[int index] { get; set; }
}
