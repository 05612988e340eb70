/*
 * Resets the execution context and reports success. Its kind name is a decoded string constant.
 */
using System;

[Serializable]
internal sealed class NoOpProcessor : StyleSynchronizer
{
    public override string GetKindName()
    {
        return StringDecoder2.GetString(1581230463);
    }

    public override bool Process(ExecutionContext a)
    {
        a.Reset();
        return true;
    }
}
