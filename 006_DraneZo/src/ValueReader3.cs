/*
 * Image-frame record whose Process returns the result of TryLoadImage called with false.
 */
using System;

[Serializable]
internal sealed class ValueReader3 : ImageFrame2
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580688911);
    }

    public override bool Process(ExecutionContext context)
    {
        bool loaded = TryLoadImage(context, false);
        return loaded;
    }
}
