/*
 * Operator that declares one ValueList3 argument and, when run, sets the current state's values
 * from the operand obtained from the evaluation stack.
 */
using System;

[Serializable]
internal sealed class TypeCollectionHelper : ProviderRegistry
{
    private bool initialized;

    public TypeCollectionHelper()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetName() => StringTable5.Lookup(-844234356);

    private void InitializeTypes()
    {
        // Lists ValueList3 as the single expected argument type.
        argumentTypes = new Type[] 
		{
			typeof(ValueList3)
		};
    }

    public override bool Execute(EvalStack docState)
    {
        ValueList3 colorTable = docState.PeekAsOperation();
        docState.GetCurrentState().SetValues(colorTable);
        // Returning true signals the operator completed.
        return true;
    }
}
