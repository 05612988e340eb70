/// <summary>
/// Declares attaching to either of two target kinds through overloads.
/// </summary>
interface IAttachable {
    void Attach(AttachTarget target);

    void Attach(ElementTarget target);
}
