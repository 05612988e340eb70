/*
 * Pushes the id from handlers onto the evaluation stack and returns true; the display name is a
 * table lookup.
 */
using System;

[Serializable]
internal sealed class DefaultActionHandler : ComponentHost
{
    public override string DisplayName()
    {
        return StringTable5.Lookup(-845022321);
    }

    public override bool ThrowUnsupported(EvalStack a)
    {
        int id = handlers.GetId();
        a.Push(id);
        return true;
    }
}
