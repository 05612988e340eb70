/*
 * A stack action that pushes the context's enabled flag and always reports that processing
 * succeeded.
 */
using System;

[Serializable]
internal sealed class CopyAttributeAction : ItemProvider5
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580234877);
    }

    public override bool Process(ExecutionContext context)
    {
        context.Push(context.GetIsEnabled());
        return true;
    }
}
