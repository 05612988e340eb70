/*
 * Process pops one keyword from the execution context, discards it and always returns true.
 */
using System;

[Serializable()]
internal sealed class ReturnMarker : LazyTypeBase
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580220653);
    }

    public override bool Process(ExecutionContext context)
    {
        TextToken2 token = context.PopKeyword();
        return true;
    }
}
