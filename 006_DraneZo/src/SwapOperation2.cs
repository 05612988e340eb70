/*
 * Operator declaring two ActionTypeBase arguments. Execute reads two values through
 * PeekAsStringValue and stores them into the context target with the second-read value first.
 */
using System;

[Serializable]
internal sealed class SwapOperation2 : ActionRegistry
{
    private bool initialized;

    public SwapOperation2()
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-844715185);
    }

    private void InitializeArgumentTypes()
    {
        ArgumentTypes = new Type[2]
        {
            typeof(ActionTypeBase),
            typeof(ActionTypeBase)
        };
    }

    public override bool Execute(EvalStack stack)
    {
        ActionTypeBase first = stack.PeekAsStringValue();
        ActionTypeBase second = stack.PeekAsStringValue();
        stack.GetContext().GetTarget().SetValues(second.GetValue(), first.GetValue());
        return true;
    }
}
