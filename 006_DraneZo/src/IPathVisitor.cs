/// <summary>
/// Receives a LogHandler at the start and at the end of a visited path.
/// </summary>
internal interface IPathVisitor
{
  void VisitStart(LogHandler handler);

  void VisitEnd(LogHandler handler);
}
