/// <summary>
/// Page output target that writes through a caller-supplied IVisitor6.
/// </summary>
internal interface IPageSink2 {
    void Write(IVisitor6 visitor);
}
