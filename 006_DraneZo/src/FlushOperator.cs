/*
 * Operator that flushes the console's standard output writer and then always reports success.
 */
using System;

[Serializable]
internal sealed class FlushOperator : Command2
{
    public override string GetOperatorName()
    {
        return StringTable5.Lookup(-844992800);
    }

    public override bool Execute(EvalStack stack)
    {
        Console.Out.Flush();
        return true;
    }
}
