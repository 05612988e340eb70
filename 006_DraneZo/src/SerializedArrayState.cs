/*
 * A step that reads a count from the top of the execution context and allocates five parallel
 * arrays of that length on the current shared segment table. For example, a count of 4 gives
 * start, end, kind and count arrays of four integers each and a four-slot value array.
 */
using System;
using DraneZo.Annotations;
using DraneZo.Devices;
using DraneZo;






[Serializable]
internal sealed class SerializedArrayState : ByteReaderBase
{
    private bool initialized = false;

    public SerializedArrayState()
    {
        if (!initialized)
        {
            this.Initialize();
            initialized = true;
        }
    }
    /// <summary>
    /// This constructor does not call Initialize, so allowedTypes is not set on this path.
    /// </summary>
    public SerializedArrayState(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
    }

    private void Initialize()
    {
        this.allowedTypes = new Type[] { typeof(NumericValue3) };
    }

    public override string GetKindName()
    {
        return StringDecoder2.GetString(1580232823);
    }

    public override bool Process(ExecutionContext context)
    {
        int count = context.PeekSsp().GetDigit();
        SegmentTable table = ByteReaderBase.SharedState.Tables[ByteReaderBase.CurrentIndex];
        // A negative count makes array creation throw OverflowException. A count of zero gives
        // empty arrays.
        table.StartIndex = new int[count];
        table.EndIndex = new int[count];
        table.Kinds = new int[count];
        table.Counts = new int[count];
        table.Values = new object[count];
        return true;
    }
}
