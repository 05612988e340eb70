/*
 * Stack operation that pops a value, pushes its integer part back as a double and always reports
 * success.
 */
using System;

[Serializable]
internal sealed class ValueWriter3 : ProviderRegistry
{
    public override string GetName()
    {
        return StringTable5.Lookup(-845030292);
    }

    public override bool Execute(EvalStack stack)
    {
        stack.Push((double)stack.Pop().GetInteger());
        return true;
    }
}
