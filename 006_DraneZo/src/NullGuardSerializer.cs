/*
 * Stack operator that reports an error through DocumentItem.ReportError when the session has no
 * active object. It returns true either way.
 */
using System;

[Serializable]
internal sealed class NullGuardSerializer : RuleSetProvider
{
    public override string GetTypeName()
    {
        return StringTable5.Lookup(-844711993);
    }

    public override bool ThrowNotSupported(EvalStack stack)
    {
        if (stack.GetSessionState().GetActiveObject() == null)
        {
            DocumentItem.ReportError(stack, new NamedOperation());
        }
        return true;
    }
}
