/// <summary>
/// Paired Begin and End methods, both parameterless and returning nothing.
/// </summary>
internal interface ITransactionScope
{
  void Begin();

  void End();
}
