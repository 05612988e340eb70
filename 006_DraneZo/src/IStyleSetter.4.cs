/// <summary>
/// A single Apply call that takes an IVisitor.
/// </summary>
internal interface IStyleSetter {
    void Apply(IVisitor visitor);
}
