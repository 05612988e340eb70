/// <summary>
/// Abstract generic base whose subclasses turn a T1 value into a T0 result.
/// </summary>
internal abstract class ConverterBase<T0, T1> : jer<T0>
{protected abstract T0 ConvertValue(T1 p0);
}
