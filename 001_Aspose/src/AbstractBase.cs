/// <summary>
/// Abstract base class with only a protected, empty constructor and no members.
/// </summary>
internal abstract class AbstractBase
{
    protected AbstractBase()
    {
    }
}
