/// <summary>
/// Receives an IDocumentSettings2 instance through a single Accept call.
/// </summary>
internal interface IAcceptor
{
  void Accept(IDocumentSettings2 settings);
}
