/*
 * Writes one byte taken from the evaluation stack to a stream operand, in the stack's output
 * context. An IOException from the write is reported on the stack as an error, and the method
 * still returns true.
 */
using System;
using System.Linq;

[Serializable]
internal sealed class ByteWriteOperation
    : Command2
{
    private bool initialized;

    public ByteWriteOperation()
    {
        if (!initialized)
        {
            InitializeOperandTypes();
            initialized = true;
        }
    }

    public override string Name()
    {
        return StringTable5.Lookup(-845013079);
    }

    private void InitializeOperandTypes()
    {
        operandTypes = new Type[] {
        typeof(Directive),
        typeof(IntegerValue)};
    }

    public override bool WriteByte(EvalStack stack)
    {
        IntegerValue _code = stack.PeekAsIntValue();
        Directive stream = stack.PeekAsEventValue();

        try
        {
            // The cast keeps only the low eight bits, so an integer of 300 is written as 44.
            stream.Write(
                (byte)_code.GetInt(),
                stack.GetOutputContext());
        }
        catch (System.IO.IOException)
        {
            DocumentItem.ReportError(stack, new ErrorInfo());
        }
        return true;
    }
}
