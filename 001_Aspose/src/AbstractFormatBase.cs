/// <summary>
/// Abstract base whose only constructor is protected, so it is only created through subclasses.
/// </summary>
internal abstract class AbstractFormatBase
{
    protected AbstractFormatBase()
    {
    }
}
