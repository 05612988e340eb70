/*
 * Operator that pushes a text segment made of a looked-up label and the stack's busy flag, always
 * returning true.
 */
using System;

[Serializable]
internal sealed class TraceNode : TimestampProvider
{
    public override string GetName() => StringTable5.Lookup(-844868790);

    public override bool Validate(EvalStack a)
    {
        a.Push(new TextSegment6(StringTable5.Lookup(-845022269), a.IsBusy()));
        return true;
    }
}
