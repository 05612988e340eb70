/// <summary>
/// Turns a token array plus a current token into an IRecordBase.
/// </summary>
internal interface IEvaluator
{
  IRecordBase Evaluate(Token[] tokens, Token current);
}
