/// <summary>
/// Whenever processed, sets the execution context's size to a fixed 612 by 792 and reports success.
/// The serialization constructor reads nothing from its arguments.
/// </summary>
[System.Serializable]
internal sealed class PageSizeOperator : ItemCollection21 {
    internal readonly System.Drawing.Size PageSize = new System.Drawing.Size(612, 792);
    public PageSizeOperator() {
    }
    public PageSizeOperator(System.Runtime.Serialization.SerializationInfo a, System.Runtime.Serialization.StreamingContext b) {
    }
    public override string GetKindName() {
        return StringDecoder2.GetString(1580409438);
    }
    public override bool Process(ExecutionContext a) {
        SetSize(a, PageSize);
        return true;
    }
}
