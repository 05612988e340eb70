/*
 * Defines a two-integer operation that shifts a value left by a non-negative count, or right by
 * the size of a negative count, and pushes the result.
 */
using System;

[System.Serializable]
internal sealed class ShiftOperation : ItemCatalog2
{
    private bool initialized;
    public ShiftOperation()
    {
        // initialized is always false on a new instance, so every construction sets the operand
        // types.
        if (!this.initialized)
        {
            this.InitOperandTypes();
            this.initialized = true;
        }
    }
    public override string GetName()
    {
        return StringTable5.Lookup(-845032357);
    }
    private void InitOperandTypes()
    {
        Type[] operandTypes = new Type[2];
        operandTypes[0] = typeof(IntegerValue);
        operandTypes[1] = typeof(IntegerValue);
        this.OperandTypes = operandTypes;
    }
    public override bool Apply(EvalStack stack)
    {
        int shift = stack.PeekAsIntValue().GetInt();
        int value = stack.PeekAsIntValue().GetInt();
        // For example, 5 shifted by -1 gives 2 and by 2 gives 20. C# masks int shift counts to 5
        // bits, so a count of 33 acts as 1.
        if (shift < 0)
        {
            stack.Push(value >> System.Math.Abs(shift));
        }
        else
        {
            stack.Push(value << shift);
        }

        return true;
    }
}
