/*
 * Removes an inclusive run of integer keys from the "SubRange" child of a config table read from
 * the execution context. The parameterless constructor fills allowedTypes with the operand types;
 * the serialization constructor leaves that field untouched.
 */
using System;

[System.Serializable]
internal sealed class RangeExpander : FontSubsetter4
{

    private bool initialized = false;

    public RangeExpander()
    {
        if (!initialized)
        {
            InitAllowedTypes();
            initialized = true;
        }
    }

    public RangeExpander(
        System.Runtime.Serialization.SerializationInfo info,
        System.Runtime.Serialization.StreamingContext context)
    {
    }

    private void InitAllowedTypes()
    {
        allowedTypes = new Type[]
        {
            typeof(IntegerValue6), typeof(IntegerValue6), typeof(ConfigTable)
        };
    }

    public override string GetKindName() => "Main Range Waiter";

    public override bool Process(ExecutionContext heap)
    {
        var pack = heap.PeekConfigTable();
        // The first integer read is the upper bound and the second is the lower bound.
        int to = heap.PeekSsp().ToInt32();
        int from = heap.PeekSsp().ToInt32();
        if (to < from) ProtocolMessage.SendError(heap, new LabelProvider12());
        var subRange = pack.GetChildTable("SubRange");
        if (subRange != null)
        {
            // The bounds are inclusive, so from 3 to 5 removes keys 3, 4 and 5; without a SubRange
            // table nothing is removed and true is still returned.
            for (int j = from; j < to + 1; j++)
            {
                var item = new IntegerValue6(j);
                subRange.Remove((ProtocolMessage)item);
            }
        }

        return true;
    }
}
