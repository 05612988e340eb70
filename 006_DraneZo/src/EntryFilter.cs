/*
 * Reports a decoded kind name and, when processed, asks the context to find a marker and always
 * succeeds.
 */
using System;

[Serializable]
internal sealed class EntryFilter : LazyTypeBase
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580211396);
    }

    public override bool Process(ExecutionContext context)
    {
        context.TryFindMarker();
        return true;
    }
}
