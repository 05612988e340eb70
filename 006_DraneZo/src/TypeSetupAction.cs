/*
 * An action that declares ValueList3 and ActionTypeBase as its argument types when constructed.
 * Execute reads both from the evaluation stack and sets the stack target's pattern from the values
 * as floats and from the type's number, always reporting success.
 */
using System;

[Serializable]
internal sealed class TypeSetupAction : ActionRegistry3
{
    private bool initialized;

    public TypeSetupAction()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetLabel()
    {
        return StringTable5.Lookup(-844234750);
    }

    private void InitializeTypes()
    {
        ArgumentTypes = new Type[] { typeof(ValueList3), typeof(ActionTypeBase) };
    }

    public override bool Execute(EvalStack stack)
    {
        ActionTypeBase type = stack.PeekAsStringValue();
        ValueList3 values = stack.PeekAsOperation();
        stack.GetTarget().SetPattern(values.ToFloatArray(), type.GetNumber());
        return true;
    }
}
