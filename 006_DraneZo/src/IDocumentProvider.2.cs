/// <summary>
/// Returns the qng held as this provider's document.
/// </summary>
internal interface IDocumentProvider {
  qng GetDocument();
}
