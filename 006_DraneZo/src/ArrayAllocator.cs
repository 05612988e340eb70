/*
 * Defines an operator that reads an integer size from the execution context and uses it to replace
 * the storage arrays of one frame in the shared content. Initialize registers NumericValue3 as the
 * accepted operand type, and GetKindName returns a decoded kind name.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
internal sealed class ArrayAllocator : ByteReaderBase
{
    private bool initialized = false;
    public ArrayAllocator()
    {
        if (!this.initialized)
        {
            Initialize();
            this.initialized = true;
        }
    }

    public ArrayAllocator(SerializationInfo info, StreamingContext context)
    {
    }
    void Initialize()
    {
        allowedTypes = new Type[] { typeof(NumericValue3) };
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580232810);
    }

    public override bool Process(ExecutionContext cmdValidator)
    {
        // The size sets the length of all five arrays below, so they stay parallel. A negative
        // value makes the array allocation throw an OverflowException.
        var stackSize = cmdValidator.PeekSsp().GetIntValue();
        // The content and the frame index are static on ByteReaderBase, so every allocator
        // instance writes into the same shared frame. Any earlier arrays on that frame are
        // dropped.
        var items = ByteReaderBase.content.Frames[ByteReaderBase.executionStackFramesIndex];
        items.StartIndex = new int[stackSize];
        items.EndIndex = new int[stackSize];
        items.Kinds = new int[stackSize];
        items.Counts = new int[stackSize];
        items.Values = new object[stackSize];
        return true;
    }
}
