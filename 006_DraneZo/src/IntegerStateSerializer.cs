/*
 * Reports the length of the RecordBase2 returned by PeekJgd. A negative length writes only false,
 * while zero or more writes the length and then true. An IOException sends an error message
 * instead, and Process returns true in every case.
 */
using System;

[Serializable]
sealed class IntegerStateSerializer : ComponentRegistry6
{
    bool initialized = false;
    public IntegerStateSerializer()
    {
        // initialized is always false here, so the parameterless constructor always sets
        // SupportedTypes; the serialization constructor does not set it.
        if (!initialized)
        {
            InitializeTypes();
            initialized = true;
        }
    }
    public IntegerStateSerializer(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
        : base()
    {

    }
    public override string TypeKey()
    {
        return StringDecoder2.GetString(1581228054);
    }
    void InitializeTypes()
    {
        this.SupportedTypes = new System.Type[]
        {
            typeof(RecordBase2)
        };
    }
    public override bool Process(ExecutionContext context)
    {
        RecordBase2 record;
        record = context.PeekJgd();
        try
        {
            int length = record.GetLength();
            bool negative = (length < 0);
            if (negative)
            {
                context.Write(false);
            }
            else
            {
                context.Write(length);
                context.Write(true);
            }
        }
        catch (System.IO.IOException)
        {
            ProtocolMessage.SendError(context, new DescribedItem3());
        }
        return true;
    }
}
