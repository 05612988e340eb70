/// <summary>
/// Registers a bkt&lt;T&gt; item, where T is constrained to aapz.
/// </summary>
internal interface IRegistrar2<T> where T : aapz
{
    void Register(bkt<T> item);
}
