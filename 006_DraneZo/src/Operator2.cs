/// <summary>
/// Abstract operator that is applied to an OperatorContext.
/// </summary>
internal abstract class Operator2
{
    public abstract void Apply(OperatorContext context);
}
