/*
 * Component host that pushes its handlers' next value onto the evaluation stack and reports
 * success.
 */
using System;

[Serializable]
internal sealed class RandomValueWriter : ComponentHost
{
    public override string GetDisplayName() => StringTable5.Lookup(-845022317);

    public override bool ThrowUnsupported(EvalStack node)
    {
        node.Push(this.handlers.Next());
        return true;
    }
}
