/*
 * Registered under the name "feSpecularLighting", this step reads the context's current value and
 * then always throws NotSupportedFailure.
 */
using System;

[Serializable]
internal sealed class ThrowingHandler : StepRegistry
{
    public override string GetDisplayName()
    {
        return "feSpecularLighting";
    }

    public override bool Apply(EvalStack stack)
    {
        stack.GetContext().GetCurrent();
        throw new NotSupportedFailure();
    }
}
