/*
 * Operator that takes one ArrayNode argument, sets it to the six values 1, 0, 0, 1, 0, 0 and
 * pushes it onto the stack.
 */
using System;

[Serializable]
internal sealed class TypeRegistrationHelper : CommandBase4
{
    private bool initialized;

    public TypeRegistrationHelper()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetName() => StringTable5.Lookup(-845026180);
    
    private void InitializeTypes()
    {
        // Lists ArrayNode as the single expected argument type.
        argumentTypes = new Type[] 
		{
			typeof(ArrayNode)
		};
    }

    public override bool ApplyTransform(EvalStack docState)
    {
        ArrayNode pcLeaf = docState.PeekAsDelegateValue();
        // The node is filled in place, so the pushed object is the same instance that was read
        // from the stack.
        pcLeaf.Set(new double[]
		{
			1.0, 
			0.0, 
			0.0, 
			1.0, 
			0.0, 
			0.0
		});
        docState.Push(pcLeaf);
        return true;
    }
}
