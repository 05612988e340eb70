/// <summary>
/// Lets callers take out a reference-type item or test whether a candidate item is accepted.
/// </summary>
internal interface IContainer<T0> where T0 : class
{
    T0 Take();
    bool Accepts(T0 item);
}
