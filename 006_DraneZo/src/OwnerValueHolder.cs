/// <summary>
/// Keeps the owner value given at construction and returns it from both owner-resolution methods,
/// whatever the evaluation context; the host only goes to the base.
/// </summary>
internal sealed class OwnerValueHolder : ExpressionBase
{
    private readonly ScriptValue2 _owner;

    public OwnerValueHolder(ListBackedPropertyHost host, ScriptValue2 owner)
        : base(host)
    {
        _owner = owner;
    }

    internal ScriptValue2 GetOwner()
    {
        return _owner;
    }

    public override ScriptValue2 ResolveOwner(EvaluationContext2 context)
    {
        return _owner;
    }

    protected override object ResolveOwnerObject(EvaluationContext2 context)
    {
        return _owner;
    }
}
