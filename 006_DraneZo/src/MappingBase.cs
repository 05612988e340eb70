/// <summary>
/// Subclasses map a T1 input to a T0 output.
/// </summary>
internal abstract class MappingBase<T0, T1>
    : uap<T0>
{
    protected abstract T0 Map(T1 p0);
}
