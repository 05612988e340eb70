/*
 * An operand whose evaluation calls bwwr on the context and always returns 1.
 */
using System.Runtime.CompilerServices;

internal sealed class FlushAction : OperandBase
{
    [SpecialName]
    public override string GetText()
    {
        return StringTable5.Lookup(-845074431);
    }

    public override int Evaluate(RtfContext visitor)
    {
        visitor.bwwr();
        return 1;
    }
}
