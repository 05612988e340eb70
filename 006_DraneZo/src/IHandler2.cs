/// <summary>
/// Visitor with six Visit overloads, one per node type, and each overload also receives an
/// IVisitorHost.
/// </summary>
internal interface IHandler2 {
    void Visit(ConfigBinding node, IVisitorHost host);
    void Visit(FormFieldState node, IVisitorHost host);
    void Visit(FlagWithTarget node, IVisitorHost host);
    void Visit(ShapeVisitorTarget node, IVisitorHost host);
    void Visit(ToggleStateHolder node, IVisitorHost host);
    void Visit(NoteVisitorTarget node, IVisitorHost host);
}
