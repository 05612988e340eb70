/// <summary>
/// Visitor with a single Visit method for one node type.
/// </summary>
internal interface IDrawingVisitor2 { void Visit(pts node); }
