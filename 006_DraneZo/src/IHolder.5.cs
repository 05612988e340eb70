/// <summary>
/// Document object that wraps a single untyped value with a getter and setter.
/// </summary>
internal interface IHolder : IDocumentObject {
    object GetValue();
    void SetValue(object value);
}
