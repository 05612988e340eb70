/// <summary>
/// Abstract aahz base whose subclasses turn a TInput into a TResult through Compute.
/// </summary>
internal abstract class ResultBase<TResult, TInput> : aahz<TResult> 
{
  protected abstract TResult Compute(TInput input);
}
