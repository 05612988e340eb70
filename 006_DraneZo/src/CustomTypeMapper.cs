/*
 * Accepts only BoolValue operands, set once at construction; Execute reads the top of the
 * evaluation stack through PeekAsBoolValue, discards that value and returns true whatever it
 * holds.
 */
using System;

[Serializable]
internal sealed class CustomTypeMapper : ActionRegistry3
{
    private bool initialized;

    public CustomTypeMapper()
    {
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }

    public override string GetTypeName() => StringTable5.Lookup(-844234280);

    private void InitializeTypes()
    {
        acceptedTypes = new Type[]
        {
            typeof(BoolValue)
        };
    }

    public override bool Execute(EvalStack cps)
    {
        BoolValue value =
            cps.PeekAsBoolValue();
        return true;
    }
}
