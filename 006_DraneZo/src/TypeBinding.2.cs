/*
 * Declares an "feOffset" step with a single ValueList3 parameter type. Execute takes the operation
 * from PeekAsOperation, appends it to the stack's results and reports success.
 */
using System;

[Serializable]
internal sealed class TypeBinding : ProviderRegistry
{
    private bool initialized;

    /// <summary>
    /// The initialized field is false on every new instance, so the constructor always fills
    /// parameterTypes once.
    /// </summary>
    public TypeBinding()
    {
        if (!this.initialized)
        {
            this.InitializeTypes();
            this.initialized = true;
        }
    }

    public override string GetName()
    {
        return "feOffset";
    }

    private void InitializeTypes()
    {
        this.parameterTypes = new Type[]
        {
            typeof(ValueList3)
        };
    }

    public override bool Execute(EvalStack stack)
    {
        ValueList3 operation = stack.PeekAsOperation();
        stack.GetResults().Add(operation);
        return true;
    }
}
