/// <summary>
/// Visitor contract with one Visit method that takes an IDocumentSource4.
/// </summary>
internal interface IPageVisitor{void Visit(IDocumentSource4 source);}
