/*
 * Pops the top operand, casts it to DocumentItem, pushes it onto the evaluation stack and returns
 * true. The cast throws on any other type.
 */
#region Using Directives

using System;

#endregion

[Serializable]
internal sealed class ResultStep : Command2
{
    public override string GetLabel()
    {
        return StringTable5.Lookup(-845032745);
    }

    public override bool Execute(EvalStack stack)
    {
        stack.Push((DocumentItem)stack.GetOperandStack().Pop());
        return true;
    }
}
