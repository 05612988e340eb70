/// <summary>
/// IDocumentNode that carries a single untyped value with a getter and a setter.
/// </summary>
internal interface IValueHolder : IDocumentNode {
    object GetValue();
    void SetValue(object value);
}
