/*
 * CreateChild ignores its arguments, merges in a TextSection built from Operator and OperandCount,
 * and returns this.
 */
using System.Collections.Generic;

internal sealed class ResultBuilder4 : CallNodeBase
{
    internal override CallNodeBase CreateChild(List<string> arguments = null)
    {
        this.MergeInto((ResourceScope4)new TextSection(this.Operator, this.OperandCount, null, null));
        return this;
    }
}
