/// <summary>
/// Empty abstract base with only a protected constructor, so only subclasses can be created.
/// </summary>
internal abstract class ReservedBaseType
{
    protected ReservedBaseType()
    {
    }
}
