/*
 * Describes one opcode by returning a looked-up name and the fixed kind value 154.
 */
using System.Runtime.CompilerServices;

internal sealed class ConstantInstructionInfo : OpcodeInfoBase
{
    [SpecialName]
    public override string GetName()
    {
        return StringTable5.Lookup(-844955605);
    }

    [SpecialName]
    public override ValueKind3 GetKind()
    {
        return (ValueKind3)154;
    }
}
