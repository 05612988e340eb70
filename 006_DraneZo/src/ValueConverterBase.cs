/// <summary>
/// Extends ValueProvider of TResult, and subclasses implement Convert from TSource to TResult.
/// </summary>
internal abstract class
ValueConverterBase<TResult,TSource>:ValueProvider<TResult>{
protected abstract TResult Convert(TSource value);}
