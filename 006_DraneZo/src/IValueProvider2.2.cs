/// <summary>
/// Supplies a stepper over values of T.
/// </summary>
internal interface IValueProvider2<T>
{
    IStepper<T> GetValues();
}
