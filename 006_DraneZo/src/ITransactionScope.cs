/// <summary>
/// Begins and commits a transaction.
/// </summary>
interface ITransactionScope {
  void Begin();
  void Commit();
}
