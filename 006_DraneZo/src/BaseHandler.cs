/// <summary>
/// Abstract base whose subclasses report, through CanHandle, whether they accept a given Operand.
/// </summary>
internal abstract class BaseHandler
{
    public abstract bool CanHandle(Operand operand);
}
