/// <summary>
/// Provides an IValueBox of T0 from a parameterless call.
/// </summary>
interface IValueProvider<T0>
{
    IValueBox<T0> Provide();
}
