/*
 * Registers one method on a value target that hands the first argument's object, cast to
 * ValueArgument, to SetValue.
 */
using System;

internal sealed class ValueSetterBinding : BindingBase<ValueTarget>
{
    public ValueSetterBinding(BindingContext b) : base(b) { }

    #region Properties implementation
    public override string DisplayName { get { return StringTable.GetString(1666250101); } }

    protected override void Register(BindingRegistry<ValueTarget>.Registrar i)
    {
        i.AddMethod(StringTable.GetString(1666249985), new Action<ValueTarget, ResultValue[]>(AssignValue));
    }

    private void AssignValue(ValueTarget target, ResultValue[] args)
    {
        // A non-null object that is not a ValueArgument makes this direct cast throw an
        // InvalidCastException.
        ValueArgument argument = (ValueArgument)args[0].GetObject();
        target.SetValue(argument);
    }
    #endregion
}
