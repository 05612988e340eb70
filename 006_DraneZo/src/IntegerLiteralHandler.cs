/*
 * A command whose constructor always sets coxn to the single type AttributeBase. Apply takes an
 * AttributeBase from the state, calls its method with 1, pushes that same object back and always
 * reports true.
 */
using System;

[Serializable]
internal sealed class IntegerLiteralHandler : CommandBase6
{
    private bool initialized;

    public IntegerLiteralHandler()
    {
        // initialized is always false in a new instance, so this branch runs for every
        // construction.
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetLabel()
    {
        return StringTable5.Lookup(-845028192);
    }

    private void InitializeTypes()
    {
        coxn = new Type[1] { typeof(AttributeBase) };
    }

    public override bool Apply(EvalStack p_state)
    {
        AttributeBase p_name = p_state.__n06522ad18dbdd1aa63edfdac();
        p_name.__ndc17219b17818d192fb05980(1);
        p_state.Push(p_name);
        return true;
    }
}
