/// <summary>
/// Evaluates an sdh query and returns a mam result.
/// </summary>
internal interface IQueryEvaluator
{
  mam Query(sdh query);
}
