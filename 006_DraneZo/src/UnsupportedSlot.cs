using System;

[Serializable]
internal sealed class UnsupportedSlot : PatternOperation
{
    public override string GetCategory()
    {
        return StringDecoder2.GetString(1580232935);
    }

    public override bool Reject(ExecutionContext context)
    {
        // One value is popped before the exception is thrown, so the stack is left one entry
        // shorter.
        context.GetValueStackView().Pop();
        throw new UnsupportedOperation();
    }
}
