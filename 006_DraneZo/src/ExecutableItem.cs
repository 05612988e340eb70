/*
 * Operator whose processing hands one step to the execution context and then always reports
 * success.
 */
using System;

[Serializable]
internal sealed class ExecutableItem : OperatorSet
{
    public override string GetKindName() => StringDecoder2.GetString(1580224006);


    public override bool Process(ExecutionContext context)
    {
        context.__n1a3a8c36f55346d7e59930bb();
        return true;
    }
}
