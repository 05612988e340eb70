/*
 * A formatter step that keeps one of two operation lists, chosen by a boolean. It reads two lists
 * and a condition through the stack's Peek helpers, clears the stack and pushes back only the
 * chosen list.
 */
using System;

[System.Serializable]
internal sealed class ConditionalSwap : MarkerFormatterBase
{
    private bool initialized;
    /// <summary>
    /// A new instance always has initialized false, so the parameter types are set on every
    /// construction.
    /// </summary>
    public ConditionalSwap() { if (!initialized) { InitParameterTypes(); initialized = true; } }
    public override string GetTypeName() { return StringTable5.Lookup(-844875925); }
    private void InitParameterTypes() { ParameterTypes = new System.Type[] { typeof(BoolValue), typeof(ValueList3), typeof(ValueList3) }; }
    public override bool Reorder(EvalStack stack)
    {
        ValueList3 first = stack.PeekAsOperation();
        ValueList3 second = stack.PeekAsOperation();
        BoolValue condition = stack.PeekAsBoolValue();
        stack.GetStack().Clear();
        // A true condition keeps the second list read, a false one the first.
        if (condition.GetValue()) { ((ObjectList)stack.GetStack()).Push(second); }
        else { ((ObjectList)stack.GetStack()).Push(first); }
        return false;
    }
}
