/*
 * Processing marks the context's current scope complete and returns true; GetKindName supplies the
 * decoded kind name.
 */
using System;

[Serializable]
internal sealed class CompletionMarker : ElementSet
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580223115);
    }

    public override bool Process(ExecutionContext context)
    {
        context.GetCurrentScope().MarkComplete();
        return true;
    }
}
