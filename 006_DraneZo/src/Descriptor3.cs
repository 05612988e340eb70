/// <summary>
/// Subclasses supply a description and Accept logic; priority and weight default to zero, and
/// ToString and Format both return the description.
/// </summary>
abstract class Descriptor3
{
    public abstract string GetDescription();
    public abstract int Accept(ValueStack2 stack);
    public virtual int GetPriority()
    {
        return 0;
    }
    public virtual int Weight()
    {
        return 0;
    }
    public override string ToString()
    {
        return GetDescription();
    }
    public virtual string Format(int value)
    {
        return ToString();
    }
}
