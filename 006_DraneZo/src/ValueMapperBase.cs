/// <summary>
/// Maps one int to another; subclasses define the mapping.
/// </summary>
internal abstract class ValueMapperBase
{
    public abstract int MapValue(int value);
}
