/// <summary>
/// Generic converter base that adds a protected abstract Convert from TSource to TResult on top of
/// ValueConverter&lt;TResult&gt;.
/// </summary>
internal abstract class ConverterBase<TResult, TSource> : ValueConverter<TResult>
{
    protected abstract TResult Convert(TSource source);
}
