/// <summary>
/// Emits txe instruction lists under a kgi context or single enj operands, and supports Flush and
/// Reset.
/// </summary>
internal interface IInstructionEmitter
{
    void Emit(System.Collections.Generic.List<txe> instructions, kgi context);
    void EmitOperand(enj operand);
    void Flush();
    void Reset();
}
