/// <summary>
/// Abstract holder of one reference-type value; subclasses define how it is retrieved and how
/// membership is tested.
/// </summary>
abstract class ContainerBase<T> : IHolder<T> where T : class
{
    public abstract T GetValue();
    public abstract bool Contains(T value);
}
