/*
 * Function object that declares one ActionTypeBase argument. When run, it reads a value from the
 * stack, treats it as degrees, multiplies by π/180 to get radians and pushes the cosine, so 60
 * gives 0.5.
 */
using System;

[Serializable]
internal sealed class CosineFunction : ComponentHost
{
    private bool initialized;

    public CosineFunction()
    {
        if (!initialized)
        {
            InitializeArgumentTypes();
            initialized = true;
        }
    }

    public override string GetName()
    {
        return StringTable5.Lookup(-844670488);
    }

    private void InitializeArgumentTypes()
    {
        coxn = new Type[] {
            typeof(ActionTypeBase),
        };
    }

    public override bool ThrowUnsupported(EvalStack stack)
    {
        var value = Math.Cos(stack.PeekAsStringValue().__n0dc4cb5e5173402f811c0611() * 0.017453292519943295);
        stack.Push(value);
        return true;
    }
}
