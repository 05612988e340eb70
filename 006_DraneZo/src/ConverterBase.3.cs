/// <summary>
/// Base class that derives from aahf&lt;TOutput&gt; and turns a TInput into a TOutput through
/// Convert.
/// </summary>
internal abstract class ConverterBase<TOutput, TInput> : aahf<TOutput> {
  protected abstract TOutput Convert(TInput input);
}
