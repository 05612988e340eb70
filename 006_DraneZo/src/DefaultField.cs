/// <summary>
/// A model field that stores its expression and target and starts active; both of its evaluation
/// hooks do nothing.
/// </summary>
internal sealed class DefaultField : ModelBase
{
    public DefaultField(string expression, ReportElement target)
    {
        this.expression = expression;
        this.target = target;
        isActive = true;
    }

    public override void __nf63639a1497252807e5ada94(ReportElement parent)
    {
    }

    public override void Evaluate()
    {
    }
}
