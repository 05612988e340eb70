/// <summary>
/// Visitor hook with a single method: an implementer is handed a ytl visitor through Accept.
/// </summary>
internal interface IAcceptor
{
  void Accept(ytl visitor);
}
