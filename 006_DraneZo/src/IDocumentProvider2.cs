/// <summary>
/// Supplies an mgi document through a single getter.
/// </summary>
internal interface IDocumentProvider2 {
  mgi GetDocument();
}
