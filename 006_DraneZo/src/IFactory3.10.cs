/// <summary>
/// Create returns an IHolder of T0.
/// </summary>
internal interface IFactory3<T0>
{
    IHolder<T0> Create();
}
