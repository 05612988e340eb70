/// <summary>
/// Exception that carries a message and the element it concerns; the target is set once, in the
/// constructor.
/// </summary>
internal sealed class TargetHolder : ExceptionBase
{
    private ElementBase target;

    public TargetHolder(string message, ElementBase target) : base(message)
    {
        SetTarget(target);
    }

    internal ElementBase GetTarget()
    {
        return target;
    }

    private void SetTarget(ElementBase value)
    {
        target = value;
    }
}
