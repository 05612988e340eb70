/// <summary>
/// Generic abstract base that extends omn&lt;T0&gt;; each subclass turns a T1 into a T0.
/// </summary>
internal abstract class ConverterBase<T0, T1> : omn<T0>
{
    protected abstract T0 ConvertFrom(T1 p0);
}
