/*
 * Disposable session that combines cursor, series and item interfaces with an int priority and an
 * int timeout.
 */
#nullable disable
internal interface IWorkerSession : IElementCursor, ISeries, System.IDisposable, IItemSource2
{
  int GetPriority();

  void SetPriority(int p0);

  int GetTimeout();

  void SetTimeout(int p0);
}
