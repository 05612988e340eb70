/// <summary>
/// Registers one script method on a NumericValueElement that passes a number and a unit string on
/// to ApplyValue.
/// </summary>
internal sealed class ValueMethodBinding : ElementBinding<NumericValueElement>
{
    public ValueMethodBinding(BindingContext context)
        : base(context)
    {
    }
    [System.Runtime.CompilerServices.SpecialName]
    public override string BindingName()
    {
        return StringTable.Get(-881249733);
    }
    protected override void RegisterMembers(AttributeRegistry<NumericValueElement>.Builder builder)
    {
        builder.AddMethod(StringTable.Get(-881249778), new System.Action<NumericValueElement, ScriptValue2[]>(InvokeApplyValue));
    }
    private void InvokeApplyValue(NumericValueElement target, ScriptValue2[] arguments)
    {
        // The first argument goes through Convert.ChangeType to double. The second is cast
        // straight to string, so a non-string throws InvalidCastException and a null is passed on
        // as null.
        double value = (double)System.Convert.ChangeType(arguments[0].Unwrap(), typeof(double));
        string unit = (string)arguments[1].Unwrap();
        target.ApplyValue(value, unit);
    }
}
