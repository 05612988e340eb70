/// <summary>
/// Covariant producer of TValue values through a single Produce method.
/// </summary>
internal interface IValueProvider<out TValue>
{
    TValue Produce();
}
