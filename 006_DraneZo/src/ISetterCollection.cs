/// <summary>
/// Accepts a style visitor, following the visitor pattern.
/// </summary>
internal interface ISetterCollection {
    void Accept(IStyleVisitor visitor);
}
