/// <summary>
/// Base for handlers that must implement Accept; by default priority is 0, Current returns null and
/// AtEnd is false.
/// </summary>
internal abstract class AbstractTokenHandler : NodeBase
{
    protected AbstractTokenHandler()
    {
    }

    public virtual int GetPriority()
    {
        return 0;
    }

    public virtual FormulaValue2 Current()
    {
        return null;
    }

    public virtual bool AtEnd()
    {
        return false;
    }

    public abstract bool Accept(FormulaValue2 command);
}
