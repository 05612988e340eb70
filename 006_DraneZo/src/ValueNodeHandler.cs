/*
 * Node handler whose Process appends the context's current count back onto the same context and
 * always reports success.
 */
using System;

#pragma warning disable
[Serializable]
internal sealed class ValueNodeHandler : LazyTypeBase
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580718927);
    }

    public override bool Process(ExecutionContext context)
    {
        context.Append(context.GetCount());
        return true;
    }
}
#pragma warning restore
